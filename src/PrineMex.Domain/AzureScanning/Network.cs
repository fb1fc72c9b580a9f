using System.Collections.Generic;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by NetworkMap.
    /// </summary>
    public class Network
    {
        public int Id { get; set; }

        public string AzureId { get; set; }

        public int ResourceGroupId { get; set; }

        public string Name { get; set; }

        public string Region { get; set; }

        public string TagsInternal { get; set; }

        public string ProvisioningState { get; set; }

        public bool IsDdosProtectionEnabled { get; set; }

        public bool IsVmProtectionEnabled { get; set; }

        /// <summary>
        /// The resource's tags, kept in TagsInternal (not stored themselves).
        /// </summary>
        public IDictionary<string, string> Tags
        {
            get => AzureText.ToDictionary(TagsInternal);
            set => TagsInternal = AzureText.FromDictionary(value);
        }

        public virtual ICollection<Subnet> Subnets { get; set; } = new List<Subnet>();
    }
}
