using System;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by AwsRegionMap.
    /// </summary>
    public class AwsRegion
    {
        public decimal Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public string Icon { get; set; }

        public DateTime LastChanged { get; set; }

        /// <summary>
        /// Whether the region is scanned when a target stands for all regions (the Active column).
        /// </summary>
        public bool Active { get; set; }
    }
}
