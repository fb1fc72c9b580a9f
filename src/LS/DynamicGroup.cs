using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace LS
{
    /// <summary>
    /// The assets of an asset group: a static group's links (tblAssetGroupLink), a dynamic group's filters
    /// (tsysAssetGroupFilter, as the asset groups page stores them: Compare the service's compare number, Operator
    /// 1 equal, 2 not equal, 3 like, 4 not like, 5 at least, 6 at most). Filters on the same field widen the group
    /// (or), those that exclude (not equal, not like) narrow it, as do filters on other fields (and).
    /// </summary>
    public static class DynamicGroup
    {
        /// <summary>The asset columns of the dynamic group report (det=dynamicGroup), as the static group's report has them.</summary>
        private const string ReportColumns = @"tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress,
tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen";

        private static readonly Dictionary<int, string> Columns = new Dictionary<int, string>
        {
            { 1, "tblAssets.AssetName" }, { 2, "tblAssets.Domain" },
            { 5, "(SELECT TOP 1 IPLocation FROM tsysIPLocations WHERE tsysIPLocations.LocationID = tblAssets.LocationID)" },
            { 6, "(SELECT TOP 1 Ou FROM tblADComputers WHERE tblADComputers.AssetId = tblAssets.AssetID)" },
            { 7, "CAST(tblAssets.Assettype AS nvarchar(20))" }, { 8, "(SELECT TOP 1 OSname FROM tsysOS WHERE tsysOS.OScode = tblAssets.OScode)" },
            { 9, "tblAssets.SP" }, { 10, "tblAssets.Scanserver" },
            { 11, "(SELECT TOP 1 SystemType FROM tblComputersystem WHERE tblComputersystem.assetid = tblAssets.AssetID)" },
            { 12, "tblAssetCustom.State" }, { 13, "tblAssets.memory" },
            { 14, "(SELECT TOP 1 Domainrole FROM tblComputersystem WHERE tblComputersystem.assetid = tblAssets.AssetID)" },
            { 15, "tblAssetCustom.Location" }, { 16, "tblAssetCustom.Model" }, { 17, "tblAssetCustom.Manufacturer" },
            { 18, "(SELECT TOP 1 ChassisTypes FROM tblSystemEnclosure WHERE tblSystemEnclosure.AssetID = tblAssets.AssetID)" }
        };

        /// <summary>The group's assets (AssetID).</summary>
        public static DataTable Querybuilder(string assetGroupId)
        {
            return Query(assetGroupId, "DISTINCT tblAssets.AssetID");
        }

        /// <summary>The group's assets as the asset group reports list them.</summary>
        public static DataTable Assets(string assetGroupId)
        {
            return Query(assetGroupId, ReportColumns);
        }

        private static DataTable Query(string assetGroupId, string columns)
        {
            int id;
            if (!int.TryParse(assetGroupId, out id))
            {
                return new DataTable();
            }
            const string from = @" FROM tblAssets LEFT OUTER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype";
            object dynamic = DB.ExecuteScalar("SELECT Dynamic FROM tblAssetGroups WHERE AssetGroupID = @id", DB.NewDBParameter("@id", id));
            if (dynamic == null || dynamic == DBNull.Value || !Convert.ToBoolean(dynamic, CultureInfo.InvariantCulture))
            {
                return DB.ExecuteDataset("SELECT " + columns + from + " INNER JOIN tblAssetGroupLink ON tblAssetGroupLink.AssetID = tblAssets.AssetID WHERE tblAssetGroupLink.AssetGroupID = @id ORDER BY tblAssets.AssetID",
                    DB.NewDBParameter("@id", id));
            }
            DataTable filters = DB.ExecuteDataset("SELECT Compare, Operator, Comparevalue, VersionComparevalue FROM tsysAssetGroupFilter WHERE AssetGroupID = @id ORDER BY Compare, FilterID",
                DB.NewDBParameter("@id", id));
            var parameters = new List<IDbDataParameter>();
            var groups = new List<string>();
            foreach (IGrouping<int, DataRow> field in filters.Rows.Cast<DataRow>().GroupBy(r => Convert.ToInt32(r["Compare"], CultureInfo.InvariantCulture)))
            {
                var widen = new List<string>();
                var narrow = new List<string>();
                foreach (DataRow filter in field)
                {
                    int op = Convert.ToInt32(filter["Operator"], CultureInfo.InvariantCulture);
                    string condition = Condition(field.Key, op, Convert.ToString(filter["Comparevalue"], CultureInfo.InvariantCulture),
                        Convert.ToString(filter["VersionComparevalue"], CultureInfo.InvariantCulture), parameters);
                    (op == 2 || op == 4 ? narrow : widen).Add(condition);
                }
                if (widen.Count > 0)
                {
                    narrow.Insert(0, "(" + string.Join(" OR ", widen) + ")");
                }
                groups.Add(string.Join(" AND ", narrow));
            }
            if (groups.Count == 0)
            {
                // A group without filters holds no assets.
                groups.Add("1 = 0");
            }
            return DB.ExecuteDataset("SELECT " + columns + from + " WHERE " + string.Join(" AND ", groups) + " ORDER BY tblAssets.AssetID", parameters.ToArray());
        }

        /// <summary>One filter's condition; its values become parameters.</summary>
        private static string Condition(int compare, int op, string value, string version, List<IDbDataParameter> parameters)
        {
            string name = "@p" + parameters.Count;
            bool like = op == 3 || op == 4;
            double number;
            parameters.Add(DB.NewDBParameter(name, like ? "%" + value + "%"
                : (op == 5 || op == 6) && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : value));
            string[] operators = { "=", "=", "<>", "LIKE", "NOT LIKE", ">=", "<=" };
            string sign = op > 0 && op < operators.Length ? operators[op] : "=";
            if (compare == 3)
            {
                string versionName = "@p" + parameters.Count;
                parameters.Add(DB.NewDBParameter(versionName, "%" + version + "%"));
                string software = "EXISTS (SELECT 1 FROM jlo.Software INNER JOIN Asset.SoftwareUni ON Asset.SoftwareUni.SoftID = jlo.Software.SoftID WHERE jlo.Software.AssetID = tblAssets.AssetID AND Asset.SoftwareUni.SoftwareName "
                    + (like ? "LIKE " : "= ") + name + " AND ISNULL(jlo.Software.SoftwareVersion, '') LIKE " + versionName + ")";
                return op == 2 || op == 4 ? "NOT " + software : software;
            }
            string column;
            if (!Columns.TryGetValue(compare, out column))
            {
                column = "tblAssetCustom.Custom" + Math.Max(1, compare - CF.AssetgroupsActions.FirstCustomField + 1);
            }
            return op == 2 || op == 4 ? "(" + column + " IS NULL OR " + column + " " + sign + " " + name + ")" : column + " " + sign + " " + name;
        }
    }
}
