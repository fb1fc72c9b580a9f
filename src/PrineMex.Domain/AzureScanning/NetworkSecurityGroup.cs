using System.Collections.Generic;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by NetworkSecurityGroupMap.
    /// </summary>
    public class NetworkSecurityGroup
    {
        public int Id { get; set; }

        public string AzureId { get; set; }

        public int ResourceGroupId { get; set; }

        public string Name { get; set; }

        public string Region { get; set; }

        public string TagsInternal { get; set; }

        public string ProvisioningState { get; set; }

        /// <summary>
        /// The resource's tags, kept in TagsInternal (not stored themselves).
        /// </summary>
        public IDictionary<string, string> Tags
        {
            get => AzureText.ToDictionary(TagsInternal);
            set => TagsInternal = AzureText.FromDictionary(value);
        }

        public virtual ICollection<SecurityRule> SecurityRules { get; set; } = new List<SecurityRule>();
    }
}
