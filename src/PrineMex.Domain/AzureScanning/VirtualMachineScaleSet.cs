using System.Collections.Generic;
using PrineMex.Domain;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by VirtualMachineScaleSetMap.
    /// </summary>
    public class VirtualMachineScaleSet
    {
        public int Id { get; set; }

        public int AssetId { get; set; }

        public int ResourceGroupId { get; set; }

        public string AzureId { get; set; }

        public string Name { get; set; }

        public string Region { get; set; }

        public string Sku { get; set; }

        public string TagsInternal { get; set; }

        public string ProvisioningState { get; set; }

        public string ComputerNamePrefix { get; set; }

        public string OsType { get; set; }

        public string UpgradeModel { get; set; }

        public string BootDiagnosticsStorageUri { get; set; }

        public string ZonesInternal { get; set; }

        public int Capacity { get; set; }

        public bool IsManagedDiskEnabled { get; set; }

        public bool OverProvisionEnabled { get; set; }

        public bool IsManagedServiceIdentityEnabled { get; set; }

        public bool IsAcceleratedNetworkingEnabled { get; set; }

        public bool IsBootDiagnosticsEnabled { get; set; }

        public bool IsIpForwardingEnabled { get; set; }

        public bool IsSinglePlacementGroupEnabled { get; set; }

        public string Zones { get; set; }

        public virtual ICollection<VmssDataDisk> DataDisks { get; set; } = new List<VmssDataDisk>();

        public virtual ICollection<VmssExtension> Extensions { get; set; } = new List<VmssExtension>();

        public virtual ICollection<VmssInstance> Instances { get; set; } = new List<VmssInstance>();

        public virtual ICollection<VmssNetworkInterface> NetworkInterfaces { get; set; } = new List<VmssNetworkInterface>();

        public virtual Asset Asset { get; set; }

        public DiskImage DiskImage { get; set; } = new DiskImage();
    }
}
