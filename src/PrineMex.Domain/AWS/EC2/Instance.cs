using System;
using System.Collections.Generic;
using PrineMex.Domain;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by InstanceMap.
    /// </summary>
    public class Instance
    {
        public int Id { get; set; }

        public int AwsContainerId { get; set; }

        public int? AwsSubnetId { get; set; }

        public int? AmiId { get; set; }

        public int? HostId { get; set; }

        public int AssetId { get; set; }

        public string Architecture { get; set; }

        public string Environment { get; set; }

        public string Hypervisor { get; set; }

        public string InstanceId { get; set; }

        public string InstanceProfileArn { get; set; }

        public string InstanceProfileId { get; set; }

        public string ImageId { get; set; }

        public string Kernel { get; set; }

        public string KeyPairName { get; set; }

        public string PublicDnsName { get; set; }

        public string PublicIpAddress { get; set; }

        public string RootDeviceName { get; set; }

        public string RootDeviceType { get; set; }

        public string Platform { get; set; }

        public string VirtualizationType { get; set; }

        public string State { get; set; }

        public string Name { get; set; }

        public string CpuCredits { get; set; }

        public string Region { get; set; }

        public string RegionCode { get; set; }

        public string AvailabilityZone { get; set; }

        public string GroupName { get; set; }

        public string LifeCycle { get; set; }

        public int? CoreCount { get; set; }

        public int ThreadsPerCore { get; set; }

        public string InstanceType { get; set; }

        public string PrivateDnsName { get; set; }

        public string PrivateIpAddress { get; set; }

        public string RamdiskId { get; set; }

        public bool? SourceDestCheck { get; set; }

        public string SriovNetSupport { get; set; }

        public string StateTransitionReason { get; set; }

        public string StateReason { get; set; }

        public bool? EnaSupport { get; set; }

        public DateTime? LaunchTime { get; set; }

        public DateTime LastChanged { get; set; }

        public string VpcId { get; set; }

        public string SubnetId { get; set; }

        public virtual List<AwsNetworkInterface> NetworkInterfaces { get; set; } = new List<AwsNetworkInterface>();

        public virtual ICollection<Volume> Volumes { get; set; } = new List<Volume>();

        public virtual ICollection<SecurityGroup> SecurityGroups { get; set; } = new List<SecurityGroup>();

        public virtual ICollection<ElasticGpu> ElasticGpus { get; set; } = new List<ElasticGpu>();

        public virtual ICollection<ProductCode> ProductCodes { get; set; } = new List<ProductCode>();

        public virtual Ami Ami { get; set; }

        /// <summary>
        /// The dedicated host the instance runs on; it is stored through the host's Instances (the HostId column),
        /// which this keeps in step.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public Host Host
        {
            get => _host;
            set
            {
                if (_host != null && _host != value)
                    _host.Instances.Remove(this);
                _host = value;
                if (value != null && !value.Instances.Contains(this))
                    value.Instances.Add(this);
            }
        }

        private Host _host;

        public virtual Asset Asset { get; set; }

        public virtual ICollection<Tag> Tags { get; set; } = new List<Tag>();
    }
}
