using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads the updates the fetcher server downloaded (dbo.AutoUpdate) and the update
    /// installations on the scanning servers (dbo.AutoUpdateHistory).
    /// </summary>
    public class AutoUpdateRepository
    {
        public DataTable GetAvailableUpdates()
        {
            return DB.ExecuteDataset(@"SELECT AUH_ID AS Id, AUH_Version AS Version, AU_Description AS Description, AU_Severity AS Severity,
    AU_IsManualInstallationRequired AS IsManualInstallationRequired
FROM dbo.AutoUpdate WHERE AU_IsValid = 1 ORDER BY AUH_Version DESC");
        }

        public DataTable GetHistory()
        {
            return DB.ExecuteDataset(@"SELECT AUH_ID AS Id, AUH_Version AS Version, AUH_PreviousVersion AS PreviousVersion, AUH_Description AS Description,
    AUH_ScanServerName AS ScanServer, AUH_Status AS Status, AUH_InstallationDate AS Date, AUH_InstallationFeedbackMessage AS FeedbackMessage
FROM dbo.AutoUpdateHistory ORDER BY AUH_InstallationDate DESC");
        }
    }
}
