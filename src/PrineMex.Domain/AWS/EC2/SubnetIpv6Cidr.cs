using System.ComponentModel.DataAnnotations.Schema;
using System;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by SubnetIpv6CidrMap.
    /// </summary>
    public class SubnetIpv6Cidr
    {
        public int Id { get; set; }

        public int AWSSubnetId { get; set; }

        public string Ipv6CidrBlock { get; set; }

        public DateTime LastChanged { get; set; }

        /// <summary>The state of the CIDR block's association (not stored).</summary>
        [NotMapped]
        public string State { get; set; }
    }
}
