using System.Collections.Generic;

namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by DatacenterMap.
    /// </summary>
    public class DataCenter
    {
        public int Id { get; set; }

        public string InternalKey { get; set; }

        public int VcenterId { get; set; }

        public string Name { get; set; }

        public virtual List<Esxi> Hosts { get; set; } = new List<Esxi>();

        public virtual List<Datastore> Datastores { get; set; } = new List<Datastore>();

        public virtual ICollection<DatastoreCluster> DatastoreClusters { get; set; } = new List<DatastoreCluster>();

        public virtual ICollection<EsxiCluster> HostClusters { get; set; } = new List<EsxiCluster>();
    }
}
