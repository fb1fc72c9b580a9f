using System.Collections.Generic;
using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads and writes performance targets (dbo.PerformanceCounterTarget), their chosen assets
    /// (dbo.PerformanceCounterTargetAsset) and their scans (dbo.PerformanceCounterTargetScan).
    /// </summary>
    public class PerformanceTargetRepository
    {
        private const string Select = @"SELECT t.Id, t.Name, t.IntervalInMinutes, t.TargetGroupType, t.ReportQuery, t.AssetGroupId, t.Enabled, t.Metrics,
    g.AssetGroup AS GroupName, r.Reporttitle
FROM dbo.PerformanceCounterTarget t
LEFT OUTER JOIN tblAssetGroups g ON g.AssetGroupID = t.AssetGroupId
LEFT OUTER JOIN tsysreports r ON r.Reportquery = t.ReportQuery";

        public DataTable GetTargets()
        {
            return DB.ExecuteDataset(Select + " ORDER BY t.Name");
        }

        public DataTable GetTarget(int id)
        {
            return DB.ExecuteDataset(Select + " WHERE t.Id = @id", DB.NewDBParameter("@id", id));
        }

        public DataTable GetTargetAssets(int id)
        {
            return DB.ExecuteDataset(@"SELECT a.AssetId, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16 FROM dbo.PerformanceCounterTargetAsset a
INNER JOIN tblAssets ON tblAssets.AssetID = a.AssetId LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
WHERE a.PerformanceCounterTargetId = @id ORDER BY tblAssets.AssetName", DB.NewDBParameter("@id", id));
        }

        public DataTable GetTargetScans(int id)
        {
            return DB.ExecuteDataset(@"SELECT Id, PerformanceCounterTargetId, ScanServer, Lastscanned, ErrorText FROM dbo.PerformanceCounterTargetScan
WHERE PerformanceCounterTargetId = @id ORDER BY ScanServer", DB.NewDBParameter("@id", id));
        }

        public int InsertTarget(string name, int interval, int targetGroupType, string reportQuery, int? assetGroupId, bool enabled, long metrics)
        {
            object id = DB.ExecuteScalar(@"INSERT INTO dbo.PerformanceCounterTarget (Name, IntervalInMinutes, TargetGroupType, ReportQuery, AssetGroupId, Enabled, Metrics)
VALUES (@name, @interval, @type, @report, @group, @enabled, @metrics); SELECT CAST(SCOPE_IDENTITY() AS int)",
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@interval", interval), DB.NewDBParameter("@type", targetGroupType),
                DB.NewDBParameter("@report", reportQuery), DB.NewDBParameter("@group", assetGroupId), DB.NewDBParameter("@enabled", enabled), DB.NewDBParameter("@metrics", metrics));
            return id == null ? 0 : (int)id;
        }

        public void UpdateTarget(int id, string name, int interval, int targetGroupType, string reportQuery, int? assetGroupId, long metrics)
        {
            DB.ExecuteNonQuery(@"UPDATE dbo.PerformanceCounterTarget SET Name = @name, IntervalInMinutes = @interval, TargetGroupType = @type,
    ReportQuery = @report, AssetGroupId = @group, Metrics = @metrics WHERE Id = @id",
                DB.NewDBParameter("@id", id), DB.NewDBParameter("@name", name), DB.NewDBParameter("@interval", interval), DB.NewDBParameter("@type", targetGroupType),
                DB.NewDBParameter("@report", reportQuery), DB.NewDBParameter("@group", assetGroupId), DB.NewDBParameter("@metrics", metrics));
        }

        public void SetTargetAssets(int id, IEnumerable<int> assetIds)
        {
            DB.ExecuteNonQuery("DELETE FROM dbo.PerformanceCounterTargetAsset WHERE PerformanceCounterTargetId = @id", DB.NewDBParameter("@id", id));
            foreach (int assetId in assetIds)
            {
                DB.ExecuteNonQuery("INSERT INTO dbo.PerformanceCounterTargetAsset (PerformanceCounterTargetId, AssetId) VALUES (@id, @assetId)",
                    DB.NewDBParameter("@id", id), DB.NewDBParameter("@assetId", assetId));
            }
        }

        public void DeleteTarget(int id)
        {
            DB.ExecuteNonQuery("DELETE FROM dbo.PerformanceCounterTargetAsset WHERE PerformanceCounterTargetId = @id", DB.NewDBParameter("@id", id));
            DB.ExecuteNonQuery("DELETE FROM dbo.PerformanceCounterTargetScan WHERE PerformanceCounterTargetId = @id", DB.NewDBParameter("@id", id));
            DB.ExecuteNonQuery("DELETE FROM dbo.PerformanceCounterTarget WHERE Id = @id", DB.NewDBParameter("@id", id));
        }

        public void SetEnabled(int id, bool enabled)
        {
            DB.ExecuteNonQuery("UPDATE dbo.PerformanceCounterTarget SET Enabled = @enabled WHERE Id = @id", DB.NewDBParameter("@enabled", enabled), DB.NewDBParameter("@id", id));
        }

        public void SetName(int id, string name)
        {
            DB.ExecuteNonQuery("UPDATE dbo.PerformanceCounterTarget SET Name = @name WHERE Id = @id", DB.NewDBParameter("@name", name), DB.NewDBParameter("@id", id));
        }
    }
}
