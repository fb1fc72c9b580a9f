using System;
using System.Collections.Generic;

namespace LS.Models.AWS
{
    /// <summary>
    /// An EC2 instance (table aws.EC2Instance), scanned as an asset, with the parts the
    /// controller was asked to load.
    /// </summary>
    public class AwsInstance
    {
        public AwsInstance()
        {
            AwsInstanceSecurityGroups = new List<AwsInstanceSecurityGroup>();
            AwsVolumes = new List<AwsVolume>();
            AwsElasticGpus = new List<AwsElasticGpu>();
            AwsNetworkInterfaces = new List<AwsNetworkInterface>();
        }

        public int AwsInstanceId { get; set; }
        public int AwsContainerId { get; set; }
        public int? AwsSubnetId { get; set; }
        public int? AwsAmiId { get; set; }
        public int? AwsHostId { get; set; }
        public int AssetId { get; set; }
        public string AssetName { get; set; }
        public string InstanceId { get; set; }
        public string Name { get; set; }
        public string InstanceType { get; set; }
        public string State { get; set; }
        public string Region { get; set; }
        public string RegionCode { get; set; }
        public string AvailabilityZone { get; set; }
        public string PrivateIpAddress { get; set; }
        public string PublicIpAddress { get; set; }
        public DateTime LastChanged { get; set; }
        public AwsAmi AwsAmi { get; set; }
        public AwsHost AwsHost { get; set; }
        public List<AwsInstanceSecurityGroup> AwsInstanceSecurityGroups { get; set; }
        public List<AwsVolume> AwsVolumes { get; set; }
        public List<AwsElasticGpu> AwsElasticGpus { get; set; }
        public List<AwsNetworkInterface> AwsNetworkInterfaces { get; set; }
    }
}
