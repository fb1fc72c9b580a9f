using System;

namespace LS.Models.Azure
{
    /// <summary>
    /// A managed disk of a resource group (table Disks).
    /// </summary>
    public class Disk : AzureResource
    {
        public int ResourceGroupId { get; set; }
        public string CreationMethod { get; set; }
        public string OsType { get; set; }
        public int? DiskSizeGb { get; set; }
        public string StorageAccountType { get; set; }
        public string CreationSourceType { get; set; }
        public DateTime? TimeCreated { get; set; }
    }
}
