namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by DataDiskMap.
    /// </summary>
    public class DataDisk
    {
        public int Id { get; set; }

        public int AzureVirtualMachineId { get; set; }

        public int? DiskId { get; set; }

        public string DiskType { get; set; }

        public int? Lun { get; set; }

        public string VhdUri { get; set; }

        public string ImageUri { get; set; }

        public bool IsWriteAcceleratorEnabled { get; set; }

        public bool IsDiskEncryptionEnabled { get; set; }

        public string CachingType { get; set; }

        public virtual Disk Disk { get; set; }
    }
}
