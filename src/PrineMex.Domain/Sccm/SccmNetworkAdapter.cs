namespace PrineMex.Domain.Sccm
{
    /// <summary>
    /// Entity mapped by SccmNetworkAdapterMap.
    /// </summary>
    public class SccmNetworkAdapter
    {
        public int Id { get; set; }

        public int SccmAssetId { get; set; }

        public string IpAddress { get; set; }

        public string IpSubnet { get; set; }

        public string MacAddress { get; set; }

        public string ServiceName { get; set; }

        public int Index { get; set; }

        public virtual SccmAsset SccmAsset { get; set; }

        /// <summary>
        /// The same adapter as the other: MAC address, IP address and subnet equal (without regard to case).
        /// </summary>
        public bool IsSimilarTo(SccmNetworkAdapter other)
        {
            return string.Equals(MacAddress, other.MacAddress, System.StringComparison.OrdinalIgnoreCase)
                && string.Equals(IpAddress, other.IpAddress, System.StringComparison.OrdinalIgnoreCase)
                && string.Equals(IpSubnet, other.IpSubnet, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True for an adapter with neither an IP address nor a MAC address (not stored).
        /// </summary>
        public bool IsEmpty => string.IsNullOrWhiteSpace(IpAddress) && string.IsNullOrWhiteSpace(MacAddress);
    }
}
