using System;
using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// Reads and writes the LsAgent groups (dbo.EchoGroups), their scanning server order
    /// (dbo.EchoGroupUrl), the agents' assets (dbo.EchoAssets) and the cloud relay
    /// (dbo.EchoRelayConfig, columns prefixed with the table name as the scanning service maps them).
    /// </summary>
    public class LsAgentRepository
    {
        public DataTable GetGroups()
        {
            return DB.ExecuteDataset(@"SELECT g.GroupID, g.Name, g.[Default], g.ScheduleId, g.Status,
    (SELECT COUNT(1) FROM dbo.EchoAssets a WHERE a.GroupID = g.GroupID AND a.Deleted IS NULL) AS Assets
FROM dbo.EchoGroups g ORDER BY g.[Default] DESC, g.Name");
        }

        public DataTable GetGroupUrls(Guid groupId)
        {
            return DB.ExecuteDataset(@"SELECT u.URN_Server_ID AS Servername, u.EchoGroupUrlSortOrder AS SortOrder FROM dbo.EchoGroupUrl u
WHERE u.EchoGroupId = @groupId ORDER BY u.EchoGroupUrlSortOrder", DB.NewDBParameter("@groupId", groupId));
        }

        public void InsertGroup(Guid groupId, string name, int? scheduleId)
        {
            DB.ExecuteNonQuery("INSERT INTO dbo.EchoGroups (GroupID, Name, [Default], Created, LastChanged, ScheduleId, Status) VALUES (@id, @name, 0, GETDATE(), GETDATE(), @schedule, 1)",
                DB.NewDBParameter("@id", groupId), DB.NewDBParameter("@name", name), DB.NewDBParameter("@schedule", scheduleId));
        }

        public void UpdateGroup(Guid groupId, string column, object value)
        {
            // column is one of the fixed names the controller passes, never request text.
            DB.ExecuteNonQuery("UPDATE dbo.EchoGroups SET " + column + " = @value, LastChanged = GETDATE() WHERE GroupID = @id",
                DB.NewDBParameter("@value", value), DB.NewDBParameter("@id", groupId));
        }

        public void DeleteGroup(Guid groupId, Guid newGroupId)
        {
            DB.ExecuteNonQuery("UPDATE dbo.EchoAssets SET GroupID = @newId, LastChanged = GETDATE() WHERE GroupID = @id",
                DB.NewDBParameter("@newId", newGroupId), DB.NewDBParameter("@id", groupId));
            DB.ExecuteNonQuery("DELETE FROM dbo.EchoGroupUrl WHERE EchoGroupId = @id", DB.NewDBParameter("@id", groupId));
            DB.ExecuteNonQuery("DELETE FROM dbo.EchoGroups WHERE GroupID = @id AND [Default] = 0", DB.NewDBParameter("@id", groupId));
        }

        public void SetGroupUrls(Guid groupId, string[] serverNames)
        {
            DB.ExecuteNonQuery("DELETE FROM dbo.EchoGroupUrl WHERE EchoGroupId = @id", DB.NewDBParameter("@id", groupId));
            for (int i = 0; i < serverNames.Length; i++)
            {
                DB.ExecuteNonQuery("INSERT INTO dbo.EchoGroupUrl (EchoGroupUrlId, EchoGroupId, EchoGroupUrlSortOrder, URN_Server_ID) VALUES (NEWID(), @id, @order, @server)",
                    DB.NewDBParameter("@id", groupId), DB.NewDBParameter("@order", i), DB.NewDBParameter("@server", serverNames[i]));
            }
        }

        /// <summary>
        /// One page of the agents' assets, sorted by column number sort (1 name, 2 last seen,
        /// 3 group, 4 status).
        /// </summary>
        public DataTable GetAssets(int page, int pageSize, int sort, bool ascending, Guid? groupId)
        {
            string[] columns = { "tblAssets.AssetName", "a.LastChanged", "g.Name", "a.Status" };
            string orderBy = columns[Math.Max(0, Math.Min(columns.Length - 1, sort - 1))] + (ascending ? " ASC" : " DESC");
            return DB.ExecuteDataset(@"SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY " + orderBy + @") AS RowNr, a.ID, a.AssetID, tblAssets.AssetName,
    a.Status, a.Created, a.LastChanged, g.GroupID, g.Name AS GroupName,
    a.ID AS LsAgentAssetID, tblAssets.IPAddress, tblAssets.LastLsAgent, tblAssets.LsAgentVersion, tblAssets.Assettype AS AssetType
FROM dbo.EchoAssets a INNER JOIN tblAssets ON tblAssets.AssetID = a.AssetID INNER JOIN dbo.EchoGroups g ON g.GroupID = a.GroupID
WHERE a.Deleted IS NULL AND (@groupId IS NULL OR a.GroupID = @groupId)) AS assets WHERE RowNr > @skip AND RowNr <= @skip + @top ORDER BY RowNr",
                DB.NewDBParameter("@groupId", groupId), DB.NewDBParameter("@skip", page * pageSize), DB.NewDBParameter("@top", pageSize));
        }

        public int CountAssets(Guid? groupId)
        {
            object count = DB.ExecuteScalar("SELECT COUNT(1) FROM dbo.EchoAssets WHERE Deleted IS NULL AND (@groupId IS NULL OR GroupID = @groupId)", DB.NewDBParameter("@groupId", groupId));
            return count == null ? 0 : (int)count;
        }

        public DataTable GetGroupAssetIds(Guid groupId)
        {
            return DB.ExecuteDataset("SELECT AssetID FROM dbo.EchoAssets WHERE GroupID = @id AND Deleted IS NULL", DB.NewDBParameter("@id", groupId));
        }

        public void SetAssetsDeleted(string assetIds)
        {
            foreach (string id in (assetIds ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                DB.ExecuteNonQuery("UPDATE dbo.EchoAssets SET Deleted = GETDATE(), LastChanged = GETDATE() WHERE ID = @id", DB.NewDBParameter("@id", Guid.Parse(id)));
            }
        }

        public void SetAssetsStatus(string assetIds, int status)
        {
            foreach (string id in (assetIds ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                DB.ExecuteNonQuery("UPDATE dbo.EchoAssets SET Status = @status, LastChanged = GETDATE() WHERE ID = @id",
                    DB.NewDBParameter("@status", status), DB.NewDBParameter("@id", Guid.Parse(id)));
            }
        }

        public void MoveAssets(string assetIds, Guid groupId)
        {
            foreach (string id in (assetIds ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                DB.ExecuteNonQuery("UPDATE dbo.EchoAssets SET GroupID = @group, LastChanged = GETDATE() WHERE ID = @id",
                    DB.NewDBParameter("@group", groupId), DB.NewDBParameter("@id", Guid.Parse(id)));
            }
        }

        public DataTable GetRelayConfig()
        {
            return DB.ExecuteDataset(@"SELECT TOP 1 EchoRelayConfigEnabled AS Enabled, EchoRelayConfigRequestValidation AS RequestValidation,
    EchoRelayConfigRequestOverride AS RequestOverride, EchoRelayConfigOverrideAvailable AS OverrideAvailable, EchoRelayConfigRequestDisable AS RequestDisable,
    EchoRelayConfigRelayErrorMessage AS RelayErrorMessage
FROM dbo.EchoRelayConfig");
        }

        public void UpdateRelayConfig(string column, object value)
        {
            // column is one of the fixed names the controller passes, never request text.
            DB.ExecuteNonQuery("UPDATE dbo.EchoRelayConfig SET EchoRelayConfig" + column + " = @value, EchoRelayConfigLastChanged = GETDATE()", DB.NewDBParameter("@value", value));
        }
    }
}
