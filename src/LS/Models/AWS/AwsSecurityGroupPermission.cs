using System;
using System.Collections.Generic;

namespace LS.Models.AWS
{
    /// <summary>
    /// An inbound or outbound rule of a security group (table dbo.SecurityGroupPermission).
    /// </summary>
    public class AwsSecurityGroupPermission
    {
        public AwsSecurityGroupPermission()
        {
            AwsSecurityGroupPermissionIpRanges = new List<AwsSecurityGroupPermissionIpRange>();
        }

        public int AwsSecurityGroupPermissionId { get; set; }
        public int AwsSecurityGroupId { get; set; }
        public int? FromPort { get; set; }
        public int? ToPort { get; set; }
        public string IpProtocol { get; set; }
        public bool? IsInbound { get; set; }
        public DateTime? LastChanged { get; set; }
        public List<AwsSecurityGroupPermissionIpRange> AwsSecurityGroupPermissionIpRanges { get; set; }
    }
}
