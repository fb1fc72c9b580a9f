namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by VmssDataDiskMap.
    /// </summary>
    public class VmssDataDisk
    {
        public int Id { get; set; }

        public int VirtualMachineScaleSetId { get; set; }

        public string DiskType { get; set; }

        public string Name { get; set; }

        public string CreateOption { get; set; }

        public int? DiskSizeGB { get; set; }

        public int? Lun { get; set; }

        public string ImageUri { get; set; }

        public bool IsWriteAcceleratorEnabled { get; set; }

        public string CachingType { get; set; }
    }
}
