using System;
using System.Collections.Generic;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by SubnetMap.
    /// </summary>
    public class AwsSubnet
    {
        public int Id { get; set; }

        public int AwsContainerId { get; set; }

        public string SubnetId { get; set; }

        public string AvailabilityZone { get; set; }

        public int AvailableIpAddressCount { get; set; }

        public string CidrBlock { get; set; }

        public bool IsDefaultForAz { get; set; }

        public bool IsMapPublicIpOnLaunch { get; set; }

        public string State { get; set; }

        public string VpcId { get; set; }

        public DateTime LastChanged { get; set; }

        public virtual ICollection<Instance> Instances { get; set; } = new List<Instance>();

        public virtual ICollection<SubnetIpv6Cidr> SubnetIpv6Cidrs { get; set; } = new List<SubnetIpv6Cidr>();
    }
}
