namespace PrineMex.Utilities.IpScanning
{
    /// <summary>
    /// A device that answered the SSDP discovery, keyed by its address in the scan configuration.
    /// </summary>
    public class SsdpDevice
    {
        public string IpAddress { get; set; }

        /// <summary>The URL of the device description (the LOCATION header).</summary>
        public string Location { get; set; }

        /// <summary>The SERVER header of the answer.</summary>
        public string Server { get; set; }

        public string DeviceType { get; set; }

        public string FriendlyName { get; set; }

        public string Manufacturer { get; set; }

        public string ModelName { get; set; }

        public System.Collections.Generic.List<string> ServiceTypes { get; set; } = new System.Collections.Generic.List<string>();
    }
}
