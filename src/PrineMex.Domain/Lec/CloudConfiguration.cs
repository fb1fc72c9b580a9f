using System;
using System.ComponentModel.DataAnnotations.Schema;
using PrineMex.Domain.Lec.Enums;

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

        public CloudConfigurationDeleteAction CloudConfigurationDeleteAction { get; set; }

        public byte InitialPushRetries { get; set; }

        public DateTime? AccessTokenValidUntil { get; set; }

        public DateTime? InitialPushRetryTime { get; set; }

        public string LicenseTokenInternal { get; set; }

        public RefreshTokenStatus RefreshLicenseTokenStatus { get; set; }

        public int? JournalSyncBatch { get; set; }

        public int? JournalSyncInterval { get; set; }

        public string InstallationName { get; set; }

        public string InstallationDescription { get; set; }

        public string PushIdentifierInternal { get; set; }

        public bool IsInitialPushSuccessful { get; set; }

        public DateTime? FirstGetInitialPushProgress { get; set; }

        /// <summary>
        /// The properties below are the typed views of the stored (…Internal) columns; the map
        /// ignores them.
        /// </summary>
        public Guid? ClientKey
        {
            get => Guid.TryParse(ClientKeyInternal, out var key) ? key : (Guid?)null;
            set => ClientKeyInternal = value?.ToString();
        }

        public string ClientId
        {
            get => ClientIdInternal;
            set => ClientIdInternal = value;
        }

        public string ClientSecret
        {
            get => ClientSecretInternal;
            set => ClientSecretInternal = value;
        }

        public Guid? InstallKey
        {
            get => Guid.TryParse(InstallKeyInternal, out var key) ? key : (Guid?)null;
            set => InstallKeyInternal = value?.ToString();
        }

        public string AccessToken
        {
            get => AccessTokenInternal;
            set => AccessTokenInternal = value;
        }

        public string RefreshToken
        {
            get => RefreshTokenInternal;
            set => RefreshTokenInternal = value;
        }

        public string LicenseToken
        {
            get => LicenseTokenInternal;
            set => LicenseTokenInternal = value;
        }

        public Guid? PushIdentifier
        {
            get => Guid.TryParse(PushIdentifierInternal, out var key) ? key : (Guid?)null;
            set => PushIdentifierInternal = value?.ToString();
        }

        [NotMapped]
        public RefreshTokenStatus RefreshTokenStatus
        {
            get => RefreshLicenseTokenStatus;
            set => RefreshLicenseTokenStatus = value;
        }

        /// <summary>
        /// Pushing runs only for a configuration that is linked (both keys), asked to push and not
        /// marked deleted.
        /// </summary>
        public bool CanSyncToCloud => EnablePushToCloud == true && !IsDeleted && ClientKey.HasValue && InstallKey.HasValue;

        /// <summary>
        /// The installation's command queue; the job puts the environment name in front.
        /// </summary>
        public string QueueName => InstallKey?.ToString();

        public bool PushAssets { get; set; }

        public bool PushSoftware { get; set; }

        [NotMapped]
        public DateTime? LastSyncDateTime
        {
            get => LastSyncedDateTime;
            set => LastSyncedDateTime = value;
        }

        public string ConnectionTest { get; set; }

        public DateTime? ServiceLastSuccessfulStep { get; set; }

        public int ServiceProcessedItems { get; set; }

        /// <summary>
        /// Names of the mapped properties that hold the stored form of a value.
        /// </summary>
        public static class DatabaseFields
        {
            public const string AccessToken = nameof(CloudConfiguration.AccessTokenInternal);

            public const string AccessTokenValidUntil = nameof(CloudConfiguration.AccessTokenValidUntil);
        }
    }
}
