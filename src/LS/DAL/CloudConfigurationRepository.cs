using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads and changes the installation's cloud link, table dbo.TsysCloudConfiguration (the
    /// scanning service's cloud agent works on the same row).
    /// </summary>
    public class CloudConfigurationRepository
    {
        public DataTable GetConfiguration()
        {
            return DB.ExecuteDataset(@"SELECT TOP 1 CloudConfigurationId, ClientName, UserName, UserDomain, ScanningServerName, FeedbackMessage, Status,
    LastSyncedDateTime, NumberOfLastSyncedRecords, NumberOfFailedAttempts, IsDeleted, RefreshLicenseTokenStatus, JournalSyncBatch,
    JournalSyncInterval, InstallationName, InstallationDescription, IsPushToCloudEnabled,
    (SELECT COUNT(*) FROM tblAssetJournal) AS NumberOfRecordsInQueue
FROM dbo.TsysCloudConfiguration ORDER BY CloudConfigurationId DESC");
        }

        public int SetRefreshLicenseTokenStatus(int cloudConfigurationId, int status)
        {
            return DB.ExecuteNonQuery("UPDATE dbo.TsysCloudConfiguration SET RefreshLicenseTokenStatus = @status WHERE CloudConfigurationId = @id",
                DB.NewDBParameter("@status", status), DB.NewDBParameter("@id", cloudConfigurationId));
        }

        public int SetScanningServer(int cloudConfigurationId, string serverName)
        {
            return DB.ExecuteNonQuery("UPDATE dbo.TsysCloudConfiguration SET ScanningServerName = @server WHERE CloudConfigurationId = @id",
                DB.NewDBParameter("@server", serverName), DB.NewDBParameter("@id", cloudConfigurationId));
        }

        /// <summary>
        /// The installation's mode as the service stores it (TscanConfig.installationMode).
        /// </summary>
        public object GetSiteMode()
        {
            return DB.ExecuteScalar("SELECT TOP 1 installationMode FROM dbo.TscanConfig");
        }
    }
}
