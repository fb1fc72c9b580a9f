using System;

namespace LS.Models.AWS
{
    /// <summary>
    /// An IPv6 CIDR block of a subnet (table dbo.SubnetIpv6Cidr). The table keeps no state, so
    /// State stays empty.
    /// </summary>
    public class AwsSubnetIpv6CidrBlock
    {
        public int AwsSubnetIpv6CidrBlockId { get; set; }
        public int AwsSubnetId { get; set; }
        public string Ipv6CidrBlock { get; set; }
        public string State { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
