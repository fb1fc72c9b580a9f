namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixVirtualBlockDeviceMap.
    /// </summary>
    public class CitrixVirtualBlockDevice
    {
        public int DeviceId { get; set; }

        public int GuestId { get; set; }

        public bool? Bootable { get; set; }

        public bool? CurrentlyAttached { get; set; }

        public string Device { get; set; }

        public bool? Empty { get; set; }

        public string Mode { get; set; }

        public string QosAlgorithmParameters { get; set; }

        public string QosAlgorithmType { get; set; }

        public string QosSupportedAlgorithms { get; set; }

        public string RuntimeProperties { get; set; }

        public long? StatusCode { get; set; }

        public string StatusDetails { get; set; }

        public bool? StorageLock { get; set; }

        public string Type { get; set; }

        public bool? Unpluggable { get; set; }

        public string UserDevice { get; set; }

        public string VirtualBlockDeviceUuid { get; set; }

        /// <summary>
        /// The virtual disk image the device holds (CitrixVirtualDiskImage.DiskImageId).
        /// </summary>
        public int? DiskImageId { get; set; }
    }
}
