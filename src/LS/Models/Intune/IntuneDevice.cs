using System;

namespace LS.Models.Intune
{
    /// <summary>
    /// A device managed by Intune (table IntuneDevice), scanned as an asset. The device page
    /// lists every property that has a value.
    /// </summary>
    public class IntuneDevice
    {
        public int Id { get; set; }
        public int IntuneContainerId { get; set; }
        public int AssetId { get; set; }
        public string IntuneId { get; set; }
        public string RemoteAssistanceSessionErrorDetails { get; set; }
        public bool? IsEncrypted { get; set; }
        public string UserPrincipalName { get; set; }
        public string Model { get; set; }
        public string Manufacturer { get; set; }
        public string Imei { get; set; }
        public DateTime? ComplianceGracePeriodExpirationDateTime { get; set; }
        public string SerialNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string AndroidSecurityPatchLevel { get; set; }
        public string UserDisplayName { get; set; }
        public string WiFiMacAddress { get; set; }
        public string SubscriberCarrier { get; set; }
        public string Meid { get; set; }
        public long? TotalStorageSpaceInBytes { get; set; }
        public long? FreeStorageSpaceInBytes { get; set; }
        public string ManagedDeviceName { get; set; }
        public string PartnerReportedThreatState { get; set; }
        public string RemoteAssistanceSessionUrl { get; set; }
        public string ExchangeAccessState { get; set; }
        public string ExchangeAccessStateReason { get; set; }
        public DateTime? ExchangeLastSuccessfulSyncDateTime { get; set; }
        public string UserId { get; set; }
        public string DeviceName { get; set; }
        public string ManagedDeviceOwnerType { get; set; }
        public DateTime? EnrolledDateTime { get; set; }
        public DateTime? LastSyncDateTime { get; set; }
        public string OperatingSystem { get; set; }
        public string ComplianceState { get; set; }
        public string JailBroken { get; set; }
        public string ManagementAgent { get; set; }
        public string OsVersion { get; set; }
        public string EasDeviceId { get; set; }
        public DateTime? EasActivationDateTime { get; set; }
        public bool? IsAzureADRegistered { get; set; }
        public string DeviceEnrollmentType { get; set; }
        public string ActivationLockBypassCode { get; set; }
        public string EmailAddress { get; set; }
        public string AzureADDeviceId { get; set; }
        public string DeviceRegistrationState { get; set; }
        public bool? IsSupervised { get; set; }
        public bool? IsEasActivated { get; set; }
        public bool? HasFeatureInventory { get; set; }
        public bool? HasFeatureModernApps { get; set; }
        public bool? HasFeatureResourceAccess { get; set; }
        public bool? HasFeatureDeviceConfiguration { get; set; }
        public bool? HasFeatureCompliancePolicy { get; set; }
        public bool? HasFeatureWindowsUpdateForBusiness { get; set; }
        public string HealthStatusMismatchInfo { get; set; }
        public string OperatingSystemKernelDebugging { get; set; }
        public string CodeIntegrity { get; set; }
        public string TestSigning { get; set; }
        public string SafeMode { get; set; }
        public string WindowsPE { get; set; }
        public string EarlyLaunchAntiMalwareDriverProtection { get; set; }
        public string VirtualSecureMode { get; set; }
        public string PcrHashAlgorithm { get; set; }
        public string BootAppSecurityVersion { get; set; }
        public string BootManagerSecurityVersion { get; set; }
        public string TpmVersion { get; set; }
        public string SecureBootConfigurationPolicyFingerPrint { get; set; }
        public string CodeIntegrityPolicy { get; set; }
        public string BootRevisionListInfo { get; set; }
        public string OperatingSystemRevListInfo { get; set; }
        public string LastUpdateDateTime { get; set; }
        public string ContentNamespaceUrl { get; set; }
        public string DeviceHealthAttestationStatus { get; set; }
        public string ContentVersion { get; set; }
        public DateTime? IssuedDateTime { get; set; }
        public string AttestationIdentityKey { get; set; }
        public string HealthAttestationSupportedStatus { get; set; }
        public int? ResetCount { get; set; }
        public int? RestartCount { get; set; }
        public string DataExcutionPolicy { get; set; }
        public string BitLockerStatus { get; set; }
        public string BootManagerVersion { get; set; }
        public string CodeIntegrityCheckVersion { get; set; }
        public string SecureBoot { get; set; }
        public string BootDebugging { get; set; }
        public string DeviceCategoryId { get; set; }
        public string DeviceCategoryDisplayName { get; set; }
        public string DeviceCategoryDescription { get; set; }
    }
}
