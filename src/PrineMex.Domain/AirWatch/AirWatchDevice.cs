using System;
using System.Collections.Generic;
using PrineMex.Domain;

namespace PrineMex.Domain.AirWatch
{
    /// <summary>
    /// Entity mapped by AirWatchDeviceMapping.
    /// </summary>
    public class AirWatchDevice
    {
        public int Id { get; set; }

        public int AirWatchOrganizationGroupId { get; set; }

        public int DeviceId { get; set; }

        public int? AirWatchUserId { get; set; }

        public int AssetId { get; set; }

        public string Udid { get; set; }

        public string SerialNumber { get; set; }

        public string Imei { get; set; }

        public string AssetNumber { get; set; }

        public string EasId { get; set; }

        public string DeviceFriendlyName { get; set; }

        public string Uuid { get; set; }

        public string LocationGroupName { get; set; }

        public string UserName { get; set; }

        public string UserEmailAddress { get; set; }

        public string Ownership { get; set; }

        public string Platform { get; set; }

        public string Model { get; set; }

        public string OsVersion { get; set; }

        public string PhoneNumber { get; set; }

        public DateTime? LastSeen { get; set; }

        public string EnrollmentStatus { get; set; }

        public string ComplianceStatus { get; set; }

        public bool? CompromisedStatus { get; set; }

        public DateTime? LastEnrolledOn { get; set; }

        public DateTime? LastComplianceCheckOn { get; set; }

        public DateTime? LastCompromisedCheckOn { get; set; }

        public bool? IsSupervised { get; set; }

        public int? SimMcc { get; set; }

        public int? CurrentMcc { get; set; }

        public int? VirtualMemory { get; set; }

        public bool? IsDeviceDndEnabled { get; set; }

        public bool? IsDeviceLocatorEnabled { get; set; }

        public bool? IsCloudBackupEnabled { get; set; }

        public bool? IsActivationLockEnabled { get; set; }

        public bool? IsNetworkTethered { get; set; }

        public string BatteryLevel { get; set; }

        public string MacAddress { get; set; }

        public bool? IsRoaming { get; set; }

        public bool? SystemIntegrityProtectionEnabled { get; set; }

        public int? ProcessorArchitecture { get; set; }

        public int? TotalPhysicalMemory { get; set; }

        public int? AvailablePhysicalMemory { get; set; }

        public DateTime LastChanged { get; set; }

        public int? OrganizationGroupId { get; set; }

        public int? UserId { get; set; }

        public virtual Asset Asset { get; set; }

        public virtual ICollection<AirWatchApplication> AirWatchApplications { get; set; } = new List<AirWatchApplication>();
    }
}
