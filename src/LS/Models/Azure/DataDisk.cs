namespace LS.Models.Azure
{
    /// <summary>
    /// A data disk attached to a virtual machine (table DataDisks); Disk is the managed disk
    /// behind it, when there is one.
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
        public Disk Disk { get; set; }
    }
}
