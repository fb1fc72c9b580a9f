using System.Collections.Generic;

namespace LS.Models.Azure
{
    /// <summary>
    /// A network security group of a resource group (table AzureNetworkSecurityGroup) with its
    /// rules.
    /// </summary>
    public class NetworkSecurityGroup : AzureResource
    {
        public NetworkSecurityGroup()
        {
            SecurityRules = new List<SecurityRule>();
        }

        public int ResourceGroupId { get; set; }
        public List<SecurityRule> SecurityRules { get; set; }
    }
}
