using System;
using System.Data;
using System.Web;

namespace LS.CF
{
    /// <summary>
    /// The scanning exclusions of a scanning server (request "server"), Type the exclusion dialogs'
    /// ExclusionType: Windows computers (1, TsysDonotscan), domains (2, tsysDomainExclude), asset
    /// types (3, tsysAssetTypeExclude, named), IP addresses and ranges (4, tsysIPExclude) and
    /// Windows events of all servers (5, tsyseventignore: "source (event ID)", IgnoreID its id),
    /// 100 a page, filtered by the request's type, exclude, comments and reason.
    /// </summary>
    public static class ScanningExclusions
    {
        private const int PageSize = 100;

        public static void Load(object sender, EventArgs e, ref string scanserver, ref DataTable exclusions, ref int type, ref string exclude,
            ref string comments, ref int page, ref int amount, ref string reason, ref int selected, ref bool anyUserMadeExclusionExists)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.Administrator);
            HttpRequest request = HttpContext.Current.Request;
            scanserver = request["server"] ?? "";
            int.TryParse(request["type"], out type);
            exclude = request["exclude"] ?? "";
            comments = request["comments"] ?? "";
            reason = request["reason"] ?? "";
            int.TryParse(request["page"], out page);
            int.TryParse(request["selected"], out selected);
            const string all = @"SELECT IgnoreID, 4 AS Type, IPAddress AS Exclude, Comment, AssetExclusionReasonId, ServerName AS Scanservers FROM tsysIPExclude
UNION ALL SELECT IgnoreID, 2, DomainName, Comment, AssetExclusionReasonId, ServerName FROM tsysDomainExclude
UNION ALL SELECT e.IgnoreID, 3, ISNULL(t.AssetTypename, CAST(e.AssetType AS nvarchar(50))), e.Comment, e.AssetExclusionReasonId, e.ServerName
    FROM tsysAssetTypeExclude e LEFT OUTER JOIN tsysAssetTypes t ON t.AssetType = e.AssetType
UNION ALL SELECT -1, 1, AssetName, Comment, AssetExclusionReasonId, ServerName FROM TsysDonotscan
UNION ALL SELECT id, 5, sourceName + ' (' + CAST(eventCode AS nvarchar(20)) + ')', NULL, NULL, NULL FROM tsyseventignore";
            const string filtered = @"SELECT x.IgnoreID, x.Type, x.Exclude, x.Comment, ISNULL(r.Reason, '') AS Reason, x.Scanservers,
    CASE x.Type WHEN 4 THEN 'ip16.png' WHEN 2 THEN 'domain16.png' WHEN 1 THEN 'cok.png' WHEN 5 THEN 'event.png' ELSE 'assettype16.png' END AS Icon
FROM (" + all + @") AS x LEFT OUTER JOIN tsysAssetExclusionReasons r ON r.AssetExclusionReasonId = x.AssetExclusionReasonId
WHERE (x.Scanservers IS NULL OR x.Scanservers = @server) AND (@type <= 0 OR x.Type = @type) AND x.Exclude LIKE '%' + @exclude + '%'
    AND ISNULL(x.Comment, '') LIKE '%' + @comments + '%' AND ISNULL(r.Reason, '') LIKE '%' + @reason + '%'";
            IDbDataParameter[] parameters =
            {
                DB.NewDBParameter("@server", scanserver), DB.NewDBParameter("@type", type), DB.NewDBParameter("@exclude", exclude),
                DB.NewDBParameter("@comments", comments), DB.NewDBParameter("@reason", reason), DB.NewDBParameter("@skip", page * PageSize),
                DB.NewDBParameter("@top", PageSize)
            };
            exclusions = DB.ExecuteDataset("SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY Type, Exclude) AS RowNr, f.* FROM (" + filtered
                + ") AS f) AS paged WHERE RowNr > @skip AND RowNr <= @skip + @top ORDER BY RowNr", parameters);
            object count = DB.ExecuteScalar("SELECT COUNT(1) FROM (" + filtered + ") AS f", parameters);
            amount = count == null ? 0 : Convert.ToInt32(count);
            object userMade = DB.ExecuteScalar("SELECT COUNT(1) FROM (" + all + ") AS x WHERE x.Scanservers IS NULL OR x.Scanservers = @server", DB.NewDBParameter("@server", scanserver));
            anyUserMadeExclusionExists = userMade != null && Convert.ToInt32(userMade) > 0;
        }
    }
}
