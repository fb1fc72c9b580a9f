using System.Collections.Generic;

namespace LS.Models.AWS
{
    /// <summary>
    /// The link of an instance to one of its security groups; AwsSecurityGroups holds the linked
    /// group.
    /// </summary>
    public class AwsInstanceSecurityGroup
    {
        public AwsInstanceSecurityGroup()
        {
            AwsSecurityGroups = new List<AwsSecurityGroup>();
        }

        public int AwsInstanceId { get; set; }
        public int AwsSecurityGroupId { get; set; }
        public List<AwsSecurityGroup> AwsSecurityGroups { get; set; }
    }
}
