using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Web;
using ActiveQueryBuilder.Web.Server;
using LS.Enums;
using LS.WS.Exclude;
using AqbQueryBuilder = ActiveQueryBuilder.Web.Server.QueryBuilder;

namespace LS.WS
{
    /// <summary>
    /// The report editor (Report/editreport.aspx?det=...): the report's title, when and by whom
    /// it was last saved (System_Report), the link back to the report and its SQL (the view the
    /// report reads, tsysreports.Reportquery) in the session's query builder. A new report starts
    /// from a plain asset list. The editor's actions (Report/EditReportActions.aspx) check the
    /// title and the SQL and save the report.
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

        /// <summary>
        /// The editor's action ("action"), answered in JSON: isacceptedtitle (a title to save
        /// under), testquery (whether the query runs), savereport (the query becomes the
        /// report's view, "det", or a new report's view when det is empty; ReturnValues give its
        /// det, title and when and by whom it was saved).
        /// </summary>
        public static string Action()
        {
            User.Current().CheckRoleRedirect(Permission.EditReport);
            HttpRequest request = HttpContext.Current.Request;
            var reply = new JsReturnObject();
            try
            {
                switch (request["action"])
                {
                    case "isacceptedtitle":
                        if (string.IsNullOrWhiteSpace(request.Form["title"]))
                        {
                            reply.Error = true;
                            reply.Emsg = "Please enter a title before running/saving the report.";
                        }
                        break;
                    case "testquery":
                        DB.ExecuteScalarNoErrorHandling("SET FMTONLY ON; " + request.Form["query"] + "; SET FMTONLY OFF");
                        break;
                    case "savereport":
                        Save(HttpUtility.UrlDecode(request.Form["title"] ?? "").Trim(), request.Form["query"], HttpUtility.UrlDecode(request.Form["det"] ?? ""), reply);
                        break;
                }
            }
            catch (SqlException ex)
            {
                reply.Error = true;
                reply.Emsg = HttpUtility.HtmlEncode(ex.Message);
            }
            return reply.GetJson();
        }

        private static void Save(string title, string query, string report, JsReturnObject reply)
        {
            string user = User.Current().UserName;
            bool isNew = report == "" || DB.ExecuteScalar("SELECT Reportquery FROM tsysreports WHERE Reportquery = @report", DB.NewDBParameter("@report", report)) == null;
            if (isNew)
            {
                // A new report's view: the first free name CustomReport1, CustomReport2, ...
                int number = Convert.ToInt32(DB.ExecuteScalarNoErrorHandling("SELECT COUNT(*) FROM tsysreports"));
                do
                {
                    report = "CustomReport" + ++number;
                }
                while (DB.ExecuteScalarNoErrorHandling("SELECT OBJECT_ID(@report)", DB.NewDBParameter("@report", report)) != DBNull.Value);
            }
            DB.ExecuteScalarNoErrorHandling((isNew ? "CREATE" : "ALTER") + " VIEW [" + report.Replace("]", "]]") + "] AS " + query);
            var values = new[] { DB.NewDBParameter("@report", report), DB.NewDBParameter("@title", title), DB.NewDBParameter("@user", user) };
            if (isNew)
            {
                DB.ExecuteScalarNoErrorHandling(@"INSERT INTO tsysreports (Reporttitle, Reportquery) VALUES (@title, @report);
INSERT INTO System_Report (ReportQuery, ReportTitle, ChangedBy, LastChanged, Created, CreatedBy) VALUES (@report, @title, @user, GETDATE(), GETDATE(), @user)", values);
            }
            else
            {
                DB.ExecuteScalarNoErrorHandling(@"UPDATE tsysreports SET Reporttitle = @title WHERE Reportquery = @report;
UPDATE System_Report SET ReportTitle = @title, ChangedBy = @user, LastChanged = GETDATE() WHERE ReportQuery = @report", values);
            }
            reply.Emsg = "Report saved.";
            reply.ReturnValues = new Dictionary<string, object>
            {
                { "Det", HttpUtility.UrlEncode(report) },
                { "Title", HttpUtility.UrlEncode(title) },
                { "LastSaved", DateTime.Now.ToString(User.Current().DateTimeFormat, CultureInfo.InvariantCulture) },
                { "LastSavedBy", HttpUtility.HtmlEncode(user) }
            };
        }
    }
}
