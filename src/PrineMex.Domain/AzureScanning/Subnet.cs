using System.Collections.Generic;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by SubnetMap.
    /// </summary>
    public class Subnet
    {
        public int Id { get; set; }

        public int NetworkId { get; set; }

        public int? NetworkSecurityGroupId { get; set; }

        public string AzureId { get; set; }

        public string Name { get; set; }

        public string Region { get; set; }

        public string ProvisioningState { get; set; }

        public string AddressPrefix { get; set; }

        /// <summary>
        /// The resource's tags, kept in TagsInternal (not stored themselves).
        /// </summary>
        public IDictionary<string, string> Tags
        {
            get => AzureText.ToDictionary(TagsInternal);
            set => TagsInternal = AzureText.FromDictionary(value);
        }

        public string TagsInternal { get; set; }

        public virtual NetworkSecurityGroup NetworkSecurityGroup { get; set; }

        public virtual List<SubnetIpConfiguration> SubnetIpConfigurations { get; set; } = new List<SubnetIpConfiguration>();
    }
}
