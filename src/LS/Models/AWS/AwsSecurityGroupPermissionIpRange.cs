namespace LS.Models.AWS
{
    /// <summary>
    /// An address range a security group rule applies to (table
    /// dbo.core_securitygrouppermissionipranges).
    /// </summary>
    public class AwsSecurityGroupPermissionIpRange
    {
        public int AwsSecurityGroupPermissionIpRangeId { get; set; }
        public int AwsSecurityGroupPermissionId { get; set; }
        public string CidrIp { get; set; }
        public string Description { get; set; }
    }
}
