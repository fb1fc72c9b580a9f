namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Entity mapped by VmwareNetworkMap.
    /// </summary>
    public class VmwareNetwork
    {
        public VmwareNetwork()
        {
        }

        /// <summary>
        /// A new, unsaved copy of the network device's values; no id.
        /// </summary>
        public VmwareNetwork(VmwareNetwork other)
        {
            AssetId = other.AssetId;
            Name = other.Name;
            Mac = other.Mac;
            IpAddress = other.IpAddress;
            SubnetMask = other.SubnetMask;
            HostId = other.HostId;
            InternalKey = other.InternalKey;
            NetworkType = other.NetworkType;
            Ipv6Addresses = other.Ipv6Addresses;
            Speed = other.Speed;
            Mtu = other.Mtu;
        }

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
