using System.Data;
using System.Text;
using LS.Models.Oid;

namespace LS.DAL
{
    /// <summary>
    /// Reads and writes custom OID targets (dbo.OidTarget) and their OIDs (dbo.OidKey). A
    /// target's name comes from what it points at: the asset, asset type, asset group, IP range
    /// or report.
    /// </summary>
    public class OidTargetRepository
    {
        private const string Select = @"SELECT t.TargetId AS TargetID, t.TargetType AS TargetTypeID, t.Manufacturer, t.Model, t.Enabled, t.Description, t.DeleteOnRescan,
    t.AssetId, t.AssetType, t.AssetGroupId, t.IprangeId, t.Reportquery,
    COALESCE(a.AssetName, at.AssetTypename, g.AssetGroup, r.IPStart + ' - ' + r.IPEnd, rep.Reporttitle, '') AS Target
FROM dbo.OidTarget t
LEFT OUTER JOIN tblAssets a ON a.AssetID = t.AssetId
LEFT OUTER JOIN tsysAssetTypes at ON at.AssetType = t.AssetType
LEFT OUTER JOIN tblAssetGroups g ON g.AssetGroupID = t.AssetGroupId
LEFT OUTER JOIN tsysIPScanRanges r ON r.IprangeID = t.IprangeId
LEFT OUTER JOIN tsysreports rep ON rep.Reportquery = t.Reportquery";

        private static readonly string[] SortColumns = { "TargetTypeID", "Target", "Manufacturer", "Model", "Enabled", "Description", "DeleteOnRescan" };

        public DataTable GetTargets(OidTargetsViewFilter filter)
        {
            string sort = SortColumns[System.Math.Max(0, System.Math.Min(SortColumns.Length - 1, filter.Sort - 1))];
            string order = filter.Order == "DESC" ? "DESC" : "ASC";
            return DB.ExecuteDataset("SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY " + sort + " " + order + ") AS RowNr, targets.* FROM (" + Select + ") AS targets"
                + Where(filter) + ") AS paged WHERE RowNr > @skip AND RowNr <= @skip + @top ORDER BY RowNr", Parameters(filter, true));
        }

        public int CountTargets(OidTargetsViewFilter filter)
        {
            object count = DB.ExecuteScalar("SELECT COUNT(1) FROM (" + Select + ") AS targets" + Where(filter), Parameters(filter, false));
            return count == null ? 0 : (int)count;
        }

        public DataTable GetTarget(int targetId)
        {
            return DB.ExecuteDataset(Select + " WHERE t.TargetId = @id", DB.NewDBParameter("@id", targetId));
        }

        public DataTable GetKeys(int targetId)
        {
            return DB.ExecuteDataset("SELECT OidKeyId, TargetId, Label, [Key] FROM dbo.OidKey WHERE TargetId = @id ORDER BY Label", DB.NewDBParameter("@id", targetId));
        }

        public DataTable GetDistinctKeys()
        {
            return DB.ExecuteDataset("SELECT DISTINCT [Key], Label FROM dbo.OidKey ORDER BY [Key], Label");
        }

        private static string Where(OidTargetsViewFilter filter)
        {
            var where = new StringBuilder(" WHERE 1 = 1");
            if (filter.TargetType > 0)
            {
                where.Append(" AND TargetTypeID = @targetType");
            }
            where.Append(" AND Target LIKE '%' + @target + '%' AND ISNULL(Manufacturer, '') LIKE '%' + @manufacturer + '%'");
            where.Append(" AND ISNULL(Model, '') LIKE '%' + @model + '%' AND ISNULL(Description, '') LIKE '%' + @description + '%'");
            if (filter.Enabled >= 0)
            {
                where.Append(" AND Enabled = @enabled");
            }
            if (filter.DeleteOnRescan >= 0)
            {
                where.Append(" AND DeleteOnRescan = @deleteOnRescan");
            }
            if (!string.IsNullOrEmpty(filter.OidFilter))
            {
                where.Append(" AND EXISTS (SELECT 1 FROM dbo.OidKey k WHERE k.TargetId = targets.TargetID AND (k.[Key] LIKE '%' + @oid + '%' OR k.Label LIKE '%' + @oid + '%'))");
            }
            return where.ToString();
        }

        private static IDbDataParameter[] Parameters(OidTargetsViewFilter filter, bool paged)
        {
            return new IDbDataParameter[]
            {
                DB.NewDBParameter("@targetType", filter.TargetType),
                DB.NewDBParameter("@target", filter.Target ?? ""),
                DB.NewDBParameter("@manufacturer", filter.Manufacturer ?? ""),
                DB.NewDBParameter("@model", filter.Model ?? ""),
                DB.NewDBParameter("@description", filter.Description ?? ""),
                DB.NewDBParameter("@enabled", filter.Enabled == 1),
                DB.NewDBParameter("@deleteOnRescan", filter.DeleteOnRescan == 1),
                DB.NewDBParameter("@oid", filter.OidFilter ?? ""),
                paged ? DB.NewDBParameter("@skip", filter.Page * filter.Top) : null,
                paged ? DB.NewDBParameter("@top", filter.Top) : null
            };
        }

        public int InsertTarget(OIDTarget target)
        {
            object id = DB.ExecuteScalar(@"INSERT INTO dbo.OidTarget (TargetType, Manufacturer, Model, Enabled, Description, DeleteOnRescan, AssetId, AssetType, AssetGroupId, IprangeId, Reportquery)
VALUES (@type, @manufacturer, @model, @enabled, @description, @deleteOnRescan, @assetId, @assetType, @assetGroupId, @iprangeId, @reportquery); SELECT CAST(SCOPE_IDENTITY() AS int)",
                DB.NewDBParameter("@type", target.TargetTypeID), DB.NewDBParameter("@manufacturer", target.Manufacturer), DB.NewDBParameter("@model", target.Model),
                DB.NewDBParameter("@enabled", target.Enabled), DB.NewDBParameter("@description", target.Description), DB.NewDBParameter("@deleteOnRescan", target.DeleteOnRescan),
                DB.NewDBParameter("@assetId", target.AssetId), DB.NewDBParameter("@assetType", target.AssetType), DB.NewDBParameter("@assetGroupId", target.AssetGroupId),
                DB.NewDBParameter("@iprangeId", target.IprangeId), DB.NewDBParameter("@reportquery", target.Reportquery));
            return id == null ? 0 : (int)id;
        }
    }
}
