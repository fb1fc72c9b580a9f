/*
 * Renders an admin-only widget with four asset counts, each on a row that links to a report.
 * RenderPage sets no-cache headers, checks the Admin role, then checks the license. It then writes
 * a table by calling WriteRow once per count, taking the values from the inherited AssetCounts
 * under the keys LSCount, SCCMCount, BothCount and SCCMOnlyCount.
 */
using System.Web;
using System.Web.UI;
using LS;
using LS.Controllers;
using LS.Enums;
namespace ASP
{
    public class widgets_sccmoverview_aspx : global::Widgets_SCCMOverview
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            ContentType = "text/html";
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            InitializeCulture();
            // No child controls are added, so the delegate writes the page's whole body.
            SetRenderMethodDelegate(RenderPage);
            Request.ValidateInput();
        }

        private void RenderPage(HtmlTextWriter writer, Control container)
        {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            // The role check runs before the license check and before any markup is written.
            LS.User.Current().CheckRoleRedirect(Permission.Admin);
            License license = (License)CacheController.GetFromCache(CacheItem.License);
            if (!license.HasAccessToFeatures())
            {
                // Without feature access, the error page for feature 37 is executed and the method
                // returns, so no table is written.
                Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + 37);
                return;
            }
            writer.Write("\r\n<div class=\"dragbox-content\">\r\n    <table class=\"widget2table\" width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n");
            // The image paths are written as relative paths, while the report links get
            // PathPrefix.
            WriteRow(writer, "images/ls.png", "web50repalllicensedassets", "Licensed assets in Ralvorix", AssetCounts["LSCount"]);
            WriteRow(writer, "images/sccm16.png", "web50repScannedBySCCM", "Assets scanned by SCCM", AssetCounts["SCCMCount"]);
            WriteRow(writer, "images/dot_green.png", "web50repallassetsscannedbyralvorixandsccm", "Assets scanned by both Ralvorix and SCCM", AssetCounts["BothCount"]);
            WriteRow(writer, "images/dot_grey.png", "web50repScannedBySCCMOnly", "Assets only scanned by SCCM", AssetCounts["SCCMOnlyCount"]);
            writer.Write("    </table>\r\n</div>\r\n");
        }

        /// <summary>
        /// Only the count is HTML-encoded; the image path, report name and label are written as
        /// given. The link is PathPrefix followed by Report/report.aspx?det= and the report name.
        /// </summary>
        private void WriteRow(HtmlTextWriter writer, string image, string report, string text, object count)
        {
            writer.Write("        <tr>\r\n            <td align=\"left\" ><img src=\"" + image + "\" width=\"10\" height=\"10\" hspace=\"2\" /><a href=\"");
            writer.Write(General.PathPrefix());
            writer.Write("Report/report.aspx?det=" + report + "&amp;\">" + text + "</a></td>\r\n            <td align=\"left\" width=\"50\" >");
            writer.Write(HttpUtility.HtmlEncode(count));
            writer.Write("</td>\r\n        </tr>\r\n");
        }
    }
}
