namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixPhysicalBlockDeviceMap.
    /// </summary>
    public class CitrixPhysicalBlockDevice
    {
        public int DeviceId { get; set; }

        public int StorageId { get; set; }

        public bool CurrentlyAttached { get; set; }

        public string Location { get; set; }

        public string Username { get; set; }

        public string Type { get; set; }

        public string Version { get; set; }
    }
}
