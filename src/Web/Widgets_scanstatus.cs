/*
 * Renders the scan status widget: a table of scan servers with queue counts, a database size
 * section, license status for users holding ConfigAssets, and help notices. Page_Load checks
 * ViewInventory and passes the public fields by reference to LS.Widgets.ScanStatus.Load; Render
 * then reads them, so the load must come first. RenderServers returns whether any server was down,
 * which RenderNotices needs for its help link. RenderDatabaseSize also closes the server table, so
 * the call order in Render decides the markup nesting.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;
using LS.Enums;

public class Widgets_scanstatus : BaseControl
{
    /// <summary>
    /// When true, RenderNotices adds the suggestion to move the database.
    /// </summary>
    public bool AssetRecommedation;
    /// <summary>
    /// Width attribute of the filled bar image in RenderDatabaseSize.
    /// </summary>
    public long Barsize;
    /// <summary>
    /// Base name of the bar image, read as images/&lt;Barcolor&gt;.png, so the default draws
    /// images/diskblue.png.
    /// </summary>
    public string Barcolor = "diskblue";
    /// <summary>
    /// RenderServers reads one row per server from it, using servername, cpuInprocess, cpuinqueue,
    /// IPInprocess and IPInqueue.
    /// </summary>
    public DataTable DsScanqueue;
    public long Free;
    /// <summary>
    /// The loader sets it, then RenderServers overwrites it for each row, so after rendering it
    /// holds the last server's state.
    /// </summary>
    public bool Serverdown;
    /// <summary>
    /// Total size in MB; zero or less makes RenderDatabaseSize print only Used.
    /// </summary>
    public long Totalsize;
    /// <summary>
    /// Used size in MB; zero leaves out the whole database size section.
    /// </summary>
    public long Used;
    /// <summary>
    /// When true, RenderNotices adds the size-limit warning.
    /// </summary>
    public bool ShowSizeWarning;
    /// <summary>
    /// Read from the cache when the control is built; RenderLicense uses only Status, Validto and
    /// DisplayName.
    /// </summary>
    public LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {
			User.Current().CheckRoleRedirect(Permission.ViewInventory);
        LS.Widgets.ScanStatus.Load(sender, e,
        ref Serverdown,
        ref Totalsize,
        ref Used,
        ref Free,
        ref Barsize,
        ref Barcolor,
        ref DsScanqueue,
        ref AssetRecommedation,
        ref ShowSizeWarning);
    }

    protected override void Render(HtmlTextWriter writer)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        string prefix = General.PathPrefix();
        writer.Write("\r\n<div class=\"dragbox-content\">\r\n    <div style=\"display: inline-block; vertical-align: top;\">");
        writer.Write("\r\n    <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\" style=\"margin-right: 10px; margin-bottom: 5px;\">");
        writer.Write("\r\n        <tr>\r\n            <td class=\"lijntje\">&nbsp;</td>\r\n            <td class=\"lijntje\"><strong>Server</strong></td>");
        writer.Write("\r\n            <td align=\"right\" class=\"lijntje\"><img src=\"" + prefix + "images/comp.gif\" alt=\"\" width=\"16\" height=\"16\" hspace=\"4\" /></td>");
        writer.Write("\r\n            <td align=\"right\" class=\"lijntje\"><img src=\"" + prefix + "images/network16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"4\" /></td>\r\n        </tr>");

        // Must run before RenderNotices, which takes its result.
        bool anyServerDown = RenderServers(writer, prefix);
        // Called even when there is no size to show, because it writes the closing tag of the
        // server table.
        RenderDatabaseSize(writer, prefix);

        writer.Write("\r\n    <div>");
        // License details appear only for users who can configure assets.
        if (User.Current().IsInRole(Permission.ConfigAssets))
        {
            RenderLicense(writer, prefix);
        }
        RenderNotices(writer, anyServerDown);
        writer.Write("\r\n    </div>\r\n    ");
        writer.Write(AutoRefresh(10));
        writer.Write("\r\n</div>\r\n");
    }

    /// <summary>
    /// Writes one row per server and returns true if General.ServiceDown reported any of them.
    /// </summary>
    private bool RenderServers(HtmlTextWriter writer, string prefix)
    {
        bool anyServerDown = false;
        foreach (DataRow row in DsScanqueue.Rows)
        {
            Serverdown = General.ServiceDown(row["servername"].ToString());
            if (Serverdown)
            {
                anyServerDown = true;
            }
            writer.Write("\r\n        <tr>\r\n            <td width=\"18\" align=\"center\">");
            // The icon order is down, then scanning, then idle. A server counts as scanning if
            // either in-process count is any text other than "0".
            if (Serverdown)
            {
                writer.Write("<img src=\"" + prefix + "images/nok.png\" width=\"10\" height=\"10\" />");
            }
            else if (row["cpuInprocess"].ToString() != "0" || row["IPInprocess"].ToString() != "0")
            {
                writer.Write("<img src=\"" + prefix + "images/scanning.gif\" alt=\"\" width=\"16\" height=\"11\" align=\"absbottom\" />");
            }
            else
            {
                writer.Write("<img src=\"" + prefix + "images/idle.png\" alt=\"\" width=\"16\" height=\"11\" align=\"absbottom\" />");
            }
            writer.Write("</td>\r\n            <td>" + HttpUtility.HtmlEncode(row["servername"].ToString()) + "&nbsp;</td>");
            // A down server gets one cell across both queue columns instead of its counts.
            if (Serverdown)
            {
                writer.Write("\r\n            <td class=\"lef2\" colspan=\"2\"><span class=\"rred\">Unavailable</span></td>");
            }
            else
            {
                // Each queue cell shows the in-process count with the queued count in parentheses,
                // e.g. 2 (5) for two in process and five queued.
                writer.Write("\r\n            <td class=\"lef2\">&nbsp;" + HttpUtility.HtmlEncode(row["cpuInprocess"].ToString())
                    + " <span class=\"lgr\">(" + HttpUtility.HtmlEncode(row["cpuinqueue"].ToString()) + ")</span>&nbsp;</td>");
                writer.Write("\r\n            <td class=\"lef2\">&nbsp;" + HttpUtility.HtmlEncode(row["IPInprocess"].ToString())
                    + " <span class=\"lgr\">(" + HttpUtility.HtmlEncode(row["IPInqueue"].ToString()) + ")</span>&nbsp;</td>");
            }
            writer.Write("\r\n        </tr>");
        }
        return anyServerDown;
    }

    private void RenderDatabaseSize(HtmlTextWriter writer, string prefix)
    {
        // With Used at zero only the server table is closed, and no size section follows.
        if (Used == 0)
        {
            writer.Write("\r\n            </table>\r\n        ");
            return;
        }
        writer.Write("\r\n        </table>\r\n        </div>");
        writer.Write("\r\n        <div style=\"padding-left: 5px; margin-bottom: 5px;display: inline-block\">\r\n            <p style=\"margin: 0px;\"><b>Database size:</b></p>");
        // With a known total it draws the bar and a free/total line, e.g. Free 400 and Totalsize
        // 1000 give "400 MB free of 1000 MB"; otherwise it prints only Used, e.g. "250MB".
        if (Totalsize > 0)
        {
            writer.Write("\r\n            <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\" style=\"margin-left: 5px;\">\r\n                <tr>");
            writer.Write("\r\n                    <td width=\"18\" align=\"center\"><img src=\"" + prefix + "images/database_SQL.png\" width=\"16\" height=\"16\" /></td>");
            writer.Write("\r\n                    <td colspan=\"5\">\r\n                        <table width=\"140\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\r\n                            <tbody>\r\n                                <tr>");
            writer.Write("\r\n                                    <td style=\"border-top: solid 1px #b2b2b2; border-bottom: solid 1px #8c8c8c; border-left: solid 1px #b2b2b2;\r\n                                        border-right: solid 1px #b2b2b2;\">");
            // The bar's length and colour come from Barsize and Barcolor as set by the loader.
            writer.Write("\r\n                                        <img height=\"9\" width=\"" + HttpUtility.HtmlEncode(Barsize) + "\" src=\"" + prefix + "images/" + Barcolor + ".png\">");
            writer.Write("\r\n                                    </td>\r\n                                </tr>\r\n                            </tbody>\r\n                        </table>\r\n                    </td>\r\n                </tr>");
            writer.Write("\r\n                <tr>\r\n                    <td align=\"center\">&nbsp;</td>\r\n                    <td colspan=\"5\">");
            writer.Write("\r\n                        " + HttpUtility.HtmlEncode(Free) + "\r\n                        MB free of\r\n                        " + HttpUtility.HtmlEncode(Totalsize) + "\r\n                        MB");
            writer.Write("\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n            ");
        }
        else
        {
            writer.Write(HttpUtility.HtmlEncode(Used) + "MB  \r\n               ");
        }
        writer.Write("\r\n        </div>\r\n        ");
    }

    private void RenderLicense(HtmlTextWriter writer, string prefix)
    {
        // Any status other than Valid shows the free-version line with an upgrade link, and no
        // expiry details.
        if (license.Status != LicenseStatus.Valid)
        {
            writer.Write("\r\n                <span class=\"rred\">Free version: </span>");
            writer.Write("\r\n                <img src=\"" + prefix + "images/hand.png\" align=\"absbottom\" />");
            writer.Write("\r\n                <a href=\"http://www.vendor.example/purchase.aspx\" target=\"_blank\">Upgrade now</a>   \r\n            ");
        }
        else if (license.Validto <= DateTime.Now.AddDays(7d))
        {
            // A valid license whose Validto is within seven days from now, or already past, shows
            // its name and expiry date in the user's date format.
            writer.Write("\r\n                    <br />\r\n                    " + license.DisplayName + "\r\n                    Version.<br />\r\n                    License expires:");
            writer.Write("\r\n                        <span class=\"rred\">\r\n                            " + license.Validto.ToString(User.Current().DateFormat) + "\r\n                        </span><br />");
            // The license is shown as disabled once it is more than ten days past Validto. Before
            // that, the end of the ten-day period is shown: four days past Validto it reads
            // Working till Validto plus ten days, and eleven days past it reads License disabled.
            if (license.Validto.AddDays(10d) < DateTime.Now)
            {
                writer.Write("\r\n                            <span class=\"rred\"><b>License disabled<br /></b></span>\r\n                        ");
            }
            else
            {
                writer.Write("\r\n                            Working till:\r\n                            " + license.Validto.AddDays(10d).ToString(User.Current().DateFormat) + "\r\n                        ");
            }
        }
    }

    /// <summary>
    /// Each notice is tested on its own, so several can appear together, each after two line
    /// breaks.
    /// </summary>
    private void RenderNotices(HtmlTextWriter writer, bool anyServerDown)
    {
        if (ShowSizeWarning)
        {
            writer.Write("<br /><br />\r\n        <em><strong><span style=\"color:#F00\">Your database has nearly reached your database server's built-in size limit.</span></strong> SQL LocalDB and SQL Express databases are limited in size by Microsoft.<br />");
            writer.Write("\r\n            Information on resolving this issue can be found in <a href=\"http://www.vendor.example/kb/147/clearing-tables-to-free-up-space-and-improve-performance.html\" target=\"_blank\">this knowledge base article</a>.</em>\r\n        ");
        }
        if (AssetRecommedation)
        {
            writer.Write("<br /><br />\r\n        <em>Your database has over 1,000 assets. We recommend moving your database to the free SQL Server Express for better performance.");
            writer.Write("\r\n            Migration steps can be found in <a href=\"http://www.vendor.example/kb/73/moving-your-database-from-sql-compact-to-sql-server.html\" target=\"_blank\">this knowledge base article</a>.</em>\r\n        ");
        }
        // The server help link depends on the value RenderServers returned, not on the Serverdown
        // field, which holds only the last row's state.
        if (anyServerDown)
        {
            writer.Write("<br /><br />\r\n        <div><em>Not sure why your server is unavailable? Check out <a href=\"http://www.vendor.example/kb/188/scanserver-unavailable-or-scanning-server-not-listed-in-web-console.html\" target=\"_blank\">this knowledge base article</a>.</em></div>\r\n        ");
        }
    }
}
