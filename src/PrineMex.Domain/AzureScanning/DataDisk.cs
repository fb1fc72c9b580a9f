using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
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

        // The disk fields of a data disk as the scan agent's GetDataDisks reads them (the agent
        // stores the rows of ExtractDataDisks); not stored.
        [NotMapped]
        public string AzureId { get; set; }

        [NotMapped]
        public string Name { get; set; }

        [NotMapped]
        public string DiskName { get; set; }

        [NotMapped]
        public string Region { get; set; }

        [NotMapped]
        public string ProvisioningState { get; set; }

        [NotMapped]
        public IDictionary<string, string> Tags { get; set; }

        [NotMapped]
        public string CreationMethod { get; set; }

        [NotMapped]
        public string OsType { get; set; }

        [NotMapped]
        public string StorageAccountType { get; set; }

        [NotMapped]
        public int LogicalUnitNumber { get; set; }

        [NotMapped]
        public bool IsAttachedAsDataDisk { get; set; }

        [NotMapped]
        public bool IsCreateOptionAttached { get; set; }

        [NotMapped]
        public string Caching { get; set; }

        [NotMapped]
        public int DiskSizeGb { get; set; }
    }
}
