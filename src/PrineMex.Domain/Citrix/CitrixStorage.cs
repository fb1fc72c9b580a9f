using System.Reflection;
using System.Linq;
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

        public List<string> HostUuids { get; set; } = new List<string>();

        public string StorageRef { get; set; }

        public virtual ICollection<CitrixPhysicalBlockDevice> PhysicalBlockDevices { get; set; } = new List<CitrixPhysicalBlockDevice>();

        public virtual ICollection<CitrixVirtualDiskImage> VirtualDiskImages { get; set; } = new List<CitrixVirtualDiskImage>();

        /// <summary>
        /// A copy of the storage with copies of its block devices and disk images, so that a storage
        /// shared by several hosts can be kept under each of them as an object of its own.
        /// </summary>
        public static CitrixStorage Clone(CitrixStorage storage)
        {
            var copy = (CitrixStorage)storage.MemberwiseClone();
            copy.HostUuids = new List<string>(storage.HostUuids ?? new List<string>());
            copy.PhysicalBlockDevices = storage.PhysicalBlockDevices?.Select(CopyOf).ToList();
            copy.VirtualDiskImages = storage.VirtualDiskImages?.Select(CopyOf).ToList();
            return copy;
        }

        private static T CopyOf<T>(T item) where T : class
        {
            return (T)MemberwiseCloneMethod.Invoke(item, null);
        }

        private static readonly MethodInfo MemberwiseCloneMethod = typeof(object).GetMethod(nameof(MemberwiseClone), BindingFlags.Instance | BindingFlags.NonPublic);
    }
}
