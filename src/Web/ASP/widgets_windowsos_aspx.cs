/*
 * Renders a widget counting assets by operating system and service pack from one SQL query. Each
 * result row becomes a fixed-width floating block with an icon, a link to a report filtered by OS
 * and service pack, and the count. An empty result writes nothing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;

namespace ASP
{
    public class widgets_windowsos_aspx : System.Web.UI.Page, IReadOnlySessionState, IRequiresSessionState
    {
        /// <summary>
        /// Returning false stops Page_Load-style methods from being wired automatically, so all the
        /// work happens in Render.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get { return false; }
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            ContentType = "text/html";
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            Request.ValidateInput();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;

            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Full);

            // The inner query counts assets with Assettype -1 whose custom State is 1. It groups
            // them by service pack (null becomes 0) and by OS name, falling back to the OS code
            // and then to '0'; MAX picks one OS code per group. The outer join adds the display
            // name (fallback 'Win ' plus the code) and image (fallback seven10.png), ordered by
            // Sortorder with unknown codes last at 9999. Example: two such assets whose code X is
            // missing from tsysOS and whose SP is null give one row: OS X, SP 0, Total 2, Osname
            // 'Win X'.
            DataTable os = LS.DB.ExecuteDataset("SELECT OSCount.OS, OSCount.Servicepack, OSCount.Total, COALESCE (tsysOS.OSname, 'Win ' + OSCount.OS) AS Osname, COALESCE (tsysOS.Image, 'seven10.png') AS image  \r\n" +
                                "                                        FROM (SELECT COALESCE (tblAssets.SP, 0) AS Servicepack, MAX(COALESCE (tblAssets.OScode, '0')) AS OS, COUNT(tblAssets.AssetID) AS Total FROM tblAssets  \r\n" +
                                "                                        INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID LEFT OUTER JOIN tsysOS ON tsysOS.OScode = tblassets.OScode WHERE (tblAssets.Assettype = - 1)  \r\n" +
                                "                                        AND (tblAssetCustom.State = 1) GROUP BY COALESCE (tblAssets.SP, 0), COALESCE (tsysOS.OSname, COALESCE (tblAssets.OScode, '0'))) OSCount  \r\n" +
                                "                                        LEFT OUTER JOIN tsysOS ON OSCount.OS = tsysOS.OScode ORDER BY COALESCE (tsysOS.Sortorder, 9999)");

            // With zero rows not even the outer table is written.
            if (os.Rows.Count != 0)
            {
                writer.Write(@"
    <table width=""100%"" border=""0"" cellpadding=""2"" cellspacing=""1"">
        <tr>
            <td>
                <table width=""100%"" border=""0"" cellpadding=""0"" cellspacing=""0"">
                    <tr>
                        <td>");

                foreach (DataRow r in os.Rows)
                {
                    writer.Write(@"
                                <div style=""width: 160px; float:left; white-space: nowrap; margin-right: 10px;"">
                                    <img src=""" + LS.General.PathPrefix() + "images/" + HttpUtility.HtmlEncode(r["image"]) + @""" width=""10"" height=""10"" hspace=""2"" vspace=""2"" style=""float: left;"" />");

                    // DataRow lookups ignore the case of column names, so "OSName" reads the
                    // query's Osname column. The comparison is case-insensitive; that case links
                    // with the fixed values Not scanned and SP 0.
                    if (r["OSName"].ToString().ToLowerInvariant() != "not scanned")
                    {
                        writer.Write("\r\n                                        <a style=\"float: left;\" href=\"" + LS.General.PathPrefix() + "Report/report.aspx?det=Web50GetOSSP&amp;title=Computers with operating system " + HttpUtility.UrlEncode(r["OSName"].ToString()) + "&amp;@OS=" + HttpUtility.UrlEncode(r["OSName"].ToString()) + "&amp;@SP=" + HttpUtility.UrlEncode(r["Servicepack"].ToString()) + "\">");
                    }
                    else
                    {
                        writer.Write("\r\n                                        <a style=\"float: left;\" href=\"" + LS.General.PathPrefix() + "Report/report.aspx?det=Web50GetOSSP&amp;title=Computers with operating system not scanned&amp;@OS=Not%20scanned&amp;@SP=0\">\r\n                                    ");
                    }

                    writer.Write(HttpUtility.HtmlEncode(r["OSName"]));

                    // The suffix is added only for a non-empty, non-zero value; service pack 1
                    // renders as "<name> SP1".
                    if (r["Servicepack"].ToString() != "0" && r["Servicepack"].ToString() != "")
                    {
                        writer.Write(" SP" + HttpUtility.HtmlEncode(r["Servicepack"]));
                    }

                    writer.Write(@"
                                    </a>
                                    <span style=""float: left;"">&nbsp;:&nbsp;</span>
                                    <b style=""float: right;"">" + HttpUtility.HtmlEncode(r["Total"]) + @"</b>&nbsp;
                                </div>");
                }

                writer.Write(@"
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
    </table>
");
            }
        }
    }
}
