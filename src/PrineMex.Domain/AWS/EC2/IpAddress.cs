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

        public string Type { get; set; }
    }
}
