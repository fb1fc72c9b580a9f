using System;
using System.Collections.Generic;
using PrineMex.Domain;

namespace PrineMex.Domain.ChromeOs
{
    /// <summary>
    /// Entity mapped by ChromeOsMap.
    /// </summary>
    public class ChromeOs
    {
        public int Id { get; set; }

        public int AssetId { get; set; }

        public string AnnotatedAssetId { get; set; }

        public string AnnotatedLocation { get; set; }

        public string AnnotatedUser { get; set; }

        public string BootMode { get; set; }

        public string DeviceId { get; set; }

        public string EthernetMacAddress { get; set; }

        public string FirmwareVersion { get; set; }

        public DateTime? LastEnrollmentTime { get; set; }

        public DateTime? LastSync { get; set; }

        public string MacAddress { get; set; }

        public string Meid { get; set; }

        public string Model { get; set; }

        public string Notes { get; set; }

        public string OrderNumber { get; set; }

        public string OrgUnitPath { get; set; }

        public string OsVersion { get; set; }

        public string PlatformVersion { get; set; }

        public string SerialNumber { get; set; }

        public string Status { get; set; }

        public DateTime? SupportEndDate { get; set; }

        public long? SystemRamTotal { get; set; }

        public bool? WillAutoRenew { get; set; }

        public DateTime LastChanged { get; set; }

        public virtual ICollection<ChromeOsVolume> Volumes { get; set; } = new List<ChromeOsVolume>();

        public virtual List<ChromeOsActiveTimeRange> ActiveTimeRanges { get; set; } = new List<ChromeOsActiveTimeRange>();

        public virtual ICollection<ChromeOsRecentUser> RecentUsers { get; set; } = new List<ChromeOsRecentUser>();

        public virtual ICollection<ChromeOsTpm> ChromeOsTpms { get; set; } = new List<ChromeOsTpm>();

        public virtual Asset Asset { get; set; }
    }
}
