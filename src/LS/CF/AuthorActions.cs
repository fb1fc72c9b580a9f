using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.WS.Exclude;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>
    /// The software list of Software Authorization (tblSoftwareUni: OS type, name, publisher
    /// and rating, Approved 1 approved, 2 denied, 0 neutral): one page of it for the table
    /// (getsoftware, the table's server-side paging, searching and the rating filter of column
    /// 4), and the rating of the chosen software (approve, deny, unrate with their SoftIDs).
    /// </summary>
    public static class AuthorActions
    {
        private static readonly Dictionary<string, int> Ratings = new Dictionary<string, int>
        {
            { "approve", 1 }, { "approved", 1 }, { "deny", 2 }, { "denied", 2 }, { "unrate", 0 }, { "neutral", 0 }
        };

        public static void Load(object sender, EventArgs e)
        {
            var page = (Page)sender;
            HttpRequest request = page.Request;
            string action = request["action"];
            if (action == "getsoftware")
            {
                WriteJson(page, GetSoftware(request));
                return;
            }
            int rating;
            if (action != null && Ratings.TryGetValue(action, out rating) && page.IsPostBack)
            {
                General.ValidateCsrf();
                int changed = 0;
                foreach (string id in (request["ids"] ?? request["id"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    changed += Math.Max(0, DB.ExecuteNonQuery("UPDATE tblSoftwareUni SET Approved = @approved WHERE SoftID = @softid",
                        DB.NewDBParameter("@approved", rating), DB.NewDBParameter("@softid", id.Trim())));
                }
                WriteJson(page, new JsReturnObject { ReturnValue = changed }.GetJson());
            }
        }

        private static string GetSoftware(HttpRequest request)
        {
            int start, length;
            int.TryParse(request["iDisplayStart"], out start);
            if (!int.TryParse(request["iDisplayLength"], out length) || length <= 0)
            {
                length = 100;
            }
            string search = request["sSearch"] ?? "";
            int? rating = null;
            int filter;
            if (Ratings.TryGetValue((request["sSearch_4"] ?? "").ToLowerInvariant(), out filter))
            {
                rating = filter;
            }
            const string where = " WHERE (@search = '' OR softwareName LIKE @like OR SoftwarePublisher LIKE @like) AND (@rating IS NULL OR COALESCE(Approved, 0) = @rating)";
            IDbDataParameter[] parameters =
            {
                DB.NewDBParameter("@search", search), DB.NewDBParameter("@like", "%" + search + "%"), DB.NewDBParameter("@rating", rating)
            };
            object total = DB.ExecuteScalar("SELECT COUNT(1) FROM tblSoftwareUni");
            object filtered = DB.ExecuteScalar("SELECT COUNT(1) FROM tblSoftwareUni" + where, parameters);
            DataTable rows = DB.ExecuteDataset("SELECT SoftID, OSType, softwareName, SoftwarePublisher, COALESCE(Approved, 0) AS Approved FROM tblSoftwareUni" + where +
                " ORDER BY softwareName OFFSET @start ROWS FETCH NEXT @length ROWS ONLY",
                DB.NewDBParameter("@search", search), DB.NewDBParameter("@like", "%" + search + "%"), DB.NewDBParameter("@rating", rating),
                DB.NewDBParameter("@start", start), DB.NewDBParameter("@length", length));
            var data = rows.Rows.Cast<DataRow>().Select(r => new[]
            {
                Convert.ToString(r["OSType"], CultureInfo.InvariantCulture),
                HttpUtility.HtmlEncode(Convert.ToString(r["softwareName"], CultureInfo.InvariantCulture)),
                HttpUtility.HtmlEncode(Convert.ToString(r["SoftwarePublisher"], CultureInfo.InvariantCulture)),
                Convert.ToString(r["SoftID"], CultureInfo.InvariantCulture),
                Convert.ToString(r["Approved"], CultureInfo.InvariantCulture)
            }).ToList();
            return JsonConvert.SerializeObject(new
            {
                sEcho = request["sEcho"] ?? "",
                iTotalRecords = total == null || total == DBNull.Value ? 0 : Convert.ToInt32(total, CultureInfo.InvariantCulture),
                iTotalDisplayRecords = filtered == null || filtered == DBNull.Value ? 0 : Convert.ToInt32(filtered, CultureInfo.InvariantCulture),
                aaData = data
            });
        }

        private static void WriteJson(Page page, string json)
        {
            page.Response.Clear();
            page.Response.ContentType = "application/json";
            page.Response.Write(json);
            page.Response.End();
        }
    }
}
