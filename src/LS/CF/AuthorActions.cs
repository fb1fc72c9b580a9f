using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>
    /// The software list of Software Authorization (Asset.SoftwareUni: OS type, name, publisher
    /// and rating, Approved 1 approved, 2 denied, 0 neutral, which the asset's software report
    /// web50softwarescreen reads; the total is the assets that have it, jlo.Software): one page
    /// of it for the table (getsoftware, the table's server-side paging, searching, sorting and
    /// the rating filter of column 4; with save "approve", "deny" or "unrate" it first rates every
    /// software that passes the filters), and the rating of one row (setapproved: the row's
    /// SoftID rowid and the rating val), answered with the row's new rating cell.
    /// </summary>
    public static class AuthorActions
    {
        private static readonly Dictionary<string, int> Ratings = new Dictionary<string, int>
        {
            { "approve", 1 }, { "approved", 1 }, { "deny", 2 }, { "denied", 2 }, { "unrate", 0 }, { "neutral", 0 }
        };

        private static readonly string[] Sorted = { "OSType", "SoftwareName", "SoftwarePublisher", "total", "Approved" };

        private const string Select = @"SELECT u.SoftID, u.OSType, u.SoftwareName, u.SoftwarePublisher, u.Approved,
    (SELECT COUNT(DISTINCT s.AssetID) FROM jlo.Software s WHERE s.SoftID = u.SoftID) AS total FROM Asset.SoftwareUni u";

        private const string Where = " WHERE (@search = '' OR u.SoftwareName LIKE @like OR u.SoftwarePublisher LIKE @like) AND u.SoftwareName LIKE @name" +
            " AND COALESCE(u.SoftwarePublisher, '') LIKE @publisher AND (@rating IS NULL OR u.Approved = @rating)";

        public static void Load(object sender, EventArgs e)
        {
            var page = (Page)sender;
            HttpRequest request = page.Request;
            string action = request["action"];
            if (action == "getsoftware")
            {
                WriteJson(page, GetSoftware(request));
            }
            else if (action == "setapproved" && request.HttpMethod == "POST")
            {
                General.ValidateCsrf();
                int rating;
                int.TryParse(request.Form["val"], out rating);
                DB.ExecuteNonQuery("UPDATE Asset.SoftwareUni SET Approved = @approved WHERE SoftID = @softid",
                    DB.NewDBParameter("@approved", rating), DB.NewDBParameter("@softid", request.Form["rowid"]));
                WriteJson(page, JsonConvert.SerializeObject(RatingCell(rating)));
            }
        }

        /// <summary>
        /// The rating cell: a link for each rating (ok, nok, neutral), the current one at full colour.
        /// </summary>
        private static string RatingCell(int approved)
        {
            string prefix = General.PathPrefix();
            return string.Concat(new[] { 1, 2, 0 }.Select(rating => "<a class=\"approvedaction\" rel=\"" + rating + "\" href=\"" + prefix +
                "Software/Authorization/AuthorActions.aspx?action=setapproved\"><img src=\"" + prefix + "images/" + (rating == 1 ? "ok" : rating == 2 ? "nok" : "neutral") +
                ".png\" width=\"10\" height=\"10\"" + (rating == approved ? "" : " style=\"opacity: 0.3\"") + " /></a>&nbsp;"));
        }

        private static string GetSoftware(HttpRequest request)
        {
            int start, length, sort;
            int.TryParse(request["iDisplayStart"], out start);
            if (!int.TryParse(request["iDisplayLength"], out length) || length <= 0)
            {
                length = int.MaxValue;
            }
            if (!int.TryParse(request["iSortCol_0"], out sort) || sort < 0 || sort >= Sorted.Length)
            {
                sort = 3;
            }
            int filter;
            int? rating = Ratings.TryGetValue((request["sSearch_4"] ?? "").ToLowerInvariant(), out filter) ? filter : (int?)null;
            string search = request["sSearch"] ?? "";
            Func<IDbDataParameter[]> parameters = () => new IDbDataParameter[]
            {
                DB.NewDBParameter("@search", search), DB.NewDBParameter("@like", "%" + search + "%"), DB.NewDBParameter("@rating", rating),
                DB.NewDBParameter("@name", "%" + (request["sSearch_1"] ?? "") + "%"), DB.NewDBParameter("@publisher", "%" + (request["sSearch_2"] ?? "") + "%")
            };
            int save;
            if (Ratings.TryGetValue(request["save"] ?? "", out save))
            {
                DB.ExecuteNonQuery("UPDATE Asset.SoftwareUni SET Approved = @approved WHERE SoftID IN (SELECT u.SoftID FROM Asset.SoftwareUni u" + Where + ")",
                    parameters().Concat(new[] { DB.NewDBParameter("@approved", save) }).ToArray());
            }
            object total = DB.ExecuteScalar("SELECT COUNT(1) FROM Asset.SoftwareUni");
            object filtered = DB.ExecuteScalar("SELECT COUNT(1) FROM Asset.SoftwareUni u" + Where, parameters());
            DataTable rows = DB.ExecuteDataset("SELECT * FROM (" + Select + Where + ") r ORDER BY r." + Sorted[sort] + (request["sSortDir_0"] == "asc" ? "" : " DESC") +
                ", r.SoftwareName OFFSET @start ROWS FETCH NEXT @length ROWS ONLY",
                parameters().Concat(new[] { DB.NewDBParameter("@start", start), DB.NewDBParameter("@length", length) }).ToArray());
            var data = rows.Rows.Cast<DataRow>().Select(r => new Dictionary<string, string>
            {
                { "0", Convert.ToString(r["OSType"], CultureInfo.InvariantCulture) },
                { "1", HttpUtility.HtmlEncode(Convert.ToString(r["SoftwareName"], CultureInfo.InvariantCulture)) },
                { "2", HttpUtility.HtmlEncode(Convert.ToString(r["SoftwarePublisher"], CultureInfo.InvariantCulture)) },
                { "3", Convert.ToString(r["total"], CultureInfo.InvariantCulture) },
                { "4", RatingCell(Convert.ToInt32(r["Approved"], CultureInfo.InvariantCulture)) },
                { "DT_RowId", Convert.ToString(r["SoftID"], CultureInfo.InvariantCulture) }
            }).ToList();
            return JsonConvert.SerializeObject(new
            {
                sEcho = request["sEcho"] ?? "",
                iTotalRecords = Convert.ToInt32(total, CultureInfo.InvariantCulture),
                iTotalDisplayRecords = Convert.ToInt32(filtered, CultureInfo.InvariantCulture),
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
