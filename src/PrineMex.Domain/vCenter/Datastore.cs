using System;
using System.Collections.Generic;

namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by DataStoreMap.
    /// </summary>
    public class Datastore
    {
        public Datastore()
        {
        }

        /// <summary>
        /// A new, unsaved copy of the datastore's own values, for another host; no host, disks or id.
        /// </summary>
        public Datastore(Datastore other)
        {
            InternalKey = other.InternalKey;
            DatacenterId = other.DatacenterId;
            DatastoreClusterId = other.DatastoreClusterId;
            Uncommitted = other.Uncommitted;
            Accessible = other.Accessible;
            MultipleHostAccess = other.MultipleHostAccess;
            Type = other.Type;
            MaintenanceMode = other.MaintenanceMode;
            MaxPhysicalRdmFileSize = other.MaxPhysicalRdmFileSize;
            MaxVirtualRdmFileSize = other.MaxVirtualRdmFileSize;
            MaxFileSize = other.MaxFileSize;
            MaxVirtualDiskCapacity = other.MaxVirtualDiskCapacity;
            MaxMemoryFileSize = other.MaxMemoryFileSize;
            Timestamp = other.Timestamp;
        }

        public int Id { get; set; }

        public int? HostId { get; set; }

        public string InternalKey { get; set; }

        public int? DatacenterId { get; set; }

        public int? DatastoreClusterId { get; set; }

        public long? Uncommitted { get; set; }

        public bool? Accessible { get; set; }

        public bool? MultipleHostAccess { get; set; }

        public string Type { get; set; }

        public string MaintenanceMode { get; set; }

        public long? MaxPhysicalRdmFileSize { get; set; }

        public long? MaxVirtualRdmFileSize { get; set; }

        public long? MaxFileSize { get; set; }

        public long? MaxVirtualDiskCapacity { get; set; }

        public long? MaxMemoryFileSize { get; set; }

        public DateTime? Timestamp { get; set; }

        public virtual ICollection<VmwareDisk> Disks { get; set; } = new List<VmwareDisk>();

        public virtual Esxi Host { get; set; }
    }
}
