using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads the SQL Server instances the scanning service finds on assets through its EF maps
    /// of SQL_Server: instances (sql_server), their services, databases and clusters.
    /// </summary>
    public class SqlServerRepository
    {
        public DataTable GetSqlServersByAssetId(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT SqlServerId, AssetId, InstanceId, InstanceName, ServiceName, SkuName, Version, DisplayVersion, FileVersion, SpLevel,
    IsWow64, [Language], InstallPath, DataPath, SqlAuthenticationMode, IsClustered, ClusterId
FROM dbo.sql_server WHERE AssetId = @assetId ORDER BY InstanceName", DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetServicesByAssetId(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT s.SqlServerId, s.Name, s.State, s.StartupType
FROM dbo.sql_server_service s INNER JOIN dbo.sql_server i ON i.SqlServerId = s.SqlServerId
WHERE i.AssetId = @assetId ORDER BY s.Name", DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetDatabasesByAssetId(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT d.SqlServerId, d.Name, d.DataFilesSizeKb, d.LogFilesSizeKb, d.LogFilesUsedSizeKb
FROM dbo.SQL_ServerDatabases d INNER JOIN dbo.sql_server i ON i.SqlServerId = d.SqlServerId
WHERE i.AssetId = @assetId ORDER BY d.Name", DB.NewDBParameter("@assetId", assetId));
        }

        /// <summary>
        /// The clusters of the asset's clustered instances with their nodes and the asset of
        /// each node's name.
        /// </summary>
        public DataTable GetClusterNodesByAssetId(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT c.id AS ClusterId, c.name AS ClusterName, n.Name,
    (SELECT MIN(tblAssets.AssetID) FROM tblAssets WHERE tblAssets.AssetName = n.Name) AS LinkedAssetId
FROM dbo.tblSQLClusters c LEFT OUTER JOIN dbo.SQL_SERVER_CLUSTER_NODES n ON n.ClusterId = c.id
WHERE c.id IN (SELECT ClusterId FROM dbo.sql_server WHERE AssetId = @assetId)
ORDER BY n.Name", DB.NewDBParameter("@assetId", assetId));
        }
    }
}
