using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System;

namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by AmiMap.
    /// </summary>
    public class Ami
    {
        public decimal Id { get; set; }

        public string ImageId { get; set; }

        public string Architecture { get; set; }

        public DateTime? CreationDate { get; set; }

        public string Description { get; set; }

        public bool? EnaSupport { get; set; }

        public string ImageLocation { get; set; }

        public string ImageOwnerAlias { get; set; }

        public string ImageType { get; set; }

        public string Name { get; set; }

        public string OwnerId { get; set; }

        public bool? Public { get; set; }

        public string State { get; set; }

        public string StateReason { get; set; }

        public string Platform { get; set; }

        public string Hypervisor { get; set; }

        public string RootDeviceName { get; set; }

        public string RootDeviceType { get; set; }

        public string SriovNetSupport { get; set; }

        public string VirtualizationType { get; set; }

        /// <summary>When the image was read (not stored).</summary>
        [NotMapped]
        public DateTime LastChanged { get; set; }

        public virtual ICollection<Instance> Instances { get; set; } = new List<Instance>();
    }
}
