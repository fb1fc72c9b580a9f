namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by VmwareDiskMap.
    /// </summary>
    public class VmwareDisk
    {
        public long Id { get; set; }

        public int? AssetId { get; set; }

        public int DatastoreId { get; set; }

        public string Name { get; set; }

        public string Url { get; set; }

        public long? TotalSpace { get; set; }

        public long? FreeSpace { get; set; }
    }
}
