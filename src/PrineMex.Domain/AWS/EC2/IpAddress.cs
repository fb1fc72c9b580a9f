using System;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by IpAddressMap.
    /// </summary>
    public class IpAddress
    {
        public int Id { get; set; }

        public int AwsNetworkInterfaceId { get; set; }

        public string Ip { get; set; }

        public string TypeString { get; set; }

        public DateTime LastChanged { get; set; }

        /// <summary>
        /// The address family, kept as text in TypeString.
        /// </summary>
        public AwsIpAddressType Type
        {
            get => Enum.TryParse(TypeString, true, out AwsIpAddressType type) ? type : AwsIpAddressType.Ipv4;
            set => TypeString = value.ToString();
        }

        public IpAddress()
        {
        }

        public IpAddress(string ip, AwsIpAddressType type, DateTime lastChanged)
        {
            Ip = ip;
            Type = type;
            LastChanged = lastChanged;
        }
    }
}
