using System;
using System.Collections.Generic;

namespace LS.Models.AWS
{
    /// <summary>
    /// An AWS VPC, scanned as an asset of its own (table ast.awsContainers), with the subnets,
    /// instances and security groups the controller was asked to load.
    /// </summary>
    public class AwsContainer
    {
        public AwsContainer()
        {
            AwsSubnets = new List<AwsSubnet>();
            AwsInstances = new List<AwsInstance>();
            AwsSecurityGroups = new List<AwsSecurityGroup>();
        }

        public int AwsContainerId { get; set; }
        public int AssetId { get; set; }
        public string AssetName { get; set; }
        public string Type { get; set; }
        public bool? IsDefault { get; set; }
        public string State { get; set; }
        public string VpcId { get; set; }
        public string Region { get; set; }
        public string RegionCode { get; set; }
        public string InstanceTenancy { get; set; }
        public DateTime LastChanged { get; set; }
        public List<AwsSubnet> AwsSubnets { get; set; }
        public List<AwsInstance> AwsInstances { get; set; }
        public List<AwsSecurityGroup> AwsSecurityGroups { get; set; }
    }
}
