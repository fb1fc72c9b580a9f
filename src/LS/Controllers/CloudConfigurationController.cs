using System;
using System.Data;
using System.Globalization;
using LS.DAL;
using LS.Enums;
using LS.Models.Cloud;

namespace LS.Controllers
{
    /// <summary>
    /// The installation's cloud link as the configuration pages show it.
    /// </summary>
    public class CloudConfigurationController
    {
        private readonly CloudConfigurationRepository _repository;

        public CloudConfigurationController(CloudConfigurationRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// The cloud link, or null when the installation is not linked.
        /// </summary>
        public CloudConfiguration GetConfiguration()
        {
            DataTable data = _repository.GetConfiguration();
            if (data.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = data.Rows[0];
            return new CloudConfiguration
            {
                CloudConfigurationId = row.Value<int>("CloudConfigurationId"),
                ClientName = row.Value<string>("ClientName"),
                UserName = row.Value<string>("UserName"),
                UserDomain = row.Value<string>("UserDomain"),
                ScanningServerName = row.Value<string>("ScanningServerName") ?? "",
                FeedbackMessage = row.Value<string>("FeedbackMessage"),
                Status = row.Value<CloudConfigurationStatus>("Status"),
                LastSyncedDateTime = row.Value<DateTime>("LastSyncedDateTime"),
                NumberOfLastSyncedRecords = row.Value<int?>("NumberOfLastSyncedRecords"),
                NumberOfFailedAttempts = row.Value<int>("NumberOfFailedAttempts"),
                IsDeleted = row.Value<bool?>("IsDeleted"),
                RefreshLicenseTokenStatus = row.Value<RefreshTokenStatus>("RefreshLicenseTokenStatus"),
                JournalSyncBatch = row.Value<int?>("JournalSyncBatch"),
                JournalSyncInterval = row.Value<int?>("JournalSyncInterval"),
                InstallationName = row.Value<string>("InstallationName"),
                InstallationDescription = row.Value<string>("InstallationDescription"),
                IsPushToCloudEnabled = row.Value<bool>("IsPushToCloudEnabled"),
                NumberOfRecordsInQueue = row.Value<int>("NumberOfRecordsInQueue")
            };
        }

        /// <summary>
        /// Makes another scanning server the one that syncs with the cloud (and serves the
        /// relay).
        /// </summary>
        public void SetScanningServer(string serverName)
        {
            CloudConfiguration configuration = GetConfiguration();
            if (configuration != null && !string.IsNullOrEmpty(serverName))
            {
                _repository.SetScanningServer(configuration.CloudConfigurationId, serverName);
            }
        }

        /// <summary>
        /// Asks the scanning service for a new licence token (ManualRefreshLicenseTokenJob takes
        /// the request).
        /// </summary>
        public void RequestLicenseTokenRefresh()
        {
            CloudConfiguration configuration = GetConfiguration();
            if (configuration != null)
            {
                _repository.SetRefreshLicenseTokenStatus(configuration.CloudConfigurationId, (int)RefreshTokenStatus.RefreshRequested);
            }
        }

        /// <summary>
        /// Asks the scanning service to unlink the installation from the cloud platform, keeping its data there or not.
        /// </summary>
        public void Unlink(bool keepData)
        {
            CloudConfiguration configuration = GetConfiguration();
            if (configuration != null)
            {
                _repository.Unlink(configuration.CloudConfigurationId, keepData);
            }
        }

        /// <summary>
        /// The licence token refresh's result has been shown: the page no longer shows it (status Ok).
        /// </summary>
        public void HideRefreshTokenPopup()
        {
            CloudConfiguration configuration = GetConfiguration();
            if (configuration != null)
            {
                _repository.SetRefreshLicenseTokenStatus(configuration.CloudConfigurationId, (int)RefreshTokenStatus.Ok);
            }
        }

        public SiteMode GetInstallationMode()
        {
            object mode = _repository.GetSiteMode();
            return mode == null || mode == DBNull.Value ? SiteMode.None : (SiteMode)Convert.ToInt32(mode, CultureInfo.InvariantCulture);
        }
    }
}
