namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixVirtualInterfaceAddressMap.
    /// </summary>
    public class CitrixVirtualInterfaceAddress
    {
        public int AddressId { get; set; }

        public int InterfaceId { get; set; }

        public int IpVersion { get; set; }

        public string Ip { get; set; }
    }
}
