using System.Collections.Generic;

namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixStorageMap.
    /// </summary>
    public class CitrixStorage
    {
        public int StorageId { get; set; }

        public int HostId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public long? PhysicalSize { get; set; }

        public long? PhysicalUtilization { get; set; }

        public string Type { get; set; }

        public string ContentType { get; set; }

        public bool? Clustered { get; set; }

        public bool? IsToolsStorage { get; set; }

        public bool? LocalCache { get; set; }

        public bool? Shared { get; set; }

        public string Tags { get; set; }

        public long? VirtualAllocation { get; set; }

        public string HostUuids { get; set; }

        public string StorageRef { get; set; }

        public virtual ICollection<CitrixPhysicalBlockDevice> PhysicalBlockDevices { get; set; } = new List<CitrixPhysicalBlockDevice>();

        public virtual ICollection<CitrixVirtualDiskImage> VirtualDiskImages { get; set; } = new List<CitrixVirtualDiskImage>();
    }
}
