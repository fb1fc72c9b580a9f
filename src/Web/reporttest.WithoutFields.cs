/*
 * Builds a report page from the request. It redirects users who may not view a group or package
 * report, reads the report title from the database, and joins the remaining request values into an
 * ampersand-separated string. Some values change the title, such as "-3" or a "%" filter on
 * web15report. It then picks a licence object, either built from the stored licence text or taken
 * from the cache, and sets the master page title. Results pass through the page fields reportname,
 * parameters, dbparams, title, licensedAssets and License.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;


public partial class reporttest : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        reportname = Request["det"];
        // A group report needs an asset group id that the current user may filter-view. Without
        // one, the user is redirected to the site root.
        if (LS.General.IsGroup(reportname) && (Request["@assetgroupid"] == null || !LS.User.Current().Can(LS.Enums.Permission.GroupsFilterView, new LS.Structs.GroupFilterInfo(Request["@assetgroupid"]))))
        {
            Response.Redirect(LS.General.PathPrefix());
        }
        if (reportname == null)
        {
            Response.Redirect(LS.General.PathPrefix() + "Report/reports.aspx");
        }
        else
        {
            if (Request["det"] != null && Request["det"] != "all" && LS.CF.PackageActions.IsPackage(Request["det"]) && !LS.CF.PackageActions.IsAllowedToView(Request["det"], LS.User.Current()))
            {
                Response.Redirect(LS.General.PathPrefix());
            }
            // For "all", a progress value above -1 is reset to -1 once it reaches 100, or when the
            // session holds no adminProgress entry.
            if (Request["det"] == "all" && Application["refreshingReportTotals"] != null && (int)Application["refreshingReportTotals"] > -1)
            {
                var progress = (int)Application["refreshingReportTotals"];
                Application["refreshingReportTotals"] = progress;
                if ((int)Application["refreshingReportTotals"] == 100 || Session["adminProgress"] == null)
                {
                    Application["refreshingReportTotals"] = -1;
                }
            }
        }

        // Request.Params collects query, form, cookie and server-variable keys. The four keys
        // removed below are handled separately and do not become part of dbparams.
        parameters = new List<string>(Request.Params.AllKeys);
        dbparams = "";
        LS.Db db = new LS.Db();
        db.Parameters.Add("@reportname", reportname);
        bool isGroup = LS.General.IsGroup(reportname);
        if (isGroup)
        {
            string groupId = Request["@assetgroupid"];
            db.Parameters.Add("@assetgroupid", groupId);
            title = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(Request["@assetgroupname"])) ?? db.GetValue("SELECT Name FROM AssetGroups WHERE AssetGroupID = @assetgroupid ", 0, new string[0]);
        }
        else
        {
            // web15report is matched with LIKE, while every other report name needs an exact
            // match.
            string customQuery = (reportname == "web15report") ? "SELECT Reportname FROM reports WHERE Reportname LIKE @reportname" : "SELECT Reportname FROM reports WHERE Reportname = @reportname";
            title = db.GetValue(customQuery, 0, new string[0]);
        }
        bool showTitle = true;
        // Any letter case of "true" hides the title, for example "True" or "TRUE".
        if ((Request["hideTitle"] ?? string.Empty).ToUpper() == "TRUE")
        {
            showTitle = false;
        }
        parameters.Remove("det");
        parameters.Remove("action");
        parameters.Remove("@assetgroupid");
        parameters.Remove("@assetgroupname");
        if (parameters.Count > 0)
        {
            for (int p = 0; p < parameters.Count; p++)
            {
                // Each value is HTML-decoded, URL-encoded, then HTML-encoded. Values are joined in
                // key order, so the values "a b" and "x" give "a+b&x".
                if (dbparams != "")
                {
                    dbparams = dbparams + "&";
                }
                dbparams = dbparams + HttpUtility.HtmlEncode(Server.UrlEncode(HttpUtility.HtmlDecode(Request[parameters[p]])));
                if (reportname == "hotfixstatuscomplAssets" && HttpUtility.HtmlDecode(Request[parameters[p]]) == "Not Installed")
                {
                    showTitle = false;
                }
                // Every value equal to "-3" appends another ": Other" to the title.
                if (HttpUtility.HtmlEncode(Server.UrlEncode(HttpUtility.HtmlDecode(Request[parameters[p]]))) == "-3")
                {
                    title = title + ": Other";
                }
                else
                {
                    if ((reportname == "web15report") && HttpUtility.HtmlDecode(Request[parameters[p]]) == "%")
                    {
                        LS.Db db2 = new LS.Db();
                        db2.Parameters.Add("@reportname", reportname);
                        string query = "SELECT ViewExport FROM Reports WHERE ReportName = @reportname";
                        string elem = db2.GetValue(query, 0, new string[0]);
                        // The filter text is cut from the report's stored export query. The query
                        // is split on WHERE/where, and the last piece is then split on '='.
                        // Characters after the first '=' are copied while they are letters,
                        // digits, spaces or '%'. Setting ptr to the length ends the loop at the
                        // first other character. For example, "... WHERE Vendor=Dell%) ORDER"
                        // appends ": Dell%".
                        string[] whereSplit = elem.Split(new[] { "WHERE", "where" }, StringSplitOptions.RemoveEmptyEntries);
                        if (whereSplit.Any())
                        {
                            string wherePart = whereSplit[whereSplit.Length - 1];
                            string[] equalsSplit = wherePart.Split('=');
                            title = title + ": ";

                            for (int ptr = 0; ptr < equalsSplit[1].Length; ptr++)
                            {
                                if ((equalsSplit[1][ptr] == '%') || Char.IsLetterOrDigit(equalsSplit[1][ptr]) || (equalsSplit[1][ptr] == ' '))
                                {
                                    title += equalsSplit[1][ptr];
                                }
                                else
                                {
                                    ptr = equalsSplit[1].Length;
                                }
                            }
                        }
                    }
                }
            }
        }
        if (!showTitle)
        {
            title = title + "<span visbility=hidden> - no results</span>";
        }
        // CurrentTotalAssets is used only when the cached AllAssets count is 0 and the current
        // server name equals the cached Session item; otherwise AllAssets is used.
        licensedAssets = LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.AllAssets) == 0 && LS.Application.CurrentServer().Name == LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.Session) ? LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.CurrentTotalAssets) : LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.AllAssets);
        string licence = db.GetValue("SELECT License FROM MyInfo WHERE ID = 1", 0, new string[0]);
        LS.Structs.Licence current = Current;
        bool hasOwnLid = (current.Lid != "1999999999");
        bool isHotfixReport = (title == "Hotfix status TOTAL") || (reportname.ToLower().Contains("80041004"));
        // The licence is rebuilt from MyInfo row 1 only when Lid differs from the fixed value and
        // the report is not a hotfix report. Otherwise the cached licence is used.
        bool reloadLicense = !(!hasOwnLid || isHotfixReport);
        if (reloadLicense)
        {
            License = new LS.License(licence);
        }
        else
        {
            License = LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
        }
        try
        {
            // A package whose id equals the report name replaces the title. Group reports show the
            // encoded group name from the request instead. Any exception in this block leaves
            // Master.Titles unchanged by this method.
            string packageTitle = db.GetValue("SELECT PackageName FROM web4_commands WHERE PackageID = @reportname", 0, new string[0]);
            if (packageTitle != null)
            {
                title = packageTitle;
            }
            Master.Titles = "Total: " + (isGroup ? HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(Request["@assetgroupname"])) : title);
        }
        catch (Exception)
        {
        }
    }
}
