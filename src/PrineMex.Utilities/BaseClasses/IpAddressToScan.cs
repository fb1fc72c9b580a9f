namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// An address waiting in the IP scan queue, with how it is to be scanned.
    /// </summary>
    public class IpAddressToScan
    {
        /// <summary>The address or host name to ping and scan.</summary>
        public string IPToPing { get; set; }

        /// <summary>Seconds to wait for a ping reply.</summary>
        public int PingTimeOut { get; set; }

        public bool Dontping { get; set; }

        /// <summary>Scan even when the address lies in an excluded range.</summary>
        public bool IPIgnoreWindows { get; set; }

        /// <summary>Scan even when the address belongs to a known Windows computer.</summary>
        public bool IPIgnoreKnownWindows { get; set; }

        public bool NoSsh { get; set; }

        public int SshPort { get; set; }

        public int SipPort { get; set; }

        /// <summary>Keep the address as an asset when it only answers ping.</summary>
        public bool SavePingedIP { get; set; }

        public ScanMethod ScanMethod { get; set; }

        public string ScanMethodDescription { get; set; }

        /// <summary>The MAC address found for it before the scan, if any.</summary>
        public string MacAddress { get; set; }
    }
}
