using System;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by ElasticGpuMap.
    /// </summary>
    public class ElasticGpu
    {
        public int Id { get; set; }

        public int AwsInstanceId { get; set; }

        public string AvailabilityZone { get; set; }

        public string ElasticGpuId { get; set; }

        public string Health { get; set; }

        public string State { get; set; }

        public string Type { get; set; }

        public DateTimeOffset LastChanged { get; set; }

        public string InstanceId { get; set; }
    }
}
