using System.Collections.Generic;

namespace LS.Models.Azure
{
    /// <summary>
    /// A virtual network of a resource group (table AzureNetwork) with its subnets.
    /// </summary>
    public class Network : AzureResource
    {
        public Network()
        {
            Subnets = new List<Subnet>();
        }

        public int ResourceGroupId { get; set; }
        public bool IsDdosProtectionEnabled { get; set; }
        public bool IsVmProtectionEnabled { get; set; }
        public List<Subnet> Subnets { get; set; }
    }
}
