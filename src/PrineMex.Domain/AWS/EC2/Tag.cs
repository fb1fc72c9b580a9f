using System;
using System.ComponentModel.DataAnnotations.Schema;
namespace PrineMex.Domain.AWS.EC2
{
    /// <summary>
    /// Entity mapped by TagMap.
    /// </summary>
    public class Tag
    {
        public int Id { get; set; }

        public int AwsInstanceId { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }

        /// <summary>When the tag was read (not stored).</summary>
        [NotMapped]
        public DateTime LastChanged { get; set; }
    }
}
