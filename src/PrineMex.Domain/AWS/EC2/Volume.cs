using System.ComponentModel.DataAnnotations.Schema;
using System;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by VolumeMap.
    /// </summary>
    public class Volume
    {
        public int Id { get; set; }

        public DateTime CreationDate { get; set; }

        public int AwsInstanceId { get; set; }

        public bool? IsEncrypted { get; set; }

        public int? Size { get; set; }

        public string State { get; set; }

        public string VolumeId { get; set; }

        public string VolumeType { get; set; }

        public bool? IsDeleteOnTermation { get; set; }

        public int? Iops { get; set; }

        public DateTime? AttachTime { get; set; }

        public string AttachmentState { get; set; }

        public string AvailabilityZone { get; set; }

        public string KmsKeyId { get; set; }

        public DateTime LastChanged { get; set; }

        public string InstanceId { get; set; }

        /// <summary>The snapshot the volume was made from (not stored).</summary>
        [NotMapped]
        public string SnapShotId { get; set; }

        /// <summary>The device name the volume is attached as (not stored).</summary>
        [NotMapped]
        public string Device { get; set; }
    }
}
