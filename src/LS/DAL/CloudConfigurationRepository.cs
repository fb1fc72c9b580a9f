using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads and changes the installation's cloud link, table extranet.tsysCloudConfiguration (the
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
FROM extranet.tsysCloudConfiguration ORDER BY CloudConfigurationId DESC");
        }

        public int SetRefreshLicenseTokenStatus(int cloudConfigurationId, int status)
        {
            return DB.ExecuteNonQuery("UPDATE extranet.tsysCloudConfiguration SET RefreshLicenseTokenStatus = @status WHERE CloudConfigurationId = @id",
                DB.NewDBParameter("@status", status), DB.NewDBParameter("@id", cloudConfigurationId));
        }

        public int SetScanningServer(int cloudConfigurationId, string serverName)
        {
            return DB.ExecuteNonQuery("UPDATE extranet.tsysCloudConfiguration SET ScanningServerName = @server WHERE CloudConfigurationId = @id",
                DB.NewDBParameter("@server", serverName), DB.NewDBParameter("@id", cloudConfigurationId));
        }

        /// <summary>
        /// The link the platform made: the row the scanning service's cloud agent picks up,
        /// asked to push to the cloud.
        /// </summary>
        public int AddConfiguration(string installKey, string clientKey, string clientName, string clientId, string clientSecret, string scanningServerName,
            string userName, string userDomain, string installationName, string installationDescription, int status, string feedbackMessage)
        {
            return DB.ExecuteNonQuery(@"INSERT INTO extranet.tsysCloudConfiguration (EnablePushToCloud, IsPushToCloudEnabled, ClientKey, ClientId, ClientSecret, InstallKey,
    ClientName, UserName, ScanningServerName, UserDomain, FeedbackMessage, Status, NumberOfFailedAttempts, IsDeleted, CloudConfiguration, InitialPushRetries,
    RefreshLicenseTokenStatus, InstallationName, InstallationDescription, IsInitialPushSuccessful)
VALUES (1, 0, @clientKey, @clientId, @clientSecret, @installKey, @clientName, @userName, @server, @userDomain, @feedback, @status, 0, 0, 0, 0, 0, @name, @description, 0)",
                DB.NewDBParameter("@clientKey", clientKey), DB.NewDBParameter("@clientId", clientId), DB.NewDBParameter("@clientSecret", clientSecret),
                DB.NewDBParameter("@installKey", installKey), DB.NewDBParameter("@clientName", clientName), DB.NewDBParameter("@userName", userName),
                DB.NewDBParameter("@server", scanningServerName), DB.NewDBParameter("@userDomain", userDomain), DB.NewDBParameter("@feedback", feedbackMessage),
                DB.NewDBParameter("@status", status), DB.NewDBParameter("@name", installationName), DB.NewDBParameter("@description", installationDescription));
        }

        /// <summary>
        /// Asks the scanning service to unlink the installation (its EnablePushToCloudJob unlinks a deleted
        /// configuration); the cloud keeps the installation's data (delete action 0, Retain) or is asked to delete it
        /// (3, ForwardUninstallationToCloudPlatform).
        /// </summary>
        public int Unlink(int cloudConfigurationId, bool keepData)
        {
            return DB.ExecuteNonQuery("UPDATE extranet.tsysCloudConfiguration SET IsDeleted = 1, CloudConfiguration = @action, Status = 10 WHERE CloudConfigurationId = @id",
                DB.NewDBParameter("@action", keepData ? 0 : 3), DB.NewDBParameter("@id", cloudConfigurationId));
        }

        /// <summary>
        /// Asks the scanning service to check the server again (CloudPrerequisitesJob runs while
        /// a result is -1).
        /// </summary>
        public void ResetPrerequisitesCheck(string serverName)
        {
            DB.ExecuteNonQuery(@"IF EXISTS (SELECT 1 FROM tLecCloudPrerequisitesCheck WHERE ServerName = @server)
    UPDATE tLecCloudPrerequisitesCheck SET HasServiceTls1Dot2 = -1, HasServiceInternetAccess = -1 WHERE ServerName = @server
ELSE
    INSERT INTO tLecCloudPrerequisitesCheck (ServerName, HasServiceTls1Dot2, HasServiceInternetAccess) VALUES (@server, -1, -1)",
                DB.NewDBParameter("@server", serverName));
        }

        public DataTable GetPrerequisitesCheck(string serverName)
        {
            return DB.ExecuteDataset("SELECT HasServiceTls1Dot2, HasServiceInternetAccess FROM tLecCloudPrerequisitesCheck WHERE ServerName = @server",
                DB.NewDBParameter("@server", serverName));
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
