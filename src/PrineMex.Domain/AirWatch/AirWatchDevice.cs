using PrineMex.Domain.AirWatch.Dto;
using System.Linq;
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

        public int OrganizationGroupId { get; set; }

        public int? UserId { get; set; }

        public virtual Asset Asset { get; set; }

        public virtual ICollection<AirWatchApplication> AirWatchApplications { get; set; } = new List<AirWatchApplication>();

        /// <summary>
        /// The AirWatch id of the user the device is enrolled for (not stored).
        /// </summary>
        public int? UserGroupId => UserId;

        public AirWatchDevice()
        {
        }

        /// <summary>
        /// The device as the AirWatch REST API described it.
        /// </summary>
        public AirWatchDevice(Device device)
        {
            DeviceId = device.Id.Value;
            Udid = device.Udid;
            SerialNumber = device.SerialNumber;
            Imei = device.Imei;
            AssetNumber = device.AssetNumber;
            EasId = device.EasId;
            DeviceFriendlyName = device.DeviceFriendlyName;
            Uuid = device.Uuid;
            LocationGroupName = device.LocationGroupName;
            UserName = device.UserName;
            UserEmailAddress = device.UserEmailAddress;
            Ownership = device.Ownership;
            Platform = device.Platform;
            Model = device.Model;
            OsVersion = device.OperatingSystem;
            PhoneNumber = device.PhoneNumber;
            LastSeen = device.LastSeen;
            EnrollmentStatus = device.EnrollmentStatus;
            ComplianceStatus = device.ComplianceStatus;
            CompromisedStatus = device.CompromisedStatus;
            LastEnrolledOn = device.LastEnrolledOn;
            LastComplianceCheckOn = device.LastComplianceCheckOn;
            LastCompromisedCheckOn = device.LastCompromisedCheckOn;
            IsSupervised = device.IsSupervised;
            SimMcc = device.DeviceMCC?.SIMMCC;
            CurrentMcc = device.DeviceMCC?.CurrentMCC;
            VirtualMemory = device.VirtualMemory;
            IsDeviceDndEnabled = device.IsDeviceDNDEnabled;
            IsDeviceLocatorEnabled = device.IsDeviceLocatorEnabled;
            IsCloudBackupEnabled = device.IsCloudBackupEnabled;
            IsActivationLockEnabled = device.IsActivationLockEnabled;
            IsNetworkTethered = device.IsNetworkTethered;
            BatteryLevel = device.BatteryLevel;
            MacAddress = device.MacAddress;
            IsRoaming = device.IsRoaming;
            SystemIntegrityProtectionEnabled = device.SystemIntegrityProtectionEnabled;
            ProcessorArchitecture = device.ProcessorArchitecture;
            TotalPhysicalMemory = device.TotalPhysicalMemory;
            AvailablePhysicalMemory = device.AvailablePhysicalMemory;
            OrganizationGroupId = device.LocationGroupId?.Id?.Value ?? 0;
            UserId = device.UserId?.Id?.Value;
        }

        public void SetDeviceApplications(List<AirWatchApplication> applications)
        {
            AirWatchApplications = applications ?? new List<AirWatchApplication>();
        }

        /// <summary>
        /// The credential the device was scanned with (not stored).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int SystemCredentialId { get; set; }

        public void SetAsset(Asset asset)
        {
            Asset = asset;
            AssetId = asset?.Id ?? 0;
        }

        public void SetAirWatchUserId(int? airWatchUserId)
        {
            AirWatchUserId = airWatchUserId;
        }

        public void SetAirWatchOrganizationGroupId(int airWatchOrganizationGroupId)
        {
            AirWatchOrganizationGroupId = airWatchOrganizationGroupId;
        }

        public void SetLastChanged(DateTime lastChanged)
        {
            LastChanged = lastChanged;
        }
    }
}
