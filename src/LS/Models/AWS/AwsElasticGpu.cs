namespace LS.Models.AWS
{
    /// <summary>
    /// An elastic GPU attached to an instance (table ast.awsElasticGpus).
    /// </summary>
    public class AwsElasticGpu
    {
        public int AwsElasticGpuId { get; set; }
        public int AwsInstanceId { get; set; }
        public string ElasticGpuId { get; set; }
        public string Type { get; set; }
        public string State { get; set; }
    }
}
