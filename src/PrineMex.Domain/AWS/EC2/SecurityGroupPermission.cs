using System;
using System.Collections.Generic;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by SecurityGroupPermissionMap.
    /// </summary>
    public class SecurityGroupPermission
    {
        public int Id { get; set; }

        public int AWSSecurityGroupId { get; set; }

        public int? FromPort { get; set; }

        public int? ToPort { get; set; }

        public string IpProtocol { get; set; }

        public bool? IsInbound { get; set; }

        public DateTime? LastChanged { get; set; }

        public virtual ICollection<SecurityGroupPermissionIpRange> SecurityGroupPermissionIpRanges { get; set; } = new List<SecurityGroupPermissionIpRange>();
    }
}
