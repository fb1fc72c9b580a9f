using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by HostMap.
    /// </summary>
    public class Host
    {
        public int Id { get; set; }

        public string HostId { get; set; }

        public bool? AutoPlacement { get; set; }

        public string AvailabilityZone { get; set; }

        public int? AvailableVCpus { get; set; }

        public int? Cores { get; set; }

        public string InstanceType { get; set; }

        public int? Sockets { get; set; }

        public int? TotalVCpus { get; set; }

        public DateTime? ReleaseTime { get; set; }

        public int? AvailableCapacity { get; set; }

        public int? TotalCapacity { get; set; }

        public string State { get; set; }

        public DateTime LastChanged { get; set; }

        public virtual ICollection<Instance> Instances { get; set; } = new List<Instance>();

        /// <summary>The ids of the instances running on the host (not stored).</summary>
        [NotMapped]
        public List<string> InstanceIds { get; set; } = new List<string>();
    }
}
