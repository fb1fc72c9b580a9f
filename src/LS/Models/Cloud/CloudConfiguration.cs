using System;
using System.Globalization;

namespace LS.Models.Cloud
{
    /// <summary>
    /// The installation's link with the cloud platform (one row of TsysCloudConfiguration),
    /// with the number of asset journal records still waiting to be synced.
    /// </summary>
    public class CloudConfiguration
    {
        public int CloudConfigurationId { get; set; }
        public string ClientName { get; set; }
        public string UserName { get; set; }
        public string UserDomain { get; set; }
        public string ScanningServerName { get; set; }
        public string FeedbackMessage { get; set; }
        public CloudConfigurationStatus Status { get; set; }
        public DateTime LastSyncedDateTime { get; set; }
        public int? NumberOfLastSyncedRecords { get; set; }
        public int NumberOfFailedAttempts { get; set; }
        public bool? IsDeleted { get; set; }
        public RefreshTokenStatus RefreshLicenseTokenStatus { get; set; }
        public int? JournalSyncBatch { get; set; }
        public int? JournalSyncInterval { get; set; }
        public string InstallationName { get; set; }
        public string InstallationDescription { get; set; }
        public bool IsPushToCloudEnabled { get; set; }

        /// <summary>
        /// Records of tblAssetJournal not yet pushed to the cloud.
        /// </summary>
        public int NumberOfRecordsInQueue { get; set; }

        /// <summary>
        /// The last sync time in the user's date format; default(DateTime) in that format when
        /// the installation never synced.
        /// </summary>
        public string LastSyncedDateTimeUserFormatString
        {
            get { return LastSyncedDateTime.ToString(User.Current().DateFormat + " HH:mm:ss", CultureInfo.InvariantCulture); }
        }

        public string StatusText
        {
            get
            {
                switch (Status)
                {
                    case CloudConfigurationStatus.Active:
                    case CloudConfigurationStatus.Connected:
                        return "Synced";
                    case CloudConfigurationStatus.Syncing:
                    case CloudConfigurationStatus.PushToCloudStarting:
                    case CloudConfigurationStatus.PushingToCloud:
                        return "Syncing...";
                    case CloudConfigurationStatus.SyncingWithErrors:
                    case CloudConfigurationStatus.ConnectedWithError:
                    case CloudConfigurationStatus.InError:
                        return "Synced with errors";
                    case CloudConfigurationStatus.Error_Token:
                    case CloudConfigurationStatus.LicenseTokenIncorrect:
                        return "Token error";
                    case CloudConfigurationStatus.ConfigurationBroken:
                        return "Configuration broken";
                    case CloudConfigurationStatus.Disabled:
                        return "Sync disabled";
                    case CloudConfigurationStatus.ReadOnly:
                        return "Read-only";
                    case CloudConfigurationStatus.Unlinking:
                    case CloudConfigurationStatus.RemoveInitiated:
                        return "Unlinking...";
                    default:
                        return "Not connected";
                }
            }
        }

        /// <summary>
        /// The colour of the status text: green when synced or syncing, orange with errors, red
        /// when the link does not work.
        /// </summary>
        public string GetSyncColor()
        {
            switch (Status)
            {
                case CloudConfigurationStatus.Active:
                case CloudConfigurationStatus.Connected:
                case CloudConfigurationStatus.Syncing:
                case CloudConfigurationStatus.PushToCloudStarting:
                case CloudConfigurationStatus.PushingToCloud:
                    return "#81CA1C";
                case CloudConfigurationStatus.SyncingWithErrors:
                case CloudConfigurationStatus.ConnectedWithError:
                case CloudConfigurationStatus.Disabled:
                case CloudConfigurationStatus.ReadOnly:
                case CloudConfigurationStatus.Unlinking:
                case CloudConfigurationStatus.RemoveInitiated:
                    return "#F7A51C";
                default:
                    return "#E0301E";
            }
        }
    }
}
