// Stands in for Microsoft.Graph.ManagedDevice of Microsoft.Graph 4.x (not usable here, see the project file):
// a device managed by Intune.
using System;
using System.Collections.Generic;

namespace Microsoft.Graph
{
    public class ManagedDevice
    {
        public string Id { get; set; }

        public string DeviceName { get; set; }

        public string Model { get; set; }

        public string Manufacturer { get; set; }

        public string SerialNumber { get; set; }

        public string ActivationLockBypassCode { get; set; }

        public string AndroidSecurityPatchLevel { get; set; }

        public string AzureADDeviceId { get; set; }

        public bool? AzureADRegistered { get; set; }

        public DateTimeOffset? ComplianceGracePeriodExpirationDateTime { get; set; }

        public bool? EasActivated { get; set; }

        public DateTimeOffset? EasActivationDateTime { get; set; }

        public string EasDeviceId { get; set; }

        public string EmailAddress { get; set; }

        public DateTimeOffset? EnrolledDateTime { get; set; }

        public DateTimeOffset? ExchangeLastSuccessfulSyncDateTime { get; set; }

        public long? FreeStorageSpaceInBytes { get; set; }

        public string Imei { get; set; }

        public bool? IsEncrypted { get; set; }

        public bool? IsSupervised { get; set; }

        public string JailBroken { get; set; }

        public DateTimeOffset? LastSyncDateTime { get; set; }

        public string ManagedDeviceName { get; set; }

        public string Meid { get; set; }

        public string OperatingSystem { get; set; }

        public string OsVersion { get; set; }

        public string PhoneNumber { get; set; }

        public string RemoteAssistanceSessionErrorDetails { get; set; }

        public string RemoteAssistanceSessionUrl { get; set; }

        public string SubscriberCarrier { get; set; }

        public long? TotalStorageSpaceInBytes { get; set; }

        public string UserDisplayName { get; set; }

        public string UserId { get; set; }

        public string UserPrincipalName { get; set; }

        public string WiFiMacAddress { get; set; }

        public ManagedDevicePartnerReportedHealthState? PartnerReportedThreatState { get; set; }

        public ManagedDeviceOwnerType? ManagedDeviceOwnerType { get; set; }

        public DeviceManagementExchangeAccessStateReason? ExchangeAccessStateReason { get; set; }

        public DeviceManagementExchangeAccessState? ExchangeAccessState { get; set; }

        public string DeviceCategoryDisplayName { get; set; }

        public DeviceCategory DeviceCategory { get; set; }

        public ComplianceState? ComplianceState { get; set; }

        public ManagementAgentType? ManagementAgent { get; set; }

        public DeviceEnrollmentType? DeviceEnrollmentType { get; set; }

        public DeviceRegistrationState? DeviceRegistrationState { get; set; }

        public ConfigurationManagerClientEnabledFeatures ConfigurationManagerClientEnabledFeatures { get; set; }

        public DeviceHealthAttestationState DeviceHealthAttestationState { get; set; }

        public List<DeviceActionResult> DeviceActionResults { get; set; }
    }
}
