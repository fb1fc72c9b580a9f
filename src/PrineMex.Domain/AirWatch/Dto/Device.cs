using System;

namespace PrineMex.Domain.AirWatch.Dto
{
    /// <summary>
    /// One device of the AirWatch MDM REST API (mdm/devices).
    /// </summary>
    public class Device
    {
        public AirWatchId Id { get; set; }

        public string Udid { get; set; }

        public string SerialNumber { get; set; }

        public string MacAddress { get; set; }

        public string Imei { get; set; }

        public string EasId { get; set; }

        public string AssetNumber { get; set; }

        public string DeviceFriendlyName { get; set; }

        public AirWatchReference LocationGroupId { get; set; }

        public string LocationGroupName { get; set; }

        public AirWatchReference UserId { get; set; }

        public string UserName { get; set; }

        public string UserEmailAddress { get; set; }

        public string Ownership { get; set; }

        public AirWatchReference PlatformId { get; set; }

        public string Platform { get; set; }

        public string Model { get; set; }

        public string OperatingSystem { get; set; }

        public string PhoneNumber { get; set; }

        public DateTime? LastSeen { get; set; }

        public string EnrollmentStatus { get; set; }

        public string ComplianceStatus { get; set; }

        public bool? CompromisedStatus { get; set; }

        public DateTime? LastEnrolledOn { get; set; }

        public DateTime? LastComplianceCheckOn { get; set; }

        public DateTime? LastCompromisedCheckOn { get; set; }

        public bool? IsSupervised { get; set; }

        public DeviceMcc DeviceMCC { get; set; }

        public int? VirtualMemory { get; set; }

        public bool? IsDeviceDNDEnabled { get; set; }

        public bool? IsDeviceLocatorEnabled { get; set; }

        public bool? IsCloudBackupEnabled { get; set; }

        public bool? IsActivationLockEnabled { get; set; }

        public bool? IsNetworkTethered { get; set; }

        public string BatteryLevel { get; set; }

        public bool? IsRoaming { get; set; }

        public bool? SystemIntegrityProtectionEnabled { get; set; }

        public int? ProcessorArchitecture { get; set; }

        public int? TotalPhysicalMemory { get; set; }

        public int? AvailablePhysicalMemory { get; set; }

        public string Uuid { get; set; }
    }
}
