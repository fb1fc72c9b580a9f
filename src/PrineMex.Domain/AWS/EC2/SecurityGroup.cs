using System;
using System.Collections.Generic;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by SecurityGroupMap.
    /// </summary>
    public class SecurityGroup
    {
        public int Id { get; set; }

        public int AwsContainerId { get; set; }

        public string GroupId { get; set; }

        public string Name { get; set; }

        public string OwnerId { get; set; }

        public string Description { get; set; }

        public DateTime LastChanged { get; set; }

        public string VpcId { get; set; }

        public virtual ICollection<Instance> Instances { get; set; } = new List<Instance>();

        public virtual ICollection<SecurityGroupPermission> SecurityGroupPermissions { get; set; } = new List<SecurityGroupPermission>();
    }
}
