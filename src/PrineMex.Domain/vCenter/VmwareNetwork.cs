namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by VmwareNetworkMap.
    /// </summary>
    public class VmwareNetwork
    {
        public int Id { get; set; }

        public int? AssetId { get; set; }

        public string Name { get; set; }

        public string Mac { get; set; }

        public string IpAddress { get; set; }

        public string SubnetMask { get; set; }

        public int? HostId { get; set; }

        public string InternalKey { get; set; }

        public int? NetworkType { get; set; }

        public string Ipv6Addresses { get; set; }

        public int? Speed { get; set; }

        public int? Mtu { get; set; }
    }
}
