using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>
    /// A datacenter of a vCenter server with its host clusters, the hosts outside clusters, its
    /// datastore clusters and datastores.
    /// </summary>
    public class DataCenter
    {
        public DataCenter()
        {
            HostClusters = new List<EsxiCluster>();
            Hosts = new List<VCenterHost>();
            DatastoreClusters = new List<DatastoreCluster>();
            Datastores = new List<Datastore>();
        }

        public int DatacenterID { get; set; }
        public string Name { get; set; }
        public List<EsxiCluster> HostClusters { get; set; }
        public List<VCenterHost> Hosts { get; set; }
        public List<DatastoreCluster> DatastoreClusters { get; set; }
        public List<Datastore> Datastores { get; set; }
    }
}
