namespace LS.Models.vCenter
{
    /// <summary>
    /// A datastore of a host, datacenter or datastore cluster.
    /// </summary>
    public class Datastore
    {
        public string Name { get; set; }
    }
}
