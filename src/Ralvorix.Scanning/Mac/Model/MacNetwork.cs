namespace Ralvorix.Scanning.Mac.Model
{
    /// <summary>
    /// One network service reported by a Mac agent.
    /// </summary>
    public class MacNetwork
    {
        public string Name { get; set; }

        public string ServiceOrder { get; set; }

        public string Hardware { get; set; }

        public string BSDDeviceName { get; set; }

        public string Type { get; set; }

        public MacEthernet Ethernet { get; set; }

        public MacNetworkAddresses IPv4 { get; set; }

        public MacNetworkAddresses IPv6 { get; set; }
    }
}
