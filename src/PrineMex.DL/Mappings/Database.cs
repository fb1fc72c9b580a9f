namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class Database
    {
        public static class IntuneDevice
        {
            public const string ActivationLockBypassCode = "nvarchar";
            public const string AndroidSecurityPatchLevel = "nvarchar";
            public const string AssetId = "int";
            public const string AttestationIdentityKey = "nvarchar";
            public const string AzureADDeviceId = "nvarchar";
            public const string BitLockerStatus = "nvarchar";
            public const string BootAppSecurityVersion = "nvarchar";
            public const string BootDebugging = "nvarchar";
            public const string BootManagerSecurityVersion = "nvarchar";
            public const string BootManagerVersion = "nvarchar";
            public const string BootRevisionListInfo = "nvarchar";
            public const string CodeIntegrity = "nvarchar";
            public const string CodeIntegrityCheckVersion = "nvarchar";
            public const string CodeIntegrityPolicy = "nvarchar";
            public const string ComplianceGracePeriodExpirationDateTime = "datetime";
            public const string ComplianceState = "nvarchar";
            public const string ContentNamespaceUrl = "nvarchar";
            public const string ContentVersion = "nvarchar";
            public const string DataExcutionPolicy = "nvarchar";
            public const string DeviceCategoryDescription = "nvarchar";
            public const string DeviceCategoryDisplayName = "nvarchar";
            public const string DeviceCategoryId = "nvarchar";
            public const string DeviceEnrollmentType = "nvarchar";
            public const string DeviceHealthAttestationStatus = "nvarchar";
            public const string DeviceName = "nvarchar";
            public const string DeviceRegistrationState = "nvarchar";
            public const string EarlyLaunchAntiMalwareDriverProtection = "nvarchar";
            public const string EasActivationDateTime = "datetime";
            public const string EasDeviceId = "nvarchar";
            public const string EmailAddress = "nvarchar";
            public const string EnrolledDateTime = "datetime";
            public const string ExchangeAccessState = "nvarchar";
            public const string ExchangeAccessStateReason = "nvarchar";
            public const string ExchangeLastSuccessfulSyncDateTime = "datetime";
            public const string FreeStorageSpaceInBytes = "bigint";
            public const string HasFeatureCompliancePolicy = "bit";
            public const string HasFeatureDeviceConfiguration = "bit";
            public const string HasFeatureInventory = "bit";
            public const string HasFeatureModernApps = "bit";
            public const string HasFeatureResourceAccess = "bit";
            public const string HasFeatureWindowsUpdateForBusiness = "bit";
            public const string HealthAttestationSupportedStatus = "nvarchar";
            public const string HealthStatusMismatchInfo = "nvarchar";
            public const string Id = "int";
            public const string Imei = "nvarchar";
            public const string IntuneContainerId = "int";
            public const string IntuneId = "nvarchar";
            public const string IsAzureADRegistered = "bit";
            public const string IsEasActivated = "bit";
            public const string IsEncrypted = "bit";
            public const string IsSupervised = "bit";
            public const string IssuedDateTime = "datetime";
            public const string JailBroken = "nvarchar";
            public const string LastSyncDateTime = "datetime";
            public const string LastUpdateDateTime = "nvarchar";
            public const string ManagedDeviceName = "nvarchar";
            public const string ManagedDeviceOwnerType = "nvarchar";
            public const string ManagementAgent = "nvarchar";
            public const string Manufacturer = "nvarchar";
            public const string Meid = "nvarchar";
            public const string Model = "nvarchar";
            public const string OperatingSystem = "nvarchar";
            public const string OperatingSystemKernelDebugging = "nvarchar";
            public const string OperatingSystemRevListInfo = "nvarchar";
            public const string OsVersion = "nvarchar";
            public const string PartnerReportedThreatState = "nvarchar";
            public const string Pcr0 = "nvarchar";
            public const string PcrHashAlgorithm = "nvarchar";
            public const string PhoneNumber = "nvarchar";
            public const string RemoteAssistanceSessionErrorDetails = "nvarchar";
            public const string RemoteAssistanceSessionUrl = "nvarchar";
            public const string ResetCount = "bigint";
            public const string RestartCount = "bigint";
            public const string SafeMode = "nvarchar";
            public const string SecureBoot = "nvarchar";
            public const string SecureBootConfigurationPolicyFingerPrint = "nvarchar";
            public const string SerialNumber = "nvarchar";
            public const string SubscriberCarrier = "nvarchar";
            public const string TestSigning = "nvarchar";
            public const string TotalStorageSpaceInBytes = "bigint";
            public const string TpmVersion = "nvarchar";
            public const string UserDisplayName = "nvarchar";
            public const string UserId = "nvarchar";
            public const string UserPrincipalName = "nvarchar";
            public const string VirtualSecureMode = "nvarchar";
            public const string WiFiMacAddress = "nvarchar";
            public const string WindowsPe = "nvarchar";
        }
    }
}
