using System.Collections.Generic;

namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by DatastoreClusterMap.
    /// </summary>
    public class DatastoreCluster
    {
        public int Id { get; set; }

        public int DatacenterId { get; set; }

        public string InternalKey { get; set; }

        public string Name { get; set; }

        public long FreeSpace { get; set; }

        public long Capacity { get; set; }

        public virtual DatastoreClusterStorageDrs DatastoreClusterStorageDrs { get; set; }

        public virtual List<Datastore> Datastores { get; set; } = new List<Datastore>();

        public virtual ICollection<DatastoreClusterDrsPodConfigRule> DatastoreClusterDrsPodConfigRules { get; set; } = new List<DatastoreClusterDrsPodConfigRule>();

        public virtual ICollection<DatastoreClusterDrsVmOverride> DatastoreClusterDrsVmOverrides { get; set; } = new List<DatastoreClusterDrsVmOverride>();
    }
}
