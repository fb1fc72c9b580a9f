using System.Collections.Generic;
using PrineMex.Domain;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by ResourceGroupMap.
    /// </summary>
    public class ResourceGroup
    {
        public int Id { get; set; }

        public int AssetId { get; set; }

        public string AzureId { get; set; }

        public string Name { get; set; }

        public string Region { get; set; }

        public string TagsInternal { get; set; }

        public string ProvisioningState { get; set; }

        public string SubscriptionId { get; set; }

        /// <summary>
        /// The resource's tags, kept in TagsInternal (not stored themselves).
        /// </summary>
        public IDictionary<string, string> Tags
        {
            get => AzureText.ToDictionary(TagsInternal);
            set => TagsInternal = AzureText.FromDictionary(value);
        }

        public virtual ICollection<NetworkInterface> NetworkInterfaces { get; set; } = new List<NetworkInterface>();

        public virtual ICollection<Disk> Disks { get; set; } = new List<Disk>();

        public virtual ICollection<Network> Networks { get; set; } = new List<Network>();

        public virtual ICollection<NetworkSecurityGroup> NetworkSecurityGroups { get; set; } = new List<NetworkSecurityGroup>();

        public virtual ICollection<AzureVirtualMachine> VirtualMachines { get; set; } = new List<AzureVirtualMachine>();

        public virtual Asset Asset { get; set; }
    }
}
