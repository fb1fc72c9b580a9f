using System;
using System.Collections.Generic;
using PrineMex.Domain;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by ContainerMap.
    /// </summary>
    public class Container
    {
        public int Id { get; set; }

        public int AssetId { get; set; }

        public string Type { get; set; }

        public bool? IsDefault { get; set; }

        public string State { get; set; }

        public string VpcId { get; set; }

        public string Region { get; set; }

        public string RegionCode { get; set; }

        public string InstanceTenancy { get; set; }

        public DateTimeOffset LastChanged { get; set; }

        public string Name { get; set; }

        public virtual ICollection<AwsSubnet> Subnets { get; set; } = new List<AwsSubnet>();

        public virtual List<Instance> Instances { get; set; } = new List<Instance>();

        public virtual ICollection<SecurityGroup> SecurityGroups { get; set; } = new List<SecurityGroup>();

        public virtual Asset Asset { get; set; }
    }
}
