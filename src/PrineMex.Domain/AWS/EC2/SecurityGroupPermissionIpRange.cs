using System;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by SecurityGroupPermissionIpRangeMap.
    /// </summary>
    public class SecurityGroupPermissionIpRange
    {
        public int Id { get; set; }

        public int AwsSecurityGroupPermissionId { get; set; }

        public string CidrIp { get; set; }

        public string Description { get; set; }

        public DateTime LastChanged { get; set; }
    }
}
