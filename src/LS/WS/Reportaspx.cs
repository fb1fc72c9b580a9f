using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>
    /// The report pages: a report is named by "det". A built-in report is a stored query
    /// (tsysdbobjects), a custom report a view listed in tsysreports; "all" lists the reports.
    /// Values of the query string that start with "@" are the report's parameters. The page
    /// itself (Report_Load) shows the frame; its script fetches the rows from ReportJson.aspx
    /// (JSON_Load), page by page, filtered and sorted. "changes" is Changes By Type: the kinds of change
    /// of the configuration history, and the rows of the one in page.
    /// </summary>
    public static class Reportaspx
    {
        private const string AllReports = "all";
        private static readonly string[] PageKeys = { "det", "action", "hidetitle", "cache", "top", "page", "order", "orderby", "_" };
        private const string Changes = "changes";
        private const string Action = "CASE h.Action WHEN 1 THEN 'Added' ELSE 'Removed' END AS Action";

        /// <summary>
        /// The kinds of change of "Changes By Type" (det=changes, the kind in page, the report's parameter @item): the
        /// history tables Report/history.aspx reads, each with what its rows show there (name, columns, FROM h).
        /// </summary>
        private static readonly string[][] ChangeKinds =
        {
            new[] { "software", "u.softwarename AS Software, h.softwareVersion AS Version, u.SoftwarePublisher AS Publisher, h.Installdate AS [Install date], " + Action,
                "tblSoftwareHist h INNER JOIN tblSoftwareuni u ON h.softid = u.SoftID" },
            new[] { "usersingroup", "", "tblusersingrouphist h" },
            new[] { "quickfixengineering", "u.HotFixID, u.Description, " + Action, "tblQuickFixEngineeringhist h INNER JOIN tblQuickFixEngineeringuni u ON h.QFEID = u.QFEID" },
            new[] { "autorun", "u.Caption, u.Command, " + Action, "tblAutorunhist h INNER JOIN tblAutorunUni u ON h.AutorunUNI = u.AutorunUNI" },
            new[] { "groups", "u.Name AS [Group], " + Action, "tblGroupsHist h INNER JOIN tblGroupUni u ON h.GroupID = u.GroupID" },
            new[] { "shares", "u.Name, u.Path, " + Action, "tblSharesHist h INNER JOIN tblSharesUni u ON h.ShareUniqueID = u.ShareUniqueID" },
            new[] { "ieactivex", "", "tblieactivexhist h" },
            new[] { "iebars", "", "tblIEbarshist h" },
            new[] { "iebho", "", "tblIEbhohist h" },
            new[] { "ieextensions", "", "tblIEExtensionshist h" },
            new[] { "idecontroller", "", "tblidecontrollerhist h" },
            new[] { "monitor", "", "tblmonitorhist h" },
            new[] { "physicalmemory", "", "tblphysicalmemoryhist h" },
            new[] { "physicalmemoryarray", "", "tblphysicalmemoryarrayhist h" },
            new[] { "processor", "", "tblPROCESSORhist h" },
            new[] { "firstseen", "", "(SELECT AssetID, Firstseen AS lastchanged FROM tblAssets) h" }
        };

        public static void Report_Load(object sender, EventArgs e, ref string url, ref string title, ref string reportname, ref string dbparams, ref bool isreadonly, ref DataTable dschanges, ref int licensedAssets, ref bool showExport)
        {
            HttpRequest request = HttpContext.Current.Request;
            reportname = request["det"] ?? "";
            title = GetReportTitle(reportname, request["@assetgroupname"]);
            dbparams = BuildParameterString(request.QueryString);
            url = "det=" + HttpUtility.UrlEncode(reportname) + dbparams;
            isreadonly = !User.Current().IsInRole(Permission.EditReports);
            dschanges = new DataTable();
            if (reportname == Changes)
            {
                string kind = request["page"] ?? ChangeKinds[0][0];
                dschanges.Columns.Add("display");
                foreach (string[] change in ChangeKinds)
                {
                    dschanges.Rows.Add(change[0]);
                }
                if (request.QueryString["@item"] == null)
                {
                    dbparams += "&" + HttpUtility.UrlEncode("@item") + "=" + HttpUtility.UrlEncode(kind);
                    url += "&" + HttpUtility.UrlEncode("@item") + "=" + HttpUtility.UrlEncode(kind);
                }
                title = Tr.Do("Changes By Type") + ": " + kind;
            }
            licensedAssets = GetActiveAssetCount();
            showExport = User.Current().IsInRole(Permission.ReportExport);
        }

        /// <summary>
        /// Writes one page of the report's rows as JSON: Columns, AddedRows (the cells as text)
        /// and in Emsg the number of rows that pass the filters; Error and Emsg on failure. The
        /// posted form holds the filters (column name to text the cell must contain).
        /// </summary>
        public static void JSON_Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            HttpRequest request = context.Request;
            string reportname = request["det"] ?? "";
            var result = new JsReturnObject { Columns = new List<string>() };
            try
            {
                DataTable data = GetCachedReportData(reportname, request);
                IEnumerable<DataRow> rows = data.Rows.Cast<DataRow>();
                foreach (string column in request.Form.AllKeys.Where(k => k != null && data.Columns.Contains(k)))
                {
                    string filter = request.Form[column];
                    rows = rows.Where(r => FormatCell(r[column]).IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0);
                }
                string orderBy = request["orderby"];
                if (!string.IsNullOrEmpty(orderBy) && data.Columns.Contains(orderBy))
                {
                    rows = request["order"] == "desc" ? rows.OrderByDescending(r => r[orderBy], CellComparer.Instance) : rows.OrderBy(r => r[orderBy], CellComparer.Instance);
                }
                List<DataRow> filtered = rows.ToList();
                int top;
                int page;
                if (!int.TryParse(request["top"], out top) || top <= 0)
                {
                    top = 100;
                }
                if (!int.TryParse(request["page"], out page) || page <= 0)
                {
                    page = 1;
                }
                result.Columns = data.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
                foreach (DataRow row in filtered.Skip((page - 1) * top).Take(top))
                {
                    result.AddedRows.Add(row.ItemArray.Select(FormatCell).ToArray());
                }
                result.Emsg = filtered.Count.ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Report " + reportname);
                result.Error = true;
                result.Emsg = HttpUtility.HtmlEncode(ex.Message);
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(result.GetJson());
        }

        /// <summary>
        /// All rows of a report with the parameters of the request ("@name" values).
        /// </summary>
        public static DataTable GetReportData(string reportname, HttpRequest request)
        {
            List<IDbDataParameter> parameters = request.QueryString.AllKeys.Where(k => k != null && k.StartsWith("@"))
                .Select(k => (IDbDataParameter)DB.NewDBParameter(k, request.QueryString[k])).ToList();
            if (reportname == AllReports)
            {
                return DB.ExecuteDataset("SELECT 'report.png' AS icon, Reportquery AS reportquery, CAST(ISNULL(total, 0) AS nvarchar(20)) AS total, Reporttitle AS Report FROM tsysreports ORDER BY Reporttitle", true);
            }
            string[] kind = reportname == Changes ? ChangeKinds.FirstOrDefault(c => c[0] == request.QueryString["@item"]) : null;
            if (kind != null)
            {
                return DB.ExecuteDataset("SELECT tblAssets.AssetID, tblAssets.AssetName" + (kind[1] == "" ? "" : ", " + kind[1]) + ", h.lastchanged AS Changed FROM " + kind[2] +
                    " INNER JOIN tblAssets ON tblAssets.AssetID = h.AssetID ORDER BY h.lastchanged DESC", true);
            }
            if (string.Equals(reportname, "dynamicGroup", StringComparison.OrdinalIgnoreCase))
            {
                // A dynamic asset group's assets follow from its filters.
                return DynamicGroup.Assets(request.QueryString["@assetgroupid"]);
            }
            object stored = DB.ExecuteScalar("SELECT COUNT(*) FROM tsysdbobjects WHERE DBobjName = @name", DB.NewDBParameter("@name", reportname));
            if (stored != null && Convert.ToInt32(stored, CultureInfo.InvariantCulture) > 0)
            {
                return DB.ExecuteObject(reportname, true, parameters.ToArray());
            }
            object view = DB.ExecuteScalar("SELECT Reportquery FROM tsysreports WHERE Reportquery = @name", DB.NewDBParameter("@name", reportname));
            if (view == null || view == DBNull.Value)
            {
                throw new InvalidOperationException("Report not found: " + reportname);
            }
            return DB.ExecuteDataset("SELECT * FROM [" + view.ToString().Replace("]", "]]") + "]", true, parameters.ToArray());
        }

        /// <summary>
        /// The report's title: the custom report's title, the asset group's name for a group
        /// report, else the report's name.
        /// </summary>
        public static string GetReportTitle(string reportname, string assetGroupName)
        {
            if (General.IsGroup(reportname) && !string.IsNullOrEmpty(assetGroupName))
            {
                return HttpUtility.HtmlDecode(assetGroupName);
            }
            if (reportname == AllReports)
            {
                return Tr.Do("All reports");
            }
            object title = DB.ExecuteScalar("SELECT Reporttitle FROM tsysreports WHERE Reportquery = @name", DB.NewDBParameter("@name", reportname));
            return title == null || title == DBNull.Value ? reportname : title.ToString();
        }

        /// <summary>
        /// The assets in use (active state) that count for the licence.
        /// </summary>
        public static int GetActiveAssetCount()
        {
            object count = DB.ExecuteScalar("SELECT COUNT(tblAssets.AssetID) FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1");
            return count == null || count == DBNull.Value ? 0 : Convert.ToInt32(count, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The report's parameters as they follow "det=..." in a URL: "&amp;name=value" for each
        /// value of the query string that is not the page's own.
        /// </summary>
        public static string BuildParameterString(System.Collections.Specialized.NameValueCollection query)
        {
            var parameters = new StringBuilder();
            foreach (string key in query.AllKeys.Where(k => k != null && !PageKeys.Contains(k.ToLowerInvariant())))
            {
                parameters.Append("&").Append(HttpUtility.UrlEncode(key)).Append("=").Append(HttpUtility.UrlEncode(query[key]));
            }
            return parameters.ToString();
        }

        /// <summary>
        /// A cell as the report shows it: dates in the user's format, empty for null.
        /// </summary>
        public static string FormatCell(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return "";
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToString(User.Current().DateTimeFormat, CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The report's rows, kept in the session while the user pages, filters and sorts them
        /// (cache=1); cache=0 runs the report again.
        /// </summary>
        private static DataTable GetCachedReportData(string reportname, HttpRequest request)
        {
            var session = HttpContext.Current.Session;
            string key = "Report:" + reportname + BuildParameterString(request.QueryString);
            DataTable data = request["cache"] == "1" && session != null ? session[key] as DataTable : null;
            if (data == null)
            {
                data = GetReportData(reportname, request);
                if (session != null && !session.IsReadOnly)
                {
                    session[key] = data;
                }
            }
            return data;
        }

        private sealed class CellComparer : IComparer<object>
        {
            public static readonly CellComparer Instance = new CellComparer();

            public int Compare(object x, object y)
            {
                bool xNull = x == null || x == DBNull.Value;
                bool yNull = y == null || y == DBNull.Value;
                if (xNull || yNull)
                {
                    return xNull.CompareTo(yNull) * -1;
                }
                if (x.GetType() == y.GetType() && x is IComparable)
                {
                    return ((IComparable)x).CompareTo(y);
                }
                return string.Compare(Convert.ToString(x, CultureInfo.InvariantCulture), Convert.ToString(y, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
