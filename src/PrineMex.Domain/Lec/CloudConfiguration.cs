using System;

namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// Entity mapped by CloudConfigurationMap.
    /// </summary>
    public class CloudConfiguration
    {
        public int CloudConfigurationId { get; set; }

        public bool? EnablePushToCloud { get; set; }

        public bool IsPushToCloudEnabled { get; set; }

        public string ClientKeyInternal { get; set; }

        public string ClientIdInternal { get; set; }

        public string ClientSecretInternal { get; set; }

        public string InstallKeyInternal { get; set; }

        public string ClientName { get; set; }

        public string UserName { get; set; }

        public string AccessTokenInternal { get; set; }

        public string RefreshTokenInternal { get; set; }

        public string ScanningServerName { get; set; }

        public string UserDomain { get; set; }

        public string FeedbackMessage { get; set; }

        public PrineMex.Domain.Lec.Enums.CloudConfigurationStatus Status { get; set; }

        public DateTime? LastSyncedDateTime { get; set; }

        public int? NumberOfLastSyncedRecords { get; set; }

        public int NumberOfFailedAttempts { get; set; }

        public bool IsDeleted { get; set; }

        public int CloudConfigurationDeleteAction { get; set; }

        public byte InitialPushRetries { get; set; }

        public DateTime? AccessTokenValidUntil { get; set; }

        public DateTime? InitialPushRetryTime { get; set; }

        public string LicenseTokenInternal { get; set; }

        public int RefreshLicenseTokenStatus { get; set; }

        public int? JournalSyncBatch { get; set; }

        public int? JournalSyncInterval { get; set; }

        public string InstallationName { get; set; }

        public string InstallationDescription { get; set; }

        public string PushIdentifierInternal { get; set; }

        public bool IsInitialPushSuccessful { get; set; }

        public DateTime? FirstGetInitialPushProgress { get; set; }

        public string ClientKey { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public string InstallKey { get; set; }

        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public string LicenseToken { get; set; }

        public string PushIdentifier { get; set; }
    }
}
