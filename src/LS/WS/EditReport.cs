using System;
using System.Data;
using System.Globalization;
using System.Web;
using ActiveQueryBuilder.Web.Server;
using AqbQueryBuilder = ActiveQueryBuilder.Web.Server.QueryBuilder;

namespace LS.WS
{
    /// <summary>
    /// The report editor (Report/editreport.aspx?det=...): the report's title, when and by whom
    /// it was last saved (System_Report), the link back to the report and its SQL (the view the
    /// report reads, tsysreports.Reportquery) in the session's query builder. A new report starts
    /// from a plain asset list.
    /// </summary>
    public static class EditReport
    {
        public const string DefaultQuery = "SELECT TOP 1000000 tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon10 AS icon FROM tblAssets INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype";

        public static void Load(object sender, EventArgs e, ref string Reporttitle, ref string Lastsaved, ref string Lastsavedby, ref string Prevlink, ref bool ShowTitle, ref AqbQueryBuilder QueryBuilder, ref string DefaultSql, ref string QbId)
        {
            HttpRequest request = HttpContext.Current.Request;
            string report = request["det"] ?? "";
            QbId = "aqb";
            DefaultSql = DefaultQuery;
            ShowTitle = !string.Equals(request["hideTitle"], "true", StringComparison.OrdinalIgnoreCase);
            Reporttitle = "";
            Lastsaved = "";
            Lastsavedby = "";
            Prevlink = "";
            string sql = DefaultQuery;
            if (report != "")
            {
                object title = DB.ExecuteScalar("SELECT Reporttitle FROM tsysreports WHERE Reportquery = @report", DB.NewDBParameter("@report", report));
                if (title != null && title != DBNull.Value)
                {
                    Reporttitle = title.ToString();
                    Prevlink = General.PathPrefix() + "Report/report.aspx?det=" + HttpUtility.UrlEncode(report);
                    DataTable saved = DB.ExecuteDataset("SELECT TOP 1 LastChanged, ChangedBy FROM System_Report WHERE ReportQuery = @report", DB.NewDBParameter("@report", report));
                    if (saved.Rows.Count > 0)
                    {
                        Lastsaved = saved.Rows[0]["LastChanged"] == DBNull.Value ? "" : ((DateTime)saved.Rows[0]["LastChanged"]).ToString(User.Current().DateTimeFormat, CultureInfo.InvariantCulture);
                        Lastsavedby = Convert.ToString(saved.Rows[0]["ChangedBy"], CultureInfo.InvariantCulture);
                    }
                    object definition = DB.ExecuteScalar("SELECT OBJECT_DEFINITION(OBJECT_ID(@report))", DB.NewDBParameter("@report", report));
                    if (definition != null && definition != DBNull.Value)
                    {
                        sql = SelectOfView(definition.ToString());
                    }
                }
            }
            QueryBuilder = QueryBuilderStore.Create(QbId);
            QueryBuilder.SQL = sql;
        }

        /// <summary>
        /// The SELECT statement of a view's definition ("CREATE VIEW name AS SELECT ...").
        /// </summary>
        public static string SelectOfView(string definition)
        {
            int select = definition.IndexOf("SELECT", StringComparison.OrdinalIgnoreCase);
            return select < 0 ? definition.Trim() : definition.Substring(select).Trim();
        }
    }
}
