using System;
using System.Collections.Generic;

namespace LS.Models.AWS
{
    /// <summary>
    /// A subnet of a VPC (table dbo.Subnet); SubnetId is the AWS id ("subnet-...").
    /// </summary>
    public class AwsSubnet
    {
        public AwsSubnet()
        {
            AwsSubnetIpv6CidrBlocks = new List<AwsSubnetIpv6CidrBlock>();
            AwsInstances = new List<AwsInstance>();
        }

        public int AwsSubnetId { get; set; }
        public int AwsContainerId { get; set; }
        public string SubnetId { get; set; }
        public string AvailabilityZone { get; set; }
        public int AvailableIpAddressCount { get; set; }
        public string CidrBlock { get; set; }
        public bool DefaultForAz { get; set; }
        public bool MapPublicIpOnLaunch { get; set; }
        public string State { get; set; }
        public string VpcId { get; set; }
        public DateTime LastChanged { get; set; }
        public List<AwsSubnetIpv6CidrBlock> AwsSubnetIpv6CidrBlocks { get; set; }
        public List<AwsInstance> AwsInstances { get; set; }
    }
}
