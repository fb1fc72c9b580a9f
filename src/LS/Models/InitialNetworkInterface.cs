namespace LS.Models
{
    /// <summary>
    /// A network interface of a scan server found at installation (SystemInitialNetworkInterface),
    /// offered by the first-run wizard as an IP range to scan.
    /// </summary>
    public class InitialNetworkInterface
    {
        /// <summary>
        /// Keeps the form fields of the interfaces apart (SystemInitialNetworkInterfaceId).
        /// </summary>
        public int InterfaceId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string IpStart { get; set; }
        public string IpEnd { get; set; }

        /// <summary>
        /// The interface's subnet mask (Subnet) and the scan server's own address on it (Machine).
        /// </summary>
        public string IpSubnet { get; set; }
        public string IpMachine { get; set; }
        public string ScanServer { get; set; }
        public bool EnabledForAssetRadar { get; set; }
    }
}
