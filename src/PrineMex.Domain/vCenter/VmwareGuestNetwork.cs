namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by VmwareGuestNetworkMap.
    /// </summary>
    public class VmwareGuestNetwork
    {
        public int Id { get; set; }

        public string Mac { get; set; }

        public int VirtualMachineId { get; set; }

        public string Name { get; set; }

        public string DnsAddresses { get; set; }

        public string DomainName { get; set; }

        public string IpAddress { get; set; }

        public string SubnetMask { get; set; }

        public bool? Ipv4DhcpEnabled { get; set; }

        public bool? Ipv6DhcpEnabled { get; set; }

        public string Ipv6Addresses { get; set; }

        public bool? IsConnected { get; set; }

        /// <summary>
        /// The card's MAC address as an asset MAC address record (not stored).
        /// </summary>
        public AssetMacAddress AssetMac => new AssetMacAddress { Mac = Mac };
    }
}
