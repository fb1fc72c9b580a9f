using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using LS;
using LS.WS.Exclude;

/// <summary>
/// Code-behind of ~/configuration/Reports/Dashboardactions.aspx, the actions of the Report Options page: the report
/// dashboards' pages (ralvorix_dash.pages: the addpage dialog and its post, the dashboardtable edits, deltsyspages;
/// pages up to 7 are the built-in ones), the reports placed on a page (ralvorix_dash.pages_reports: the addreport
/// dialog and its post, saveprior, removereport, showcolor) and the advanced settings (configurations: reportrefresh,
/// assetdashboard, alertreportrefresh), which the dashboard widget (LS.Widgets.DashBoard) and the page read.
/// </summary>
public class Configuration_Reports_Dashboardactions : NoViewStatePage
{
    public string Action;

    /// <summary>The reports the addreport dialog offers (tsysreports: Reportquery, Reporttitle).</summary>
    public DataTable Reports;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        Action = Request["action"] ?? "";
        if (Request.HttpMethod != "POST")
        {
            Reports = DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports ORDER BY Reporttitle");
            return;
        }
        object reply = Run();
        Response.Clear();
        Response.Write(reply as string ?? JSONHelper.ToJSON(reply));
        Response.End();
    }

    private object Run()
    {
        var result = new JsReturnObject();
        string value = (Request.Form["value"] ?? "").Trim();
        int id;
        switch (Action)
        {
            case "addpage":
                string name = (Request.Form["Pagename"] ?? "").Trim(), image = (Request.Form["image"] ?? "").Trim();
                if (name == "")
                {
                    result.Error = true;
                    result.Emsg = "Please enter a page name.";
                    break;
                }
                object page = DB.ExecuteScalar(@"DECLARE @id int; SELECT @id = ISNULL(MAX(pageid), 7) + 1 FROM ralvorix_dash.pages WHERE pageid > 7;
INSERT INTO ralvorix_dash.pages (pageid, Pagename, image) VALUES (@id, @name, @image); SELECT @id", DB.NewDBParameter("@name", name), DB.NewDBParameter("@image", image));
                string pageId = Convert.ToString(page, CultureInfo.InvariantCulture);
                result.AddedRows.Add(new[] { "<img src=\"" + General.PathPrefix() + "images/" + HttpUtility.HtmlAttributeEncode(image) + "\"/>", pageId,
                    HttpUtility.HtmlEncode(name), HttpUtility.HtmlEncode(image), ReportLists(pageId) });
                break;
            case "dashboardtable":
                // The edited cell is the one not posted by name.
                string column = Request.Form["Pagename"] == null ? "Pagename" : "image";
                DB.ExecuteNonQuery("UPDATE ralvorix_dash.pages SET [" + column + "] = @value WHERE pageid = @id AND pageid > 7",
                    DB.NewDBParameter("@value", value), DB.NewDBParameter("@id", Cell("PageID")));
                result.AddedRows.Add(new[] { HttpUtility.HtmlEncode(value) });
                break;
            case "deltsyspages":
                DB.ExecuteNonQuery("DELETE FROM ralvorix_dash.pages_reports WHERE pageid = @id AND pageid > 7; DELETE FROM ralvorix_dash.pages WHERE pageid = @id AND pageid > 7",
                    DB.NewDBParameter("@id", Cell("PageID")));
                break;
            case "addreport":
                return AddReports();
            case "saveprior":
                // The list (sort<priority>_<page>) in its new order, posted as "<HomepageID>[]=<HomepageID>".
                Match list = Regex.Match(Request["id"] ?? "", @"^sort(\d)_(\d+)$");
                if (!list.Success)
                {
                    break;
                }
                int order = 0;
                foreach (string key in Request.Form.AllKeys.Where(k => k != null && k.EndsWith("[]")))
                {
                    if (int.TryParse(key.Substring(0, key.Length - 2), out id))
                    {
                        DB.ExecuteNonQuery("UPDATE ralvorix_dash.pages_reports SET sortorder = @order, Priority = @priority, pageid = @page WHERE HomepageID = @id",
                            DB.NewDBParameter("@order", order++), DB.NewDBParameter("@priority", int.Parse(list.Groups[1].Value)),
                            DB.NewDBParameter("@page", int.Parse(list.Groups[2].Value)), DB.NewDBParameter("@id", id));
                    }
                }
                break;
            case "removereport":
                if (int.TryParse((Request["id"] ?? "").Split('_')[0], out id))
                {
                    DB.ExecuteNonQuery("DELETE FROM ralvorix_dash.pages_reports WHERE HomepageID = @id", DB.NewDBParameter("@id", id));
                }
                break;
            case "showcolor":
                DB.ExecuteNonQuery("UPDATE ralvorix_dash.pages_reports SET Showcolor = @value WHERE HomepageID = @id",
                    DB.NewDBParameter("@value", Request["value"] == "true"), DB.NewDBParameter("@id", Request["id"]));
                break;
            case "advancedreportoptions":
                Setting("reportrefresh", Request["refreshreports"]);
                break;
            case "advancedreportoptions2":
                Setting("assetdashboard", Request["assetdash"] == "1" ? "True" : "False");
                break;
            case "advancedreportoptions3":
                Setting("alertreportrefresh", Request["alertreportrefresh"]);
                break;
        }
        return result;
    }

    /// <summary>
    /// Places the dialog's reports (reports, each a Reportquery) on the page and priority of the list it was opened
    /// for (to: sort&lt;priority&gt;_&lt;page&gt;); the reply lists them as [HomepageID, title] for the script to add.
    /// </summary>
    private object AddReports()
    {
        var added = new List<string[]>();
        Match list = Regex.Match(Request["to"] ?? "", @"^sort(\d)_(\d+)$");
        if (!list.Success)
        {
            return added;
        }
        foreach (string query in (Request.Form.GetValues("reports") ?? new string[0]).Where(q => q != ""))
        {
            object id = DB.ExecuteScalar(@"INSERT INTO ralvorix_dash.pages_reports (sortorder, pageid, HomepageQuery, Reporttitle, Priority, Showcolor)
SELECT (SELECT ISNULL(MAX(sortorder), 0) + 1 FROM ralvorix_dash.pages_reports WHERE pageid = @page AND Priority = @priority), @page, Reportquery, Reporttitle, @priority, 1
FROM tsysreports WHERE Reportquery = @query; SELECT CAST(SCOPE_IDENTITY() AS int)",
                DB.NewDBParameter("@page", int.Parse(list.Groups[2].Value)), DB.NewDBParameter("@priority", int.Parse(list.Groups[1].Value)), DB.NewDBParameter("@query", query));
            object title = DB.ExecuteScalar("SELECT Reporttitle FROM ralvorix_dash.pages_reports WHERE HomepageID = @id", DB.NewDBParameter("@id", id));
            if (id != null && id != DBNull.Value)
            {
                added.Add(new[] { Convert.ToString(id, CultureInfo.InvariantCulture), HttpUtility.HtmlEncode(Convert.ToString(title, CultureInfo.InvariantCulture)) });
            }
        }
        return added;
    }

    /// <summary>
    /// A new page's reports cell as the page writes it: its three priority lists, empty.
    /// </summary>
    private static string ReportLists(string pageId)
    {
        string prefix = General.PathPrefix();
        var cell = new StringBuilder("<a href=\"#\" class=\"showdetails\"><img src=\"" + prefix + "images/expand.gif\" width=\"9\" height=\"9\" style=\"padding-top:1px\"/>&nbsp;Show details</a><div class=\"pagedetails\">");
        string[] priorities = { "High priority", "Important", "Informational" };
        for (int i = 0; i < priorities.Length; i++)
        {
            cell.Append("<div class=\"lijntje\"><span class=\"grr\"> " + priorities[i] + " </span><span>Color</span><a href=\"#\" class=\"addrep btn\"><img src=\"" + prefix
                + "images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add report</a></div><ul id=\"sort" + (i + 1) + "_" + pageId + "\" class=\"connectedSortable\">");
            if (i == 0)
            {
                cell.Append("<li id=\"dummyli\" class=\"dummy ui-state-disabled\"><span class=\"sorttext\"></span><div><input id=\"\" class=\"showcolor\" checked=\"checked\" type=\"checkbox\"/></div>"
                    + "<a href=\"#\" class=\"down\"><img src=\"" + prefix + "img/ContextMenu/arrow_down.png\" /></a><a href=\"#\" class=\"up\"><img src=\"" + prefix
                    + "img/ContextMenu/arrow_up.png\" /></a><a href=\"#\" class=\"removerep\"><img src=\"" + prefix + "images/delete16.png\" /></a></li>");
            }
            cell.Append("</ul>");
        }
        return cell.Append("</div>").ToString();
    }

    private static void Setting(string name, string value)
    {
        int number;
        if (name != "assetdashboard" && !int.TryParse(value, out number))
        {
            return;
        }
        DB.ExecuteNonQuery(@"IF EXISTS (SELECT 1 FROM configurations WHERE configurationname = @name) UPDATE configurations SET configurationvalue = @value WHERE configurationname = @name
ELSE INSERT INTO configurations (configurationname, configurationvalue) VALUES (@name, @value)", DB.NewDBParameter("@name", name), DB.NewDBParameter("@value", value));
    }

    /// <summary>
    /// A posted cell of a config table row: the script posts the cells' HTML.
    /// </summary>
    private string Cell(string name)
    {
        return HttpUtility.HtmlDecode(Request.Form[name] ?? "").Trim();
    }
}
