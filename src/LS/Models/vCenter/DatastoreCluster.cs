using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>
    /// A datastore cluster of a datacenter with its datastores.
    /// </summary>
    public class DatastoreCluster
    {
        public DatastoreCluster()
        {
            Datastores = new List<Datastore>();
        }

        public int DatastoreClusterID { get; set; }
        public string Name { get; set; }
        public List<Datastore> Datastores { get; set; }
    }
}
