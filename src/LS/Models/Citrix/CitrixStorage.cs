namespace LS.Models.Citrix
{
    /// <summary>
    /// A storage repository of a XenServer host; a shared one is reachable from every host of
    /// the pool.
    /// </summary>
    public class CitrixStorage
    {
        public int StorageId { get; set; }
        public int HostId { get; set; }
        public string Name { get; set; }
        public bool Shared { get; set; }
    }
}
