namespace LS.Models.AWS
{
    /// <summary>
    /// An EBS volume attached to an instance.
    /// </summary>
    public class AwsVolume
    {
        public int AwsVolumeId { get; set; }
        public int AwsInstanceId { get; set; }
        public string VolumeId { get; set; }
        public int? Size { get; set; }
        public string State { get; set; }
        public string VolumeType { get; set; }
    }
}
