using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads the scanning servers (tsysASServers), sorted by name.
    /// </summary>
    public class ScanServerRepository
    {
        private const string Select = @"SELECT Servername, Servicelastpolled, Version, ConcurrentThreads, IsAssetRadarEnabled, IsAutoUpdateFetcher, IsFetcherCheckingForUpdates,
    IsCheckForUpdatesTriggeredByUser, IsAutoUpdateTriggeredByUser, IsAutoUpdateInstalling, LastTimeCheckedForUpdates, AutoUpdateFeedbackMessage, AutoUpdateType,
    AvailableUpdateInstallationTimeFrameStart, AvailableUpdateInstallationTimeFrameEnd FROM tsysASServers";

        public DataTable GetScanServers()
        {
            return DB.ExecuteDataset(Select + " ORDER BY Servername");
        }

        /// <summary>
        /// One page of servers: rows page * top + 1 to (page + 1) * top, leaving out the server
        /// named in exceptServer when one is given.
        /// </summary>
        public DataTable GetScanServers(int top, int page, string exceptServer)
        {
            return DB.ExecuteDataset(@"SELECT Servername, Servicelastpolled, Version, ConcurrentThreads, IsAssetRadarEnabled, IsAutoUpdateFetcher, IsFetcherCheckingForUpdates,
    IsCheckForUpdatesTriggeredByUser, IsAutoUpdateTriggeredByUser, IsAutoUpdateInstalling, LastTimeCheckedForUpdates, AutoUpdateFeedbackMessage, AutoUpdateType,
    AvailableUpdateInstallationTimeFrameStart, AvailableUpdateInstallationTimeFrameEnd FROM (
    SELECT ROW_NUMBER() OVER (ORDER BY Servername) AS RowNr, Servername, Servicelastpolled, Version, ConcurrentThreads, IsAssetRadarEnabled, IsAutoUpdateFetcher, IsFetcherCheckingForUpdates,
    IsCheckForUpdatesTriggeredByUser, IsAutoUpdateTriggeredByUser, IsAutoUpdateInstalling, LastTimeCheckedForUpdates, AutoUpdateFeedbackMessage, AutoUpdateType,
    AvailableUpdateInstallationTimeFrameStart, AvailableUpdateInstallationTimeFrameEnd
    FROM tsysASServers WHERE @exceptServer IS NULL OR Servername <> @exceptServer) AS servers
WHERE RowNr > @skip AND RowNr <= @skip + @top ORDER BY RowNr",
                DB.NewDBParameter("@exceptServer", exceptServer), DB.NewDBParameter("@skip", page * top), DB.NewDBParameter("@top", top));
        }

        public DataTable GetScanServer(string serverName)
        {
            return DB.ExecuteDataset(Select + " WHERE Servername = @servername", DB.NewDBParameter("@servername", serverName));
        }

        public int GetScanServerCount()
        {
            object count = DB.ExecuteScalar("SELECT COUNT(1) FROM tsysASServers");
            return count == null ? 0 : (int)count;
        }
    }
}
