namespace LS.Models.AWS
{
    /// <summary>
    /// The dedicated host an instance runs on (table ec2.Host).
    /// </summary>
    public class AwsHost
    {
        public int AwsHostId { get; set; }
        public string HostId { get; set; }
        public string InstanceType { get; set; }
        public string State { get; set; }
    }
}
