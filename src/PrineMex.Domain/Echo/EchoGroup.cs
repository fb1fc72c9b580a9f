using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// Entity mapped by EchoGroupMap.
    /// </summary>
    public class EchoGroup
    {
        public Guid Id { get; set; }

        public bool Default { get; set; }

        public string Name { get; set; }

        public DateTime? Created { get; set; }

        public DateTime? LastChanged { get; set; }

        public int? ScheduleId { get; set; }

        public PrineMex.Domain.Enums.EchoAssetGroupStatus Status { get; set; }

        public virtual ScanSchedule Schedule { get; set; }

        public virtual ICollection<EchoAsset> EchoAssets { get; set; } = new List<EchoAsset>();

        public virtual ICollection<EchoGroupUrl> EchoGroupUrls { get; set; } = new List<EchoGroupUrl>();

        // The asset group fields the relay service keeps (sent to it by the relay configuration sync);
        // the local database has no columns for them.

        [NotMapped]
        public Guid? ParentId { get; set; }

        [NotMapped]
        public DateTime AssetGroupCreationDate { get; set; }

        [NotMapped]
        public bool DeleteOffline { get; set; }
    }
}
