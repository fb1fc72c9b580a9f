/*
 * Renders the shared page frame of the web UI straight into an HtmlTextWriter as concatenated HTML
 * strings. The render method writes the search bar, the license notice, the notification icons and
 * the user box, then every dropdown menu in turn, then the page's own content control and some
 * hidden popup markup. Opening and closing tags are spread across several helpers, so the order of
 * calls is what keeps the divs and tables balanced. Role checks on the current user decide which
 * menus, sections and links appear. Counts and lists come from fields and caches held by the base
 * class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.Enums;

namespace ASP
{
    public partial class main_master : global::main
    {
        /// <summary>
        /// Opens a padded section table. Every use is closed with SectionEnd, and the link rows
        /// written in between become its rows. SectionEnd also closes ListBoxStart, which opens the
        /// same div-plus-table pair.
        /// </summary>
        private const string SectionStart = "<div style=\"padding:4px;\"><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">";
        private const string SectionEnd = "</table></div>";
        /// <summary>
        /// Opens the hidden dropdown box and the first row of its outer table. Menu writers add one
        /// td per column and finish with MenuBoxEnd, which also closes the li that the menu writer
        /// opened before calling MenuTitle.
        /// </summary>
        private const string MenuBoxStart = "<div class=\"menubox\" style=\"display:none;\"><table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color:#fff\"><tr>";
        private const string MenuBoxEnd = "</tr></table></div></li>";
        /// <summary>
        /// Same div-plus-table shape as SectionStart, but capped at 140px high with vertical
        /// scrolling. It is used for lists whose length depends on data, such as organizations and
        /// mail servers in the Software menu.
        /// </summary>
        private const string ListBoxStart = "<div style=\"padding:4px; max-height: 140px; overflow-x:hidden; overflow-y: auto;\"><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">";
        /// <summary>
        /// Opens a white span that the constant does not close itself. Each license branch writes
        /// the closing text after it.
        /// </summary>
        private const string PurchaseLink = "<span style=\"color: white\">Purchase Ralvorix <a href=\"https://www.vendor.example/purchase.aspx\" target=\"_blank\" style=\"color: #ffffff; text-decoration: underline\">here</a>";
        private const string UpdateLink = "<a href=\"https://www.vendor.example/license-update-required/\" target=\"_blank\" style=\"color: #ffffff; text-decoration: underline\">here</a>";
        /// <summary>
        /// Opening div of the red license warning. The caller writes the icon and message after it,
        /// then the closing div.
        /// </summary>
        private const string RedNotice = "<div style=\"font-size: 13px;font-weight: bold;color:#ff2a00;padding-left:8px;padding-top:7px; margin-left: 10px; display: inline-block\">";

        /// <summary>
        /// Counts assets per IP location. It joins the asset, custom-field and location tables and
        /// keeps only rows whose custom State equals 1 and whose IP address is neither empty nor
        /// null. Results are grouped and sorted by location name. The Assets menu runs this query
        /// on every render.
        /// </summary>
        private const string IpLocationsQuery =
            "SELECT        tsysIPLocations.IPLocation, COUNT(tblAssets.AssetID) AS Total\r\n" +
            "                    FROM            tblAssets JOIN\r\n" +
            "                                                tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID JOIN\r\n" +
            "                                                tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID\r\n" +
            "                    WHERE        (tblAssetCustom.State = 1) AND (tblAssets.IPAddress <> '') AND (tblAssets.IPAddress IS NOT NULL)\r\n" +
            "                    GROUP BY tsysIPLocations.IPLocation\r\n" +
            "                    ORDER BY tsysIPLocations.IPLocation";

        /// <summary>
        /// Writes the frame in a fixed order: search bar and license notice inside the first top
        /// bar, then the right-side notification block, the menu bar, the page content from
        /// parameterContainer, and hidden popup markup. The prefix from PathPrefix goes in front of
        /// every relative URL, so images and links resolve the same way from pages at any folder
        /// depth. Moving a call changes where its markup lands and can unbalance the divs that
        /// neighbouring helpers open and close.
        /// </summary>
        private void __Render__control4(HtmlTextWriter writer, Control parameterContainer)
        {
            string prefix = LS.General.PathPrefix();
            writer.Write("\r\n");
            // Runs the email capture page through Server.Execute before any header markup. Its
            // output comes from that page, not from this writer.
            Server.Execute(prefix + "EmailCapture.aspx");
            // Leaves the minwidth, topMenu and first topbar divs open. WriteUserBox closes the top
            // bar. The writes after the menu list and after the content control close the other
            // two.
            WriteSearchBar(writer, prefix);
            // Writes nothing when the license is valid and no branch of WriteLicenseNotice
            // applies.
            WriteLicenseNotice(writer, prefix);

            // Opens the absolutely positioned menunotifications block. It holds the warnings page
            // output, the error and ticket icons and the user box, and WriteUserBox writes its
            // closing tag.
            writer.Write("\r\n<div style=\"position: absolute; right: 5px; top: 0px;padding-top:6px; padding-right:5px;\" id=\"menunotifications\">\r\n");
            Server.Execute(prefix + "MainMaster/WarningsFeaturesInfo.aspx");
            // Scan server errors are rendered only for the Configuration role. Mail errors are
            // also shown to helpdesk agents.
            if (HasRole(Permission.Configuration))
                WriteScanServerErrors(writer, prefix);
            if (HasRole(Permission.Configuration) || LS.User.Current().IsAgent())
                WriteMailServerErrors(writer, prefix);
            // Only agents get the unassigned-ticket, notification and event icons. They are
            // inline-block, so they appear left to right in call order.
            if (LS.User.Current().IsAgent())
            {
                WriteUnassignedTickets(writer, prefix);
                WriteNotifications(writer, prefix);
                WriteEventReminders(writer, prefix);
            }
            // WriteUserBox closes its own divs, the menunotifications block and the first top bar.
            // It must stay the last writer before the second top bar opens.
            WriteUserBox(writer, prefix);

            // Opens the second top bar and an inner div. The version text comes from the
            // application's "webversion" entry and is HTML-encoded before output.
            writer.Write("\r\n<div class=\"topbar\" style=\"background-image: url(" + prefix + "images/bar2.png);background-repeat: repeat-x; height: 33px;\">\r\n<div>\r\n" +
                "<div id=\"menuwebversion\"><span style=\"float: right;\">v. " + HttpUtility.HtmlEncode(Application["webversion"].ToString()) + "</span></div>\r\n");
            // The submenu tables are written only with more than one scan server. WriteSubmenuRow
            // and WriteServerTable use the same row-count test, so arrows and tables appear
            // together.
            if (ScanServers.Rows.Count > 1)
                WriteServerSubmenus(writer, prefix);

            // The menu list floats left with a 9999px width so its items stay on one line inside
            // the bar.
            writer.Write("\r\n<div class=\"menuitemstext\">\r\n<ul class=\"navmenu\" style=\"margin-left:0px; float: left; width: 9999px;\" id=\"mainlsmenu\">\r\n");
            WriteDashboardMenu(writer, prefix);
            WriteAssetsMenu(writer, prefix);
            WriteReportsMenu(writer, prefix);
            WriteSoftwareMenu(writer, prefix);
            WriteScanningMenu(writer, prefix);
            // The Helpdesk menu is left out when the "disablehelpdesk" flag in the setup table is
            // true.
            if (!IsHelpdeskDisabled())
                WriteHelpdeskMenu(writer, prefix);

            // The knowledge base li is always written so the executed page has a container. It is
            // hidden by inline style when kbenabled is false and the user lacks the Configuration
            // role.
            writer.Write("\r\n<li class=\"maindropdown\" id=\"kbmenuli\" " + (!kbenabled && !HasRole(Permission.Configuration) ? "style=\"display: none;\"" : "") + ">\r\n");
            Server.Execute(prefix + "Knowledgebase/KnowledgebasePageActions.aspx?action=kbmenuli");
            writer.Write("\r\n</li>\r\n");

            // The Calendar menu needs both agent status and the Calendar role. The Deployment and
            // Configuration menus each need their own role, and Community is always shown.
            if (LS.User.Current().IsAgent() && HasRole(Permission.Calendar))
                WriteCalendarMenu(writer, prefix);
            if (HasRole(Permission.Deployment))
                WriteDeploymentMenu(writer, prefix);
            if (HasRole(Permission.Configuration))
                WriteConfigurationMenu(writer, prefix);
            WriteCommunityMenu(writer, prefix);

            // Adds an 80px spacer item, then closes the list, the menuitemstext div, the inner
            // div, the second top bar and topMenu. Only the minwidth div stays open around the
            // content.
            writer.Write("\r\n<li>\r\n<div style=\"width: 80px;\">&nbsp;</div>\r\n</li>\r\n</ul>\r\n</div>\r\n</div></div></div>\r\n");
            // Renders the container's first child control, the page's own content, inside the
            // still-open minwidth div. This expects the container to have at least one child.
            parameterContainer.Controls[0].RenderControl(writer);

            // Closes minwidth, then writes the two hidden info-balloon containers and opens the
            // hidden template select with id snoozeselect.
            writer.Write("\r\n</div>\r\n" +
                "<div id=\"infoBalloon\" style=\"display: none;\">\r\n<div style=\"width: 16px; height: 16px; position: fixed\"></div>\r\n" +
                "<p style=\"padding: 0px 10px; *padding: 10px; font-family: Helvetica; float: left;\"></p>\r\n</div>\r\n" +
                "<div id=\"infoBalloonImage\" style=\"max-width: 570px; position: fixed; display: none; z-index:1001; background-color: white; border: 1px solid #016799; box-shadow: 0 4px 8px #888888;\">\r\n" +
                "<div style=\"width: 16px; height: 16px; position: fixed\"></div>\r\n" +
                "<p style=\"padding: 0px 10px; *padding: 10px; font-family: Helvetica; float: left;\"></p>\r\n</div>\r\n" +
                "<select id=\"snoozeselect\" style=\"display: none;\" class=\"stylish\">\r\n");
            // The page-level template gets the before-start options and lower-case hour labels.
            // The per-event selects ask for neither lower-case hours nor, once an event has
            // started, the before-start group.
            WriteSnoozeOptions(writer, true, true);
            writer.Write("\r\n</select>\r\n");

            // The inactive-agent popup shows only when the helpdesk is enabled, the user is
            // inactive and the session has no "inactiveagenterror" entry. This method reads that
            // entry but never sets it.
            if (!IsHelpdeskDisabled() && LS.User.Current().Inactive && Session["inactiveagenterror"] == null)
            {
                writer.Write("\r\n<div id=\"inactiveagenterror\" style=\"position: fixed; top: 40px; right:10px; padding: 10px; border-radius: 3px; background-color: #ffffff; color: #ff0000; cursor: pointer; box-shadow: 0 4px 8px #888888; border: 1px solid #b6b6b6; z-index: 1001;\">\r\n" +
                    "<span style=\"float: left; margin-left: 4px;\">" + Translate("You are currently an inactive helpdesk agent") + ".</span><br class=\"clear\"/>\r\n" +
                    "<table>\r\n<tr>\r\n<td><img width=\"16\" height=\"16\" src=\"" + prefix + "images/evinformation.png\" alt=\"\" align=\"absbottom\" style=\"float: left; margin-top: 2px;\"></td>\r\n" +
                    "<td><span style=\"color: #000000; float: left; margin-top: 2px;\"><a href=\"http://www.vendor.example/kb/204/you-are-currently-an-inactive-helpdesk-agent.html\" target=\"_blank\">" + Translate("Click here") + "</a> " + Translate("to resolve this notification") + ".</span></td>\r\n" +
                    "</tr>\r\n</table>\r\n<br class=\"clear\"/>\r\n" +
                    "<a href=\"#\" class=\"btn\" style=\"margin-left: 3px;\">" + Translate("OK") + "</a>\r\n</div>\r\n");
            }
            // Focuses the q input of form formc. Both are written earlier by WriteSearchBar, so
            // the script depends on that markup coming first.
            writer.Write("\r\n<script type=\"text/javascript\">\r\n    document.formc.q.focus();\r\n</script>\r\n");
        }

        /// <summary>
        /// Checks a permission against the user returned by LS.User.Current() for this request.
        /// </summary>
        private static bool HasRole(Permission permission)
        {
            return LS.User.Current().IsInRole(permission);
        }

        /// <summary>
        /// Translates text in HTML encoding mode. Results are concatenated into markup as they are,
        /// so callers do not encode them again.
        /// </summary>
        private static string Translate(string text)
        {
            return LS.Tr.Do(text, LS.Tr.TranslationEncoding.Html);
        }

        /// <summary>
        /// Reads the "disablehelpdesk" column of the first row of the "hdsetup" DataTable in
        /// application state and casts it to bool. The table must hold at least one row and a
        /// non-null value there.
        /// </summary>
        private bool IsHelpdeskDisabled()
        {
            return (bool)((DataTable)Application["hdsetup"]).Rows[0]["disablehelpdesk"];
        }

        /// <summary>
        /// Returns the count as text only when it is positive. For example, 3 gives "3", while 0
        /// gives an empty string, so badge spans stay blank when there is nothing to show.
        /// </summary>
        private static string CountText(int count)
        {
            return count > 0 ? count.ToString() : "";
        }

        /// <summary>
        /// Small arrow image pinned under the top bar. The right offset in pixels lines it up with
        /// the icon that opens the popup: 257 for the error popups, 212 for unassigned tickets and
        /// 177 for notifications and events.
        /// </summary>
        private static string ArrowMarker(string prefix, int right)
        {
            return "<p class=\"rightmenuitemarrow\" style=\"background-image: url(" + prefix + "images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; top:28px; *top: 55px; right: " + right + "px; padding: 0px; margin: 0px; border: none;\"></p>\r\n";
        }

        /// <summary>
        /// Section title inside a dropdown. The first header of a column passes first=true to drop
        /// the grey top border; all later headers draw it as a divider.
        /// </summary>
        private static string Header(string title, bool first = false)
        {
            return "<div class=\"menutopbox\"" + (first ? "" : " style=\"border-top:1px solid #CCCCCC;\"") + ">" + title + "</div>\r\n";
        }

        /// <summary>
        /// Top-level menu label. The href is used as given, so callers add the prefix themselves,
        /// while the 12px icon is looked up under prefix plus "images/".
        /// </summary>
        private static string MenuTitle(string prefix, string href, string icon, string title)
        {
            return "<a href=\"" + href + "\"><span class=\"wspan\"><img src=\"" + prefix + "images/" + icon + "\" width=\"12\" height=\"12\" border=\"0\" style=\"margin-right:4px;vertical-align: middle;\"/>" + title + "</span></a>\r\n";
        }

        /// <summary>
        /// Writes one icon-and-link row for a section table. The href is relative and gets the
        /// prefix added here. The text goes out unencoded, so callers encode data values first. An
        /// id attribute is added only when anchorId is not null.
        /// </summary>
        private static void WriteLinkRow(HtmlTextWriter writer, string prefix, string icon, string href, string text, string anchorId = null)
        {
            writer.Write("\r\n<tr><td width=\"16\"><img src=\"" + prefix + "images/" + icon + "\" width=\"16\" height=\"16\" alt=\"\"/></td>" +
                "<td class=\"stippel\"><a href=\"" + prefix + href + "\"" + (anchorId != null ? " id=\"" + anchorId + "\"" : "") + ">" + text + "</a></td></tr>");
        }

        /// <summary>
        /// Link row for absolute URLs that opens in a new window. No prefix is added to the URL;
        /// only the icon path is prefixed.
        /// </summary>
        private static void WriteExternalRow(HtmlTextWriter writer, string prefix, string icon, string url, string text)
        {
            writer.Write("\r\n<tr><td align=\"center\"><img src=\"" + prefix + "images/" + icon + "\" width=\"16\" height=\"16\" alt=\"\"/></td>" +
                "<td align=\"left\" class=\"stippel\"><a href=\"" + url + "\" target=\"_blank\">" + text + "</a></td></tr>");
        }

        /// <summary>
        /// Link row with an optional grey count in parentheses. Passing null for total, as the
        /// dynamic groups do, writes the link alone. Any string, including "0", still shows the
        /// parentheses.
        /// </summary>
        private static void WriteCountRow(HtmlTextWriter writer, string prefix, string icon, string href, string text, string total)
        {
            writer.Write("\r\n<tr><td width=\"10\" align=\"left\"><img src=\"" + prefix + "images/" + icon + "\" width=\"16\" height=\"16\" alt=\"\"/></td>" +
                "<td align=\"left\" class=\"stippel\"><a href=\"" + prefix + href + "\">" + text + "</a>");
            if (total != null)
                writer.Write(" <span class=\"lgr\">(" + total + ")</span>");
            writer.Write("</td></tr>");
        }

        /// <summary>
        /// Row whose CSS class lets a submenu be attached to it. The right arrow is drawn only when
        /// withArrow is set and there is more than one scan server, the same test that decides
        /// whether WriteServerSubmenus writes the tables. The class names share their prefix with
        /// those table ids, for example scanningtargetsmenuitem and scanningtargetstbl.
        /// </summary>
        private void WriteSubmenuRow(HtmlTextWriter writer, string prefix, string cssClass, string icon, string href, string text, bool withArrow)
        {
            writer.Write("\r\n<tr class=\"" + cssClass + "\"><td width=\"16\"><img src=\"" + prefix + "images/" + icon + "\" width=\"16\" height=\"16\" alt=\"\"/></td>" +
                "<td class=\"stippel\"><a href=\"" + prefix + href + "\" style=\"float:left\">" + text + "</a>");
            if (withArrow && ScanServers.Rows.Count > 1)
                writer.Write("<img alt=\"\" src=\"" + prefix + "images/arrow_right.png\" style=\"float: right; font-size: 16px; opacity: 0.7;\"/>");
            writer.Write("</td></tr>");
        }

        /// <summary>
        /// Scan status row. With amount 0 it writes plain text plus "(0)" in zeroStyle and no link.
        /// Otherwise it links to the report with title spaces turned into '+': "DNS errors" with
        /// amount 4 becomes title=DNS+errors followed by "(4)".
        /// </summary>
        private static void WriteScanReportRow(HtmlTextWriter writer, string prefix, string icon, int amount, string det, string text, string zeroStyle)
        {
            writer.Write("\r\n<tr><td width=\"16\"><img src=\"" + prefix + "images/" + icon + "\" align=\"absbottom\" width=\"16\" height=\"16\" alt=\"\"/></td><td class=\"stippel\">\r\n");
            if (amount == 0)
                writer.Write("<span " + zeroStyle + ">" + text + " (0)</span>");
            else
                writer.Write("<a href=\"" + prefix + "Scanning/report.aspx?det=" + det + "&title=" + text.Replace(' ', '+') + "\">" + text + "</a>\r\n<span class=\"lgr\">(" + amount + ")</span>");
            writer.Write("\r\n</td></tr>");
        }

        /// <summary>
        /// Writes the outer minwidth and topMenu divs, two hidden loading overlays, the first top
        /// bar with the logo and the quick-search form. The form sends a GET to goto.aspx and only
        /// submits when allowpost() returns true. Three divs stay open after the form's wrapper is
        /// closed.
        /// </summary>
        private static void WriteSearchBar(HtmlTextWriter writer, string prefix)
        {
            writer.Write("\r\n<div id=\"minwidth\">\r\n<div class=\"grtop\" id=\"topMenu\">\r\n" +
                "<div id='hdsrchloading' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;'></div>\r\n" +
                "<div id='hdsrchloading2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009; display: none;'><img style='float:left;margin-right:5px;' src='" + prefix + "images/loading.gif' width=\"24\" height=\"24\"/><div style='float:left;'>Processing ...</div></div>\r\n" +
                "<div class=\"topbar\" style=\"background-image: url(" + prefix + "images/bar1.png);background-repeat: repeat-x; height: 38px;\">\r\n" +
                "<div style=\"float:left;width:174px;\" class=\"hidem\"><a href=\"" + prefix + "Default.aspx\"><img src=\"" + prefix + "images/logo.png\" alt=\"\" width=\"165\" height=\"38\" border=\"0\" style=\"padding-left:0px;padding-top:0px;\" /></a></div>\r\n" +
                "<div style=\"float:left;padding-top:6px;padding-left:6px;\" class=\"hidem\">\r\n" +
                "<form id=\"formc\" name=\"formc\" class=\"searchform\" method=\"get\" action=\"" + prefix + "goto.aspx\" onsubmit=\"return allowpost();\">\r\n" +
                "<div class=\"searchend\">\r\n" +
                "<input class=\"searchfield\" type=\"text\" id=\"q\" name=\"q\" autocomplete=\"off\" value=\"Search...\" onfocus=\"if (this.value == 'Search...') {this.value = '';}\" onblur=\"if (this.value == '') {this.value = 'Search...';}\"/>\r\n" +
                "<img src=\"" + prefix + "images/searchicon.png\" width=\"16\" height=\"16\" style=\"margin-bottom:-4px\"/></div>\r\n" +
                "<script type=\"text/javascript\">\r\n" +
                "    var param = {\r\n" +
                "        script: function (input) {\r\n" +
                "            return \"" + prefix + "autosuggest.aspx?q=\" + document.getElementById('q').value;\r\n" +
                "        },\r\n" +
                "        callback: function (sel) {\r\n" +
                "            if (sel != null) {\r\n" +
                "                $(\"input[name=t]\").val(sel.t);\r\n" +
                "                $(\"input[name=i]\").val(sel.i);\r\n" +
                "                $(\"input[name=s]\").val(sel.s);\r\n" +
                "                $(\"input[name=l]\").val(sel.l);\r\n" +
                "                $(\"input[name=e]\").val(sel.e);\r\n" +
                "            }\r\n" +
                "            else {\r\n" +
                "                $(\"input[name=t]\").val('');\r\n" +
                "                $(\"input[name=i]\").val('');\r\n" +
                "                $(\"input[name=s]\").val('');\r\n" +
                "                $(\"input[name=l]\").val('');\r\n" +
                "                $(\"input[name=e]\").val('');\r\n" +
                "            }\r\n" +
                "        },\r\n" +
                "        imageBase: \"\"\r\n" +
                "    };\r\n" +
                "    var as_xml = new hainraja.ajlist('q', param);\r\n" +
                "</script>\r\n" +
                "<input name=\"item\" type=\"hidden\" value=\"quicksearch\" />\r\n" +
                "<input type=\"hidden\" name=\"t\" />\r\n" +
                "<input type=\"hidden\" name=\"i\" />\r\n" +
                "<input type=\"hidden\" name=\"s\" />\r\n" +
                "<input type=\"hidden\" name=\"l\" />\r\n" +
                "<input type=\"hidden\" name=\"e\" />\r\n" +
                "</form>\r\n</div>\r\n");
        }

        /// <summary>
        /// Picks at most one license banner, tested in order: invalid key, trial already used,
        /// expired or within the ten-day grace window, active trial, then agent license trouble for
        /// users with the Configuration role. The first matching branch wins. A valid full license
        /// with no agent problem writes nothing.
        /// </summary>
        private void WriteLicenseNotice(HtmlTextWriter writer, string prefix)
        {
            string keyIcon = "<img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" style=\"margin-right: 5px;\" src=\"" + prefix + "images/license_key.png\">";
            // The invalid-key message shows the order reference as it is stored and links to the
            // Configuration page.
            if (license.Status == LS.LicenseStatus.Invalid)
            {
                writer.Write("\r\n" + RedNotice + "\r\n" + keyIcon + "Your license key with order reference number " + license.OrderReference +
                    " is invalid. <a href=\"" + prefix + "Configuration/\">Click here for more information.</a>\r\n</div>\r\n");
            }
            else if (license.Status == LS.LicenseStatus.TrialAlreadyUsed)
            {
                writer.Write("\r\n" + RedNotice + "\r\n" + keyIcon + "You already used a trial key. Ralvorix has reverted to freeware mode. " + PurchaseLink + "</span>.\r\n</div>\r\n");
            }
            else if (license.Status == LS.LicenseStatus.Expired || (DateTime.Now > license.Validto && DateTime.Now < license.Validto.AddDays(10d).Date))
            {
                writer.Write("\r\n<div style=\"font-size: 13px;font-weight: bold;color:#ff2a00;padding-left:8px;padding-top:10px; display: inline-block; margin-left: 10px; \">\r\n");
                // Trial licenses name the grace period differently from full licenses. Both switch
                // their wording once the ten-day date has passed.
                if (license.Edition == LicenseType.Trial)
                {
                    writer.Write(keyIcon + " Expired trial license. ");
                    // Uses strict greater-than on the ten-day date, while the full-license branch
                    // below uses greater-or-equal, so the two differ only at that exact instant.
                    if (DateTime.Now > license.Validto.AddDays(10d).Date)
                        writer.Write("Ralvorix has reverted to freeware mode.");
                    else
                        writer.Write("<span style=\"color: white\">Reverting to Freeware mode within " + license.GraceDaysLeft + " days. </span>");
                    writer.Write(PurchaseLink + ".</span>\r\n");
                }
                else
                {
                    writer.Write(keyIcon + " License update required. ");
                    // At or after the ten-day date the message says the installation has reverted;
                    // before it, it shows license.GraceDaysLeft.
                    if (DateTime.Now >= license.Validto.AddDays(10d).Date)
                        writer.Write("<span style=\"color: white\">Installation reverted to Freeware mode – Get assistance " + UpdateLink + "</span>");
                    else
                        writer.Write("<span style=\"color: white\">Reverting to Freeware mode within " + license.GraceDaysLeft + " days – Get assistance " + UpdateLink + ".</span>");
                }
                writer.Write("\r\n</div>\r\n");
            }
            else if (license.Edition == LicenseType.Trial)
            {
                // An asset allowance of 0 is shown as "Unlimited"; any other value is shown as its
                // number.
                string assets = license.Assets != 0 ? license.Assets.ToString() : "Unlimited";
                writer.Write("\r\n<div style=\"font-size: 13px;font-weight: bold;color:#FFFFFF;padding-left:8px;padding-top:10px; display: inline-block; margin-left: 10px; \">\r\n" +
                    keyIcon + " Trial license (" + HttpUtility.HtmlEncode(assets) + " assets). " + PurchaseLink + ".\r\n</div>\r\n");
            }
            else if (license.AgentLicenseError > 0 && HasRole(Permission.Configuration))
            {
                writer.Write("\r\n<div style=\"font-size: 13px;font-weight: bold;color:#FFFFFF;padding-left:8px;padding-top:10px; display: inline-block; margin-left: 10px;\">\r\n" +
                    keyIcon + "\r\n<span style=\"color:#ff2a00\">\r\n" +
                    (license.AgentLicenseError == 1 ? "A helpdesk agent license is about to expire." : "A helpdesk agent license has expired.") +
                    "\r\n</span>\r\nRenew your license <a href=\"http://www.vendor.example/quotes/currentCustomer.aspx?customer=Current+Customer\" target=\"_blank\" style=\"color: #ffffff; text-decoration: underline\">here</a>.\r\n</div>\r\n");
            }
        }

        /// <summary>
        /// Builds the red error icon and its popup. The popup can hold three parts: a license-limit
        /// block, the scan server error list and a cloud configuration error block. The icon is
        /// hidden when there are no server errors and the asset limit is not passed, but the popup
        /// markup is written either way.
        /// </summary>
        private void WriteScanServerErrors(HtmlTextWriter writer, string prefix)
        {
            // assetCount comes from the base class. Both the visibility of the icon and the limit
            // block depend on this check.
            bool aboveLimit = license.AboveAssetLimit(assetCount);
            int errorCount = hdcache.ScanServerErrorList.Count;

            // When hidden, "display: none" is appended after "display: inline-block" in the same
            // style, and the later declaration wins.
            writer.Write("\r\n<div style=\"display: inline-block;margin-top: 8px; margin-right: 10px; width: 20px; " + (errorCount == 0 && !aboveLimit ? "display: none; " : "") + "\" id=\"scanservererrors\">\r\n" +
                "<a href=\"#\" style=\"color: #ffffff; padding-top: 2px;\"><img src=\"" + prefix + "images/sign_error.png\" align=\"absbottom\" alt=\"\" width=\"16\" height=\"16\"/><span ></span></a>\r\n" +
                "<div style=\"display: none; width: 450px;border-radius:5px\" id=\"scanservererrorsdiv\">\r\n" + ArrowMarker(prefix, 257));

            if (aboveLimit)
            {
                // The wording and the upgrade URL path both come from limitState. More than ten
                // percent over the margin gives "exceeded"; otherwise the text reads "reached",
                // and the link path ends in "limitexceeded" or "limitreached".
                string limitState = license.Above10PercentOfAssetLimitMargin(assetCount) ? "exceeded" : "reached";
                writer.Write("\r\n<p id=\"licenseErrorNotificationHeader\">License errors:</p>\r\n" +
                    "<article style=\"max-height: 430px; overflow-y: auto; overflow-x: hidden;\">\r\n" +
                    "<table style=\"border-collapse: collapse; width: 100%;\" id=\"licenseErrorNotification\">\r\n<tbody>\r\n" +
                    "<tr style=\"background-color: #f6f6f6;\">\r\n" +
                    "<td style=\"border-bottom: 1px solid #D3D3D3;\">\r\n<img src=\"" + prefix + "images/Error24.png\" align=\"absbottom\" width=\"24\" height=\"24\" style=\"padding-left: 10px; padding-right: 5px;\"/>\r\n</td>\r\n" +
                    "<td style=\"border-bottom: 1px solid #D3D3D3;\">\r\n<dl style=\"width: 400px;\">\r\n" +
                    "<dd style=\"margin: 5px 0px 5px 5px;\">\r\nYou've " + HttpUtility.HtmlEncode(limitState) + " your asset limit.\r\n</dd>\r\n" +
                    "<dd style=\"margin: 5px 0px 5px 5px;\">\r\nTo continue scanning, please <a href=\"https://vendor.example/upgradelicense/limit" + HttpUtility.HtmlEncode(limitState) +
                    "?data=" + HttpUtility.HtmlEncode(FeatureWarningQuerystring) + "\" target=\"_blank\"><b style=\"color: #ff0000;\">Upgrade Your License</b></a>.\r\n</dd>\r\n" +
                    "</dl>\r\n</td>\r\n</tr>\r\n</tbody>\r\n</table>\r\n</article>\r\n");
            }

            // The "Scanserver errors" heading is always written and only hidden when the list is
            // empty, so the popup keeps the same structure for any script that fills or shows it.
            writer.Write("\r\n<p " + (errorCount == 0 ? "style=\"display: none;\"" : "") + ">Scanserver errors:</p>\r\n" +
                "<article style=\"max-height: 430px; overflow-y: auto; overflow-x: hidden;\">\r\n<table style=\"border-collapse: collapse; width: 100%;\">\r\n<tbody>\r\n");
            if (errorCount > 0)
            {
                // Copies the cached error list into a typed list so it can be walked by index.
                // Each entry must be a ScanServerError or the cast throws.
                var errors = new List<LS.Models.ScanServerError>(hdcache.ScanServerErrorList.Cast<LS.Models.ScanServerError>());
                int rowIndex = 0;
                // Walks from the last error to the first. rowIndex counts output rows, not errors,
                // so the grey striping alternates per row even when one row holds several errors.
                for (int i = errors.Count - 1; i > -1; i--)
                {
                    writer.Write("\r\n<tr " + (rowIndex % 2 == 0 ? "style=\"background-color: #f6f6f6;\"" : "") + ">\r\n<td>\r\n");
                    // Errors with a server name get a bold heading and one line per error. Errors
                    // without one get a single line with their own icon, description and edit
                    // link.
                    if (!string.IsNullOrEmpty(errors[i].Servername))
                    {
                        writer.Write("<img src=\"" + prefix + "images/server.png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 1px;\"/>&nbsp;\r\n" +
                            "<b style=\"white-space: nowrap;\">" + HttpUtility.HtmlEncode(errors[i].Servername) + "</b>\r\n<br />\r\n");
                        WriteServerErrorLine(writer, errors[i]);
                        // Folds neighbouring entries with the same server name into the current
                        // row by moving i down. Only adjacent entries are merged. With errors [A,
                        // B, B], i=2 writes heading B with two lines, then i=0 writes heading A;
                        // with [B, A, B], B would get two separate rows.
                        while (i - 1 > -1 && string.Equals(errors[i].Servername, errors[i - 1].Servername))
                        {
                            i--;
                            writer.Write("\r\n<br />\r\n");
                            WriteServerErrorLine(writer, errors[i]);
                        }
                    }
                    else
                    {
                        writer.Write("<img src=\"" + errors[i].Icon + "\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 1px;\"/>\r\n" +
                            "<span>" + HttpUtility.HtmlEncode(errors[i].Description) + " </span><a href=\"" + errors[i].Url + "\" style=\"margin-right: 10px; float: right;\">edit</a>\r\n");
                    }
                    writer.Write("\r\n</td>\r\n</tr>\r\n");
                    rowIndex++;
                }
            }
            writer.Write("\r\n</tbody>\r\n</table>\r\n</article>\r\n");

            // The cloud block appears only when the first cloud configuration row has status
            // InError. Its HTML-encoded feedback message fills both the link text and the title
            // tooltip.
            if (DsCloudConfig.Rows.Count > 0 && DsCloudConfig.Rows[0] != null &&
                (LS.Models.Cloud.CloudConfigurationStatus)DsCloudConfig.Rows[0]["Status"] == LS.Models.Cloud.CloudConfigurationStatus.InError)
            {
                string feedback = HttpUtility.HtmlEncode(DsCloudConfig.Rows[0]["FeedbackMessage"]);
                writer.Write("\r\n<p id=\"cloudConfigErrorNotificationHeader\" >Cloud configuration errors:</p>\r\n" +
                    "<article style=\"max-height: 430px; overflow-y: auto; overflow-x: hidden;\">\r\n" +
                    "<table style=\"border-collapse: collapse; width: 100%;\" id=\"cloudConfigErrorNotification\">\r\n<tbody>\r\n" +
                    "<tr style=\"background-color: #f6f6f6; display: block\">\r\n" +
                    "<td style=\"border-bottom: 1px solid #D3D3D3;\">\r\n<img src=\"" + prefix + "images/Error24.png\" align=\"absbottom\" width=\"24\" height=\"24\" style=\"padding-left: 10px; padding-right: 5px;\"/>\r\n</td>\r\n" +
                    "<td style=\"border-bottom: 1px solid #D3D3D3; margin: 5px 0px 5px 5px; max-width: 410px; text-overflow: ellipsis; overflow: hidden;\">\r\n" +
                    "<a href=\"" + prefix + "Configuration/ITAssetDataPlatform\" target=\"_blank\" title=\" " + feedback + "\"> " + feedback + "</a>\r\n" +
                    "</td>\r\n</tr>\r\n</tbody>\r\n</table>\r\n</article>\r\n");
            }
            // Closes the popup div and the icon wrapper opened at the start of the method.
            writer.Write("\r\n</div>\r\n</div>\r\n");
        }

        /// <summary>
        /// One red error line under a server heading. The description is HTML-encoded, the icon URL
        /// is used as it is, and the edit link is added only when the error has a URL.
        /// </summary>
        private static void WriteServerErrorLine(HtmlTextWriter writer, LS.Models.ScanServerError error)
        {
            writer.Write("<span style=\"color: #ff0000; margin-left: 20px;\">\r\n<img src=\"" + error.Icon + "\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 1px;\"/>\r\n&nbsp;" + HttpUtility.HtmlEncode(error.Description) + "\r\n");
            if (!string.IsNullOrEmpty(error.Url))
                writer.Write("<a href=\"" + error.Url + "\" style=\"margin-right: 10px; float: right;\">edit</a>\r\n");
            writer.Write("</span>\r\n");
        }

        /// <summary>
        /// Shows the mail-account icon with a popup listing every helpdesk mail account. Each
        /// account is a string array: index 3 is the bold name, index 2 is shown in parentheses,
        /// and index 1 is a status code that picks the message.
        /// </summary>
        private void WriteMailServerErrors(HtmlTextWriter writer, string prefix)
        {
            bool hasErrors = false;
            // Scans all accounts and flags an error when any status is not "0". The result only
            // decides whether the icon starts hidden; every account is still listed below.
            foreach (string[] server in hdcache.Mailservers)
            {
                if (server[1] != "0")
                    hasErrors = true;
            }

            writer.Write("\r\n<div style=\"display: inline-block;margin-top: 8px; margin-right: 10px; width: 20px; " + (!hasErrors ? "display: none; " : "") + "\" id=\"mailservererrors\">\r\n" +
                "<a href=\"#\" style=\"color: #ffffff; padding-top: 2px;\"><img src=\"" + prefix + "images/globe--exclamation.png\" align=\"absbottom\" width=\"16\" height=\"16\"/><span ></span></a>\r\n" +
                "<div style=\"display: none; width: 450px;border-radius:5px\" id=\"emailservererrorsdiv\">\r\n" + ArrowMarker(prefix, 257) +
                "<p>Helpdesk E-mail accounts:</p>\r\n<article style=\"max-height: 430px; overflow-x: hidden; overflow-y: auto;\">\r\n" +
                "<table style=\"border-collapse: collapse; width: 100%;\">\r\n<tbody>\r\n");

            int rowIndex = 0;
            foreach (string[] server in hdcache.Mailservers)
            {
                writer.Write("\r\n<tr " + (rowIndex % 2 == 0 ? "style=\"background-color: #f6f6f6;\"" : "") + ">\r\n<td>\r\n" +
                    "<img src=\"" + prefix + "images/globe-green.png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 1px;\"/>&nbsp;\r\n" +
                    "<b style=\"white-space: nowrap;\">" + HttpUtility.HtmlEncode(server[3]) + "</b>&nbsp;(" + HttpUtility.HtmlEncode(server[2]) + ")\r\n<br />\r\n");
                // Status "1" writes up to two lines, for an incoming error text at index 4 and an
                // outgoing one at index 5, each with the time from index 6. An empty text skips
                // its line, so "1" with both texts empty shows only the name.
                if (server[1] == "1")
                {
                    if (server[4] != "")
                        writer.Write(MailStatus(prefix, "images/everror.png", "Incoming mail error: " + HttpUtility.HtmlEncode(server[4]) + "<br/>(Last tried:&nbsp;" + HttpUtility.HtmlEncode(server[6]) + ")"));
                    if (server[5] != "")
                        writer.Write(MailStatus(prefix, "images/everror.png", "Outgoing mail error: " + HttpUtility.HtmlEncode(server[5]) + "<br/>(Last tried:&nbsp;" + HttpUtility.HtmlEncode(server[6]) + ")"));
                }
                else if (server[1] == "2")
                {
                    writer.Write(MailStatus(prefix, "images/everror.png", "No mailing server selected."));
                }
                else if (server[1] == "3")
                {
                    writer.Write(MailStatus(prefix, "images/everror.png", "Scanserver down."));
                }
                else if (server[1] == "4")
                {
                    writer.Write(MailStatus(prefix, "img/spinnerSmall.gif", ""));
                }
                writer.Write("\r\n</td>\r\n</tr>\r\n");
                rowIndex++;
            }
            writer.Write("\r\n</tbody>\r\n</table>\r\n</article>\r\n</div>\r\n</div>\r\n");
        }

        /// <summary>
        /// Red status line with its icon. The icon path is joined to the prefix as it is, which is
        /// why callers pass "images/..." or "img/...". The text goes out unencoded, so callers
        /// encode the data parts.
        /// </summary>
        private static string MailStatus(string prefix, string icon, string text)
        {
            return "\r\n<span style=\"color: red; float: left;\"><img src=\"" + prefix + icon + "\" width=\"16\" height=\"16\" style=\"float: left;\"/>&nbsp;" + text + "</span>\r\n";
        }

        /// <summary>
        /// Star icon with a count badge and a popup listing the cached unassigned tickets. A count
        /// of zero greys the star, hides the badge and shows a single "No new tickets" row.
        /// </summary>
        private void WriteUnassignedTickets(HtmlTextWriter writer, string prefix)
        {
            int count = hdcache.Unassigned.Count;
            writer.Write("\r\n<div style=\"margin-top: 8px; margin-right: 15px; width: 20px;display: inline-block;\" id=\"unassignedtickets\">\r\n" +
                "<a href=\"#\" class=\"unassignedtickets\" style=\"opacity: 0.7; color: #ffffff;\"><img alt=\"unassignedtickets\" src=\"" + prefix + "images/star" + (count > 0 ? "" : "_grey") + ".png\" align=\"absbottom\"/>" +
                "<span " + (count == 0 ? "style=\"display: none;\"" : "") + ">" + CountText(count) + "</span></a>\r\n" +
                "<div style=\"display: none;border-radius:5px\" id=\"unassignedticketsdiv\">\r\n" + ArrowMarker(prefix, 212) +
                "<p>" + Translate("Unassigned tickets") + ":</p>\r\n<div>\r\n<table cellpadding=\"1\" style=\"width: 100%;\">\r\n<tbody>\r\n");

            if (count > 0)
            {
                // Sorts the ticket values newest first by Date, so equal dates keep no promised
                // order. Each row carries the ticket id twice, as rel "hdi||id" and as data-tid,
                // for the popup and click handling.
                var tickets = hdcache.Unassigned.Values.ToList().OrderByDescending(ticket => ticket.Date).ToList();
                foreach (var ticket in tickets)
                {
                    writer.Write("\r\n<tr class=\"popup\" rel=\"hdi||" + ticket.TicketID + "\" data-tid=\"" + ticket.TicketID + "\">\r\n" +
                        "<td valign=\"top\"><img style=\"margin: 1px 7px 7px;\" src=\"" + prefix + "images/star.png\" alt=\"New\"/></td>\r\n" +
                        "<td width=\"100%\">\r\n<a class=\"stoppropagation\" style=\"display: block;\" href=\"" + prefix + "helpdesk/Ticket.aspx?tid=" + ticket.TicketID + "\">" +
                        "<b style=\"width: 100%;\">#" + ticket.TicketID + ": " + HttpUtility.HtmlEncode(ticket.Subject) + "</b>\r\n" +
                        "<div style=\"margin-top: 5px; color:" + ticket.TicketType.Color + ";\"><img align=\"absbottom\" alt=\"\" src=\"" + prefix + "helpdesk/icons/" + ticket.Icon + "\"/>&nbsp;" + HttpUtility.HtmlEncode(ticket.TicketType.Name) + "</div>\r\n" +
                        "<div style=\"font-size: 11px; margin-top: 5px;\">@" + ticket.Date.ToString(LS.User.Current().DateTimeFormat) + "</div>\r\n" +
                        "</a>\r\n</td>\r\n" +
                        "<td height=\"100%\"><div style=\"min-height: 56px; height: 100%; width: 5px; height: 100%; background-color: " + ticket.Priority.Color + "; color: " + ticket.Priority.Color + "; margin: 0px;\">.</div>\r\n</td>\r\n</tr>\r\n");
                }
            }
            else
            {
                writer.Write("\r\n<tr><td>" + Translate("No new tickets") + ".</td></tr>\r\n");
            }
            writer.Write(" \r\n</tbody>\r\n</table>\r\n</div>\r\n</div>\r\n</div>\r\n");
        }

        /// <summary>
        /// Bell icon with a count badge and a popup with a "Clear all" button. The table body gets
        /// only the "No notifications" row when the count is zero; otherwise this method leaves it
        /// empty.
        /// </summary>
        private void WriteNotifications(HtmlTextWriter writer, string prefix)
        {
            int count = hdcache.Notifications.Count;
            writer.Write("\r\n<div style=\"margin-top: 8px; margin-right: 20px; width: 20px;display: inline-block;\" id=\"notifications\">\r\n" +
                "<a href=\"#\" class=\"notifications\" style=\"opacity: 0.7; color: #ffffff;\"><img alt=\"notifications\" src=\"" + prefix + "images/bell" + (count == 0 ? "_grey" : "") + ".png\" align=\"absbottom\"/>" +
                "<span " + (count == 0 ? "style=\"display: none;\"" : "") + ">" + CountText(count) + "</span></a>\r\n" +
                "<div style=\"display: none;border-radius:5px\" id=\"notificationsdiv\">\r\n" + ArrowMarker(prefix, 177) +
                "<p>" + Translate("Notifications") + ": <a style=\"float: right; margin-right: 10px; font-size: 12px; margin-top: -5px; color: #000000;\" href=\"#\" id=\"clearallnotifications\" class=\"btn\">" + Translate("Clear all") + "</a></p>\r\n" +
                "<div>\r\n<table cellpadding=\"0\" style=\"width: 100%; border-collapse: collapse;\">\r\n<tbody>\r\n");
            if (count == 0)
                writer.Write("\r\n<tr><td style=\"padding-left: 5px\">" + Translate("No notifications") + ".</td></tr>\r\n");
            writer.Write("\r\n</tbody>\r\n</table>\r\n</div>\r\n</div>\r\n</div>\r\n");
        }

        /// <summary>
        /// Calendar icon and popup listing event reminders and change notices. Users without the
        /// Calendar role get an empty div with the same margins and width and visibility hidden, so
        /// the space in the bar stays the same.
        /// </summary>
        private void WriteEventReminders(HtmlTextWriter writer, string prefix)
        {
            if (!HasRole(Permission.Calendar))
            {
                writer.Write("\r\n<div style=\"display: inline-block;margin-top: 8px; margin-right: 11px; width: 20px; visibility: hidden;\" id=\"eventreminders\"></div>\r\n");
                return;
            }

            int count = hdcache.EventReminders.Count;
            // visibility hidden rather than display none keeps the icon's place in the row when
            // there are no reminders.
            writer.Write("\r\n<div style=\"display: inline-block;margin-top: 8px; margin-right: 11px; width: 20px; " + (count == 0 ? "visibility: hidden;" : "") + "\" id=\"eventreminders\">\r\n" +
                "<a href=\"#\" class=\"eventreminders\" style=\"color: #ffffff\"><img alt=\"tasks\" src=\"" + prefix + "images/date.png\" align=\"absbottom\"/><span>" + CountText(count) + "</span></a>\r\n" +
                "<div style=\"display: none; opacity: 1;border-radius:5px\" id=\"eventremindersdiv\">\r\n" + ArrowMarker(prefix, 177) +
                "<p>" + Translate("Events") + ":</p>\r\n<div>\r\n<table cellpadding=\"0\" style=\"width: 100%;\">\r\n<tbody>\r\n");

            foreach (LS.Models.Helpdesk.EventNotification notification in hdcache.EventReminders)
            {
                var calendarEvent = notification.Event;
                // One notification can carry several types. A Reminder type makes the row a
                // snoozeable reminder. Deleted or Removed make it a removed row, with no popup
                // link and a plain cursor.
                bool isReminder = notification.ReminderTypes.Contains(EventInfoType.Reminder);
                bool isDeleted = notification.ReminderTypes.Contains(EventInfoType.Deleted);
                bool isRemoved = isDeleted || notification.ReminderTypes.Contains(EventInfoType.Removed);
                // The row class reminder or eventInfo is added to every row, removed or not, so
                // both kinds can be told apart by class.
                string rowType = isReminder ? "reminder" : "eventInfo";

                writer.Write("\r\n<tr title=\"" + HttpUtility.HtmlAttributeEncode(calendarEvent.Title) + "\" ");
                if (!isRemoved)
                    writer.Write("class=\"popup eventRow " + HttpUtility.HtmlEncode(rowType) + "\" data-id=\"" + calendarEvent.EventID + "\" rel=\"cal||" + calendarEvent.EventID + "\"");
                else
                    writer.Write("class=\"removedevent eventRow " + HttpUtility.HtmlEncode(rowType) + "\" style=\"cursor: default; background-color: #ffffff;\"");

                // Reminders use date_repeat.png for repeating events and date.png otherwise.
                // Change notices use date_delete.png when deleted and date_edit.png otherwise, so
                // a notice that is Removed but not Deleted still gets the edit icon.
                string iconSuffix = !isReminder ? (isDeleted ? "_delete" : "_edit") : (calendarEvent.IsRepeating ? "_repeat" : "");
                writer.Write(">\r\n<td valign=\"top\"><img src=\"" + prefix + "images/date" + iconSuffix + ".png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 1px;\"/></td>\r\n" +
                    "<td style=\"padding-right: 7px;white-space: nowrap;\">\r\n");
                // The anchor to the event editor opens here only for rows that are not removed,
                // and each branch below closes it under the same condition, so open and close stay
                // paired.
                if (!isRemoved)
                    writer.Write("<a class=\"stoppropagation\" style=\"display: inline-block;vertical-align: middle; width: 310px;\" href=\"" + prefix + "Calendar/Default.aspx?reid=" + calendarEvent.EventID + "&edit=1\">\r\n");

                if (!isReminder)
                {
                    writer.Write("<div style=\"display: inline-block;max-width: 310px;width: 310px;vertical-align: middle\">\r\n" +
                        "<div>\r\n<b style=\"white-space: nowrap;text-overflow: ellipsis;max-width: 310px;overflow: hidden;display: inline-block;\">" + HttpUtility.HtmlEncode(calendarEvent.Title) + "</b>\r\n</div>\r\n" +
                        "<div style=\"max-width: 310px;\">" + FormatEventStart(notification) + " </div>\r\n" +
                        "<div style=\"max-width: 310px;white-space: normal\">\r\n<b style=\"color: #334499; font-weight: normal;\">\r\n");
                    // Called just before ReminderTypeString is read; keep this order when moving
                    // the output.
                    notification.TranslateReminderTypes();
                    // The user's name falls back to the translated "unknown" when
                    // notification.User is null.
                    writer.Write(HttpUtility.HtmlEncode(notification.ReminderTypeString) + " " + Translate("by") + " " +
                        HttpUtility.HtmlEncode(notification.User != null ? notification.User.Name : Translate("unknown")) + ".\r\n</b>\r\n" +
                        "<b style=\"color: #334499; font-weight: normal; font-size: 11px;\">\r\n@" + notification.ChangeDate.ToString(LS.User.Current().DateTimeFormat) + "\r\n</b>\r\n" +
                        "</div>\r\n</div>\r\n");
                    if (!isRemoved)
                        writer.Write("</a>\r\n");
                    // The tick button carries both the event id and the ReminderID, so clearing
                    // works per notice and not per event.
                    writer.Write("<div style=\"text-align: right; width: 70px; vertical-align: middle; display: inline-block\">\r\n" +
                        "<b class=\"btn checkevent\" style=\"display:inline-block;\" data-id=\"" + calendarEvent.EventID + "\" data-info=\"" + notification.ReminderID + "\" title=\"clear\"><img alt=\"\" src=\"" + prefix + "images/tick.png\"/></b>\r\n</div>\r\n");
                }
                else
                {
                    writer.Write("<b style=\"white-space: nowrap;text-overflow: ellipsis;max-width: 300px;overflow: hidden;display: inline-block;\">" + HttpUtility.HtmlEncode(calendarEvent.Title) + "</b>\r\n" +
                        "<div style=\"max-width: 300px;\">" + FormatEventStart(notification) + " </div>\r\n" +
                        "<div style=\"max-width: 300px; " + (calendarEvent.Start < DateTime.Now ? "color: red;" : "") + "\">" + notification.DueString + "</div>\r\n");
                    if (!isRemoved)
                        writer.Write("</a>\r\n");
                    writer.Write("<div style=\"width: 383px;\">\r\n<select class=\"snoozeselect stylish\" style=\"width: 175px; float: left;\">\r\n");
                    // Before-start snooze options are offered only while the event has not started
                    // yet.
                    WriteSnoozeOptions(writer, calendarEvent.Start > DateTime.Now, false);
                    writer.Write("\r\n</select>\r\n" +
                        "<div style=\"margin-left: 5px; float: left;\" href=\"#\" rel=\"" + calendarEvent.EventID + "\" class=\"snoozeevent btn\"><b style=\"font-weight: normal;\">" + Translate("Snooze") + "</b></div>\r\n" +
                        "<div style=\"text-align: right; float: right;\">\r\n<div href=\"#\" rel=\"" + calendarEvent.EventID + "\" class=\"dismissevent btn\">\r\n" +
                        "<b style=\"font-weight: normal;\">" + Translate("Dismiss") + "</b>\r\n</div>\r\n</div>\r\n</div>\r\n");
                }
                writer.Write("\r\n</td>\r\n<td><div style=\"width: 10px;\">&nbsp;</div></td>\r\n</tr>\r\n");
            }
            writer.Write("\r\n</tbody>\r\n</table>\r\n</div>\r\n</div>\r\n</div>\r\n");
        }

        /// <summary>
        /// All-day events show the date in the user's DateFormat followed by "(all day)"; other
        /// events show date and time. Repeating events then get ", " and the repeat summary.
        /// </summary>
        private static string FormatEventStart(LS.Models.Helpdesk.EventNotification notification)
        {
            var calendarEvent = notification.Event;
            string start = calendarEvent.IsAllDay
                ? calendarEvent.Start.ToString(LS.User.Current().DateFormat) + " (" + Translate("all day") + ")"
                : calendarEvent.Start.ToString(LS.User.Current().DateTimeFormat);
            return start + (calendarEvent.IsRepeating ? ", " + calendarEvent.GetRepeatSummary() : "");
        }

        /// <summary>
        /// Writes the option groups of a snooze select. Option values are minutes, and negative
        /// values mean "before start". For example, -10 is ten minutes before start, 720 is half a
        /// day and 10080 is one week.
        /// </summary>
        private static void WriteSnoozeOptions(HtmlTextWriter writer, bool beforeStart, bool lowerCaseHours)
        {
            string minutes = Translate("minutes").ToLower();
            string days = Translate("days").ToLower();
            if (beforeStart)
            {
                // The before-start group has the class removableoptgroup and is written only when
                // beforeStart is true.
                writer.Write("\r\n<optgroup class=\"removableoptgroup\">\r\n" +
                    "<option value=\"-5\">5 " + minutes + " " + Translate("before start") + "</option>\r\n" +
                    "<option value=\"-10\">10 " + minutes + " " + Translate("before start") + "</option>\r\n</optgroup>\r\n");
            }
            writer.Write("\r\n<optgroup label=\"--------------------\">\r\n");
            foreach (int minuteCount in new[] { 5, 10, 15, 30 })
                writer.Write("<option value=\"" + minuteCount + "\">" + minuteCount + " " + minutes + "</option>\r\n");
            writer.Write("</optgroup>\r\n<optgroup label=\"--------------------\">\r\n");
            string hours = lowerCaseHours ? Translate("hours").ToLower() : Translate("hours");
            // Doubles hourCount each pass, giving 1, 2, 4 and 8 hours with values 60, 120, 240 and
            // 480. It stops when hourCount reaches 16.
            for (int hourCount = 1; hourCount < 9; hourCount += hourCount)
                writer.Write("<option value=\"" + hourCount * 60 + "\">" + hourCount + " " + hours + "</option>\r\n");
            writer.Write("<option value=\"720\">0.5 " + days + "</option>\r\n</optgroup>\r\n" +
                "<optgroup label=\"--------------------\">\r\n" +
                "<option value=\"1440\">1 " + Translate("day").ToLower() + "</option>\r\n" +
                "<option value=\"2880\">2 " + days + "</option>\r\n" +
                "<option value=\"4320\">3 " + days + "</option>\r\n" +
                "<option value=\"5760\">4 " + days + "</option>\r\n</optgroup>\r\n" +
                "<optgroup label=\"--------------------\">\r\n" +
                "<option value=\"10080\">1 " + Translate("week").ToLower() + "</option>\r\n" +
                "<option value=\"20160\">2 " + Translate("weeks").ToLower() + "</option>\r\n</optgroup>");
        }

        /// <summary>
        /// Writes the avatar, the display name and the gear button with its empty details div. Its
        /// last four closing tags also close the menunotifications block and the first top bar
        /// opened earlier by the render method.
        /// </summary>
        private void WriteUserBox(HtmlTextWriter writer, string prefix)
        {
            var user = LS.User.Current();
            // The user name and domain are URL-encoded for the thumbnail query, and the
            // image-version fragment is appended as an extra query part.
            writer.Write("\r\n<div style=\"display: inline-block;\">\r\n<img src=\"" + prefix + "Thumbnail.aspx?user=" + HttpUtility.UrlEncode(user.UserName) +
                "&amp;domain=" + HttpUtility.UrlEncode(user.UserDomain) + "&amp;size=22&amp;" +
                LS.WS.HelpdeskActions.GetUserImageVersion(user.UserId.ToString(), user.UserDomain, user.UserName) +
                "\" width=\"22\" height=\"22\" class=\"avatar\" style=\"float: left;\"/>\r\n");
            // The red overlay image is shifted 24px left so it sits over the 22px avatar. Like the
            // inactive popup, it needs the helpdesk to be enabled.
            if (!IsHelpdeskDisabled() && user.Inactive)
            {
                writer.Write("<span style=\"position: relative; float: left;\"><img alt=\"I\" title=\"" + Translate("Inactive helpdesk agent") + "\" src=\"" + prefix +
                    "images/crossover_red.png\" style=\"position: absolute; left: -24px; top: 0px;\" width=\"24\" height=\"24\"/></span>\r\n");
            }
            writer.Write("<div style=\"float:left;margin-left:4px;padding-top:6px;\">\r\n" +
                "<span style=\"color: #cccccc; float: left;\"><b>" + HttpUtility.HtmlEncode(user.Displayname) + "</b></span>\r\n" +
                "<a id=\"userdetails\" class=\"btn\" href=\"#\"><img width=\"18\" height=\"18\" alt=\"\" src=\"" + prefix + "images/gearb24.png\" align=\"absbottom\"/>&nbsp;<span class=\"unicodefont\">&#x25BE;</span></a>\r\n" +
                "<div id=\"userdetailsdiv\" style=\"display: none;\"></div>\r\n</div>\r\n</div>\r\n</div>\r\n</div>\r\n");
        }

        /// <summary>
        /// Writes the six per-server submenu tables used by the Scanning and Configuration menus.
        /// Each lambda builds one server's link from a name that has already been encoded. The
        /// Asset Radar tables also get an "All Scanservers" entry, and the server options and email
        /// alert tables start hidden.
        /// </summary>
        private void WriteServerSubmenus(HtmlTextWriter writer, string prefix)
        {
            WriteServerTable(writer, prefix, "scanningtargetstbl", false, false, false, "magnifier.png", null,
                server => "Scanning/ScanningMethods/Default.aspx?server=" + server);
            WriteServerTable(writer, prefix, "assetradartbl", false, false, false, "magnifier.png", "Scanning/AssetRadar/Default.aspx",
                server => "Scanning/AssetRadar/Default.aspx?server=" + server);
            WriteServerTable(writer, prefix, "assetradarlogtbl", false, false, false, "report.png",
                "Scanning/report.aspx?det=web50AssetRadarLogForAllServers&title=Asset+Radar+Log+For+All+Servers+&@server=All+Scanservers",
                server => "Scanning/report.aspx?det=web50AssetRadarLogForServer&title=Asset+Radar+Log+For+Server+" + server + "+&@server=" + server);
            WriteServerTable(writer, prefix, "serverlogstbl", false, false, true, "serverlog.png", null,
                server => "Configuration/ServerLog/Default.aspx?server=" + server);
            WriteServerTable(writer, prefix, "serveroptionstbl", true, false, true, "server.png", null,
                server => "Configuration/ServerOptions/Default.aspx?server=" + server);
            WriteServerTable(writer, prefix, "Emailalertstbl", true, true, true, "email_error.png", null,
                server => "Configuration/Emailalerts/Default.aspx?server=" + server);
        }

        /// <summary>
        /// Lists scan servers in tables of at most seven rows each, with the optional "All
        /// Scanservers" row counted as the first row. Tables get a fixed 150px height once there
        /// are more than seven servers.
        /// </summary>
        private void WriteServerTable(HtmlTextWriter writer, string prefix, string id, bool hidden, bool dotsBelow, bool floatLeft, string icon, string allServersHref, Func<string, string> serverHref)
        {
            int serverCount = ScanServers.Rows.Count;
            string tableStart = "<table style=\"background-color: #ffffff; " + (floatLeft ? "float: left; " : "") + (serverCount > 7 ? "height: 150px;" : "") + "\">";
            writer.Write("\r\n<div id=\"" + id + "\" style=\"" + (hidden ? "display: none;" : "") + "z-index: 1001\">\r\n" +
                "<div style=\"color: #ffffff; background-color: #ffffff; position: absolute; left: -9px; " + (dotsBelow ? "bottom" : "top") + ": 5px; height: 20px;\">\r\n.....\r\n</div>\r\n" + tableStart);

            int index = 0;
            // When the all-servers row is written, index starts at 1, so that row takes one of the
            // seven slots of the first table.
            if (allServersHref != null)
            {
                WriteServerRow(writer, prefix, icon, allServersHref, "All Scanservers");
                index = 1;
            }
            foreach (DataRow row in ScanServers.Rows)
            {
                // Closes the current table and opens a new one before every seventh row. With
                // "All" plus nine servers, the first table holds All and servers 1-6, and the
                // second holds servers 7-9.
                if (index != 0 && index % 7 == 0)
                    writer.Write("\r\n</table>\r\n" + tableStart);
                string serverName = row["Servername"].ToString();
                // The server name is URL-encoded for the query string and then HTML-encoded for
                // the attribute. The display text is HTML-encoded directly.
                WriteServerRow(writer, prefix, icon, serverHref(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(serverName))), HttpUtility.HtmlEncode(row["Servername"]));
                index++;
            }
            // With more than seven servers, blank rows fill the last table up to seven. In the
            // nine-server example index ends at 10, so four blank rows are added and both tables
            // have the same height.
            if (serverCount > 7)
            {
                for (; index % 7 != 0; index++)
                    writer.Write("\r\n<tr>\r\n<td>&nbsp;</td>\r\n<td>&nbsp;</td>\r\n<td>&nbsp;</td>\r\n<td>&nbsp;</td>\r\n</tr>");
            }
            writer.Write("\r\n</table>\r\n</div>\r\n");
        }

        /// <summary>
        /// Four-cell server row with empty padding cells at both ends. The href is relative and
        /// gets the prefix added here.
        /// </summary>
        private static void WriteServerRow(HtmlTextWriter writer, string prefix, string icon, string href, string text)
        {
            writer.Write("\r\n<tr>\r\n<td>&nbsp;</td>\r\n<td width=\"16\"><img src=\"" + prefix + "images/" + icon + "\" width=\"16\" height=\"16\" align=\"absbottom\" /></td>\r\n" +
                "<td class=\"stippel\"><a href=\"" + prefix + href + "\">" + text + "</a></td>\r\n<td>&nbsp;</td>\r\n</tr>");
        }

        /// <summary>
        /// Dashboard dropdown with one widget link per row of dsTabs, using its tab id and
        /// HTML-encoded tab name. This menu writes its own box markup instead of MenuBoxStart and
        /// MenuBoxEnd.
        /// </summary>
        private void WriteDashboardMenu(HtmlTextWriter writer, string prefix)
        {
            writer.Write("<li class=\"maindropdown\" data-type=\"dashboard\">" + MenuTitle(prefix, prefix + "Default.aspx", "wh-dashboard.png", "Dashboard") +
                "<div class=\"menubox\" style=\"display:none;\">\r\n" +
                "<table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"background-color:#fff\">\r\n<tr>\r\n<td>\r\n" +
                "<div style=\"overflow-y: auto;\">\r\n<table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" style=\"background-color:#fff\">\r\n<tr>\r\n<td valign=\"top\">\r\n" +
                "<table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n");
            foreach (DataRow tab in dsTabs.Rows)
            {
                writer.Write("\r\n<tr>\r\n<td align=\"left\" ><img src=\"" + prefix + "images/widget.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n" +
                    "<td align=\"left\" class=\"stippel\"><a href=\"" + prefix + "Default.aspx?tabid=" + tab["tabid"] + "\" >" + HttpUtility.HtmlEncode(tab["tabname"]) + "</a></td>\r\n</tr>\r\n");
            }
            writer.Write("\r\n</table>\r\n</td>\r\n</tr>\r\n</table>\r\n</div>\r\n</td>\r\n</tr>\r\n</table>\r\n</div>\r\n</li>\r\n");
        }

        /// <summary>
        /// Assets dropdown in two columns. The left has asset actions, domains and asset types; the
        /// right has agent, radar and SCCM links, asset groups, dynamic groups, IP locations and
        /// asset states. Sections after the first use bordered headers.
        /// </summary>
        private void WriteAssetsMenu(HtmlTextWriter writer, string prefix)
        {
            writer.Write("<li class=\"maindropdown\" data-type=\"assets\">" + MenuTitle(prefix, prefix + "Assets.aspx", "wh-asset.png", "Assets") + MenuBoxStart + "\r\n<td valign=\"top\">");
            if (HasRole(Permission.EditAssets))
            {
                writer.Write(Header("Assets", true) + SectionStart);
                WriteLinkRow(writer, prefix, "addtab.png", "editasset.aspx?new=1", "New Asset");
                WriteLinkRow(writer, prefix, "addloc.png", "Map.aspx?new=1", "New Location");
                // The link text closes the anchor that WriteLinkRow opened, adds the count from
                // reportamounts[7], and opens an empty anchor that WriteLinkRow's own closing tag
                // ends. This keeps the count outside the link.
                WriteLinkRow(writer, prefix, "report.png", "Report/report.aspx?det=web50nolocation&title=Assets%20without%20a%20location",
                    "Assets without a location</a>\r\n<span class=\"lgr\">(" + reportamounts[7] + ")</span><a>");
                WriteLinkRow(writer, prefix, "runreport.png", "AssetsImport.aspx", "Import Assets");
                WriteLinkRow(writer, prefix, "edit.png", "Assets.aspx?edit=1", "Mass Edit Assets");
                writer.Write(SectionEnd);
            }

            writer.Write("\r\n" + Header("Domains & Workgroups") +
                "<div id=\"domainsMenu\" class=\"assetMenuItem\">\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"padding:4px;\">\r\n");
            foreach (DataRow domain in dsdomains.Rows)
            {
                // The domain is URL-encoded once and used for both the filter parameter and the
                // report title. The display text goes through MakeTextok and then HTML encoding.
                string encodedDomain = HttpUtility.UrlEncode(domain["domain"].ToString());
                WriteCountRow(writer, prefix, "domain.gif", "Report/report.aspx?det=Web50getdomain&amp;@domain=" + encodedDomain + "&amp;title=Computers+in+" + encodedDomain,
                    HttpUtility.HtmlEncode(LS.General.MakeTextok(domain["domain"])), HttpUtility.HtmlEncode(domain["Total"]));
            }
            writer.Write("\r\n</table>\r\n</div>\r\n" + Header("Asset Types") +
                "<div id=\"assetTypesMenu\" class=\"assetMenuItem\">\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"padding:4px;\">\r\n");
            foreach (DataRow device in dsdevices.Rows)
            {
                WriteCountRow(writer, prefix, HttpUtility.HtmlEncode(device["Assettypeicon16"]),
                    "Report/report.aspx?det=Web50getdevicebytype&amp;title=All+" + HttpUtility.HtmlEncode(device["AssetTypename"].ToString().Replace(' ', '+')) +
                    "+assets&amp;@devicetype=" + HttpUtility.HtmlEncode(device["AssetType"]),
                    HttpUtility.HtmlEncode(device["AssetTypename"]), HttpUtility.HtmlEncode(device["Total"]));
            }
            writer.Write("\r\n</table>\r\n</div>\r\n</td>\r\n<td valign=\"top\" class=\"stipleft\">\r\n");

            // The agent section is the first header of the right column when shown. Without
            // Permission.LsAgent, the Asset Radar header becomes the first one and still draws its
            // border.
            if (HasRole(Permission.LsAgent))
            {
                writer.Write(Header("LsAgent", true) + SectionStart);
                WriteLinkRow(writer, prefix, "lsagent_asset16.png", "Assets/Echo/EchoAssets.aspx", "LsAgent Assets");
                writer.Write(SectionEnd);
            }
            if (HasRole(Permission.Scanning))
            {
                writer.Write(Header("Asset Radar") + SectionStart);
                WriteLinkRow(writer, prefix, "magnifier.png", "Report/report.aspx?det=web50repallassetsdetectedbyassetradar&title=Assets%3a+Detected+by+Asset+Radar", "Asset Radar Assets");
                writer.Write(SectionEnd + Header("SCCM") + SectionStart);
                WriteLinkRow(writer, prefix, "Sccm16.png", "Report/report.aspx?det=web50SccmAssets&title=SCCM+Assets", "SCCM Assets");
                writer.Write(SectionEnd);
            }

            writer.Write(" \r\n" + Header("Asset Groups") +
                "<div id=\"assetGroupsMenu\" class=\"assetMenuItem\" style=\"padding:4px;\">\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n");
            foreach (DataRow group in dsassetgroups.Rows)
            {
                WriteCountRow(writer, prefix, "tag_green.png",
                    "Report/report.aspx?det=web50getassetgroups&amp;@assetgroupid=" + HttpUtility.HtmlEncode(group["assetgroupid"]) + "&amp;title=Assets+in+" + HttpUtility.UrlEncode(group["assetgroup"].ToString()),
                    HttpUtility.HtmlEncode(group["assetgroup"]), group["Total"].ToString());
            }
            writer.Write("\r\n</table>\r\n</div>\r\n" + Header("Dynamic Groups") +
                "<div id=\"dynGroupsMenu\" class=\"assetMenuItem\" style=\"padding:4px;\">\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n");
            foreach (DataRow group in dsassetgroupsDynamic.Rows)
            {
                WriteCountRow(writer, prefix, "tag_green.png",
                    "Report/report.aspx?&det=dynamicGroup&@assetgroupid=" + HttpUtility.HtmlEncode(group["assetgroupid"]) + "&amp;title=Assets in " + HttpUtility.UrlEncode(group["assetgroup"].ToString()),
                    HttpUtility.HtmlEncode(group["assetgroup"]), null);
            }
            writer.Write("\r\n</table>\r\n</div>\r\n");

            // Runs IpLocationsQuery without parameters on every render of the menu. The result is
            // used only here.
            DataTable ipLocations = LS.DB.ExecuteDataset(IpLocationsQuery, true, new IDbDataParameter[0]);
            writer.Write("\r\n" + Header("IP Locations") + "<div id=\"ipLocationsMenu\" class=\"assetMenuItem\" style=\"padding:4px;\">\r\n");
            // Without any rows, only the header and an empty div are written.
            if (ipLocations.Rows.Count > 0)
            {
                writer.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n");
                foreach (DataRow location in ipLocations.Rows)
                {
                    string locationName = location["iplocation"].ToString();
                    // A location with an empty name is listed as "Undefined" and filters with an
                    // empty @iplocation value.
                    if (locationName == "")
                    {
                        WriteCountRow(writer, prefix, "network.gif", "Report/report.aspx?det=web50get1IPlocation&amp;@iplocation=&amp;title=Assets+in+IP+Location+Undefined",
                            "Undefined", location["Total"].ToString());
                    }
                    else
                    {
                        string encodedLocation = HttpUtility.UrlEncode(locationName);
                        WriteCountRow(writer, prefix, "network.gif", "Report/report.aspx?det=web50get1IPlocation&amp;@iplocation=" + encodedLocation + "&amp;title=Assets+in+IP+Location+" + encodedLocation,
                            HttpUtility.HtmlEncode(location["iplocation"]), location["Total"].ToString());
                    }
                }
                writer.Write("\r\n</table>\r\n");
            }
            writer.Write("\r\n</div>\r\n" + Header("Asset States") +
                "<div id=\"assetStatesMenu\" class=\"assetMenuItem\" style=\"padding:4px;\">\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n");
            foreach (DataRow state in dsstates.Rows)
            {
                // Parses each state's Total as an integer and skips states with 0 assets. A
                // non-numeric Total would throw here.
                if (int.Parse(state["Total"].ToString()) > 0)
                {
                    WriteCountRow(writer, prefix, "tag_purple.png",
                        "Report/report.aspx?det=Web50getdevicebystate&amp;title=All+" + HttpUtility.UrlEncode(state["Statename"].ToString()) + "+assets&amp;@state=" + HttpUtility.UrlEncode(state["State"].ToString()),
                        HttpUtility.HtmlEncode(state["Statename"]), HttpUtility.HtmlEncode(state["Total"]));
                }
            }
            writer.Write("\r\n</table>\r\n</div>\r\n</td>\r\n" + MenuBoxEnd);
        }

        /// <summary>
        /// Reports dropdown. Fixed links are followed by a search input and a scrolling list with
        /// one row per dsreports row. Create New Report and Database Documentation need the
        /// EditReports role.
        /// </summary>
        private void WriteReportsMenu(HtmlTextWriter writer, string prefix)
        {
            writer.Write("<li class=\"maindropdown\" data-type=\"reports\">" + MenuTitle(prefix, prefix + "Report/report.aspx?det=all", "wh-reports.png", "Reports") + MenuBoxStart +
                "\r\n<td valign=\"top\"><div style=\"padding-left:4px; padding-top:4px;\">\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n");
            WriteLinkRow(writer, prefix, "report.png", "Report/report.aspx?det=all", "View All Reports");
            if (HasRole(Permission.EditReports))
                WriteLinkRow(writer, prefix, "report_add.png", "Report/editreport.aspx", "Create New Report");
            WriteExternalRow(writer, prefix, "Download-icon.png", "http://www.vendor.example/forum/yaf_topics27.aspx", "Download More Reports");
            if (HasRole(Permission.EditReports))
                WriteLinkRow(writer, prefix, "database-info.png", "Report/DatabaseDocumentation.aspx", "Database Documentation");
            WriteLinkRow(writer, prefix, "history.png", "Report/history.aspx", "Configuration History");
            WriteLinkRow(writer, prefix, "clock.png", "Report/report.aspx?det=changes&amp;page=software", "Changes By Type");
            writer.Write("\r\n</table>\r\n<table border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n" +
                "<tr>\r\n<td class=\"stippel\" style=\"padding-top: 4px;\" >\r\n<label style=\"float: left;\">Search: </label>\r\n" +
                "<input type=\"text\" name=\"mainreportssearch\" id=\"mainreportssearch\" style=\"width: 270px;float: right;margin-right: 15px;\"/>\r\n</td>\r\n</tr>\r\n" +
                "<tr>\r\n<td style=\"padding-right: 0px; padding-top: 0px;\">\r\n<div id=\"reportsonmenu\" style=\"overflow-y: scroll; height: 450px; overflow-x: hidden;\">\r\n" +
                "<table class=\"widget2table\" id=\"mainreports\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" style=\"width: 330px;\">\r\n<tbody>\r\n");
            foreach (DataRow report in dsreports.Rows)
            {
                // The report query name and title are URL-encoded for the link. The title is
                // HTML-encoded for both the tooltip and the text, and the count is written as
                // stored.
                writer.Write("\r\n<tr>\r\n<td width=\"15\" align=\"left\" valign=\"middle\" ><img src=\"" + prefix + "images/repsm.gif\" width=\"10\" height=\"10\" hspace=\"2\" style=\"margin-bottom:2px\"/></td>\r\n" +
                    "<td align=\"left\" valign=\"bottom\" class=\"allreportstd\" style=\"text-overflow: ellipsis; overflow: hidden;\"><a title=\"" + HttpUtility.HtmlEncode(report["reporttitle"].ToString()) + " (" + report["Total"] + ")\" " +
                    "style=\"text-overflow: ellipsis; white-space: nowrap;\" href=\"" + prefix + "Report/report.aspx?det=" + HttpUtility.UrlEncode(report["Reportquery"].ToString()) +
                    "&amp;title=" + HttpUtility.UrlEncode(report["reporttitle"].ToString()) + "\">" + HttpUtility.HtmlEncode(report["reporttitle"]) + "</a>&nbsp;<span class=\"lgr\">(" + report["Total"] + ")</span></td>\r\n</tr>\r\n");
            }
            writer.Write("\r\n</tbody>\r\n</table>\r\n</div>\r\n</td>\r\n</tr>\r\n</table>\r\n</div></td>\r\n" + MenuBoxEnd);
        }

        /// <summary>
        /// Software dropdown. The left column covers Windows, Linux, Mac, license keys and
        /// anti-virus; the right covers operating systems, SQL servers and the optional
        /// organization and mail server lists. License editing, compliance and settings links each
        /// follow their own role.
        /// </summary>
        private void WriteSoftwareMenu(HtmlTextWriter writer, string prefix)
        {
            // The same Windows software report is the menu title link and the first row, so both
            // point to one URL.
            const string windowsSoftware = "Software/report.aspx?det=web50windowssoftware&title=Windows%20Software";
            writer.Write("\r\n<li class=\"maindropdown\">" + MenuTitle(prefix, prefix + windowsSoftware, "wh-software.png", "Software") + MenuBoxStart +
                "\r\n<td valign=\"top\">" + Header("Windows", true) + SectionStart);
            WriteLinkRow(writer, prefix, "software.png", windowsSoftware, "Windows Software");
            if (HasRole(Permission.SoftwareLicenses))
                WriteLinkRow(writer, prefix, "editlicense.png", "Software/licenses/softwarelicenses.aspx", "Edit Purchased Licenses");
            if (HasRole(Permission.LicenseCompliance))
                WriteLinkRow(writer, prefix, "license.png", "Software/licenses/licensecalc.aspx", "License Compliance");
            if (HasRole(Permission.Configuration))
                WriteLinkRow(writer, prefix, "activexsoft.png", "Software/Authorization", "Authorization");
            writer.Write(SectionEnd + Header("Linux") + SectionStart);
            WriteLinkRow(writer, prefix, "disc-blue-linux.png", "Software/report.aspx?det=web50linuxsoftwaretotal&title=Linux%20Software", "Linux Software");
            writer.Write(SectionEnd + Header("Apple Mac") + SectionStart);
            WriteLinkRow(writer, prefix, "disc-blue-mac.png", "Software/report.aspx?det=web50macsoftwaretotal&title=Apple%20Mac%20Software", " Apple Mac Software");
            writer.Write(SectionEnd);
            if (HasRole(Permission.LicenseKeys))
            {
                writer.Write(Header("License Keys") + SectionStart);
                WriteLinkRow(writer, prefix, "key.png", "Software/report.aspx?det=web50scannedlicensekeys&title=Scanned%20License%20Keys", "Scanned License Keys");
                // The key settings link needs LicenseKeySettings in addition to LicenseKeys,
                // because it sits inside the LicenseKeys block.
                if (HasRole(Permission.LicenseKeySettings))
                    WriteLinkRow(writer, prefix, "application_key.png", "Software/ProductKeys", "License Key Settings");
                writer.Write(SectionEnd);
            }
            writer.Write(Header("Anti-Virus") + SectionStart);
            WriteLinkRow(writer, prefix, "tick-shield.png", "Software/report.aspx?det=web50scannedantivirus&title=Scanned%20Anti-virus", "Scanned Anti-virus");
            if (HasRole(Permission.Configuration))
                WriteLinkRow(writer, prefix, "shield.png", "Software/Antivirus", "Anti-Virus Settings");
            writer.Write(SectionEnd + "\r\n</td>\r\n<td valign=\"top\" class=\"stipleft\">" + Header("Operating Systems", true) + SectionStart);
            WriteLinkRow(writer, prefix, "Windows16.png", "Software/report.aspx?det=web50scannedos&title=Scanned%20OS", "Scanned OS");
            if (HasRole(Permission.SoftwareLicenses))
                WriteLinkRow(writer, prefix, "editlicense.png", "Software/licenses/windowslicenses.aspx", "Edit Purchased Licenses");
            if (HasRole(Permission.LicenseCompliance))
                WriteLinkRow(writer, prefix, "license.png", "Software/licenses/licensecalcOS.aspx", "License Compliance");
            writer.Write(SectionEnd + Header("SQL Servers") + SectionStart);
            WriteLinkRow(writer, prefix, "sqlserver16.png", "Software/report.aspx?det=web50scannedqlservers&title=Scanned%20SQL%20Servers", "Scanned SQL Servers");
            if (HasRole(Permission.SoftwareLicenses))
                WriteLinkRow(writer, prefix, "editlicense.png", "Software/licenses/sqllicenses.aspx", "Edit Purchased Licenses");
            if (HasRole(Permission.LicenseCompliance))
                WriteLinkRow(writer, prefix, "license.png", "Software/licenses/licensecalcSQL.aspx", "License Compliance");
            writer.Write(SectionEnd);

            // The organization and server lists use the scrolling ListBoxStart and are left out
            // entirely when empty. SectionEnd closes the same div-and-table pair that ListBoxStart
            // opened.
            if (Office365Organizations.Count > 0)
            {
                writer.Write(Header("Office 365 Organizations") + ListBoxStart);
                foreach (var organization in Office365Organizations)
                {
                    WriteLinkRow(writer, prefix, "office365_16.png", "Software/OrganizationOffice365.aspx?tenantid=" + HttpUtility.UrlEncode(organization.TenantId.ToString()),
                        HttpUtility.HtmlEncode(organization.Displayname));
                }
                writer.Write(SectionEnd);
            }
            if (ExchangeServers.Count > 0)
            {
                writer.Write(Header("Exchange Servers") + ListBoxStart);
                foreach (var exchangeServer in ExchangeServers)
                {
                    // The asset id goes into the query string through HTML encoding only.
                    WriteLinkRow(writer, prefix, "exchange16.png", "AssetExchange.aspx?assetid=" + HttpUtility.HtmlEncode(exchangeServer.AssetId) + "&maindet=exchange&subdet=server",
                        HttpUtility.HtmlEncode(exchangeServer.Name));
                }
                writer.Write(SectionEnd);
            }
            writer.Write("\r\n</td>\r\n" + MenuBoxEnd);
        }

        /// <summary>
        /// Scanning dropdown. The left column holds options, data selection, Asset Radar and agent
        /// sections by role; the right column always holds scanning status and error counts from
        /// reportamounts indexes 0 to 6.
        /// </summary>
        private void WriteScanningMenu(HtmlTextWriter writer, string prefix)
        {
            // Users with the Scanning role get the scanning methods page as the menu title link.
            // Others get the report of assets scanned in the last seven days.
            string scanningHref = HasRole(Permission.Scanning)
                ? prefix + "Scanning/ScanningMethods/"
                : prefix + "Scanning/report.aspx?det=web50scannedinlast7days&title=Scanned+in+last+7+days";
            writer.Write("\r\n<li class=\"maindropdown\" id=\"scanningMenuItem\">" + MenuTitle(prefix, scanningHref, "wh-scanning.png", "Scanning") +
                "<div id=\"scanningmenubox\" class=\"menubox\" style=\"display:none;\">\r\n<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color:#fff\">\r\n<tr>\r\n<td valign=\"top\">\r\n");

            // The Scanning Options header appears when either role allows at least one of its two
            // rows.
            if (HasRole(Permission.Scanning) || HasRole(Permission.ScanningCredentials))
            {
                writer.Write(Header("Scanning Options") + SectionStart);
                if (HasRole(Permission.Scanning))
                    WriteSubmenuRow(writer, prefix, "scanningtargetsmenuitem", "magnifier.png", "Scanning/ScanningMethods/", "Scanning Targets", true);
                if (HasRole(Permission.ScanningCredentials))
                    WriteLinkRow(writer, prefix, "key.png", "Scanning/Credentials/", "Scanning Credentials");
                writer.Write(SectionEnd);
            }
            if (HasRole(Permission.ScanningSetup))
            {
                writer.Write(Header("Data Selection") + SectionStart);
                WriteLinkRow(writer, prefix, "magnifier_zoom_in.png", "Scanning/CustomScanning", "File &amp; Registry Scanning");
                WriteLinkRow(writer, prefix, "lastseen.png", "Scanning/Itemwaittime", "Scanned Item Interval");
                WriteLinkRow(writer, prefix, "performance.png", "Scanning/PerformanceScanning", "Performance Scanning");
                writer.Write(SectionEnd + Header("Custom OID Scanning") + SectionStart);
                WriteLinkRow(writer, prefix, "node-design.png", "Scanning/CustomOidScanning/", "OID Scanning Targets");
                WriteLinkRow(writer, prefix, "node.png", "Scanning/CustomOidScanning/MibBrowser.aspx", "MIB Importer");
                WriteLinkRow(writer, prefix, "nodes.png", "Scanning/CustomOidScanning/OidExplorer.aspx", "MIB Library");
                writer.Write(SectionEnd);
            }
            if (HasRole(Permission.Scanning))
            {
                // With one server the Asset Radar log links to that server by name; with more it
                // links to the all-servers report. For a single server "S1" this gives
                // det=...LogForServer, title=...For+Server+S1+ and @server=S1. This reads the
                // first scan server row, so at least one must exist.
                bool multipleServers = ScanServers.Rows.Count > 1;
                string logHref = "Scanning/report.aspx?det=web50AssetRadarLogFor" + HttpUtility.HtmlEncode(multipleServers ? "AllServers" : "Server") +
                    "&title=Asset+Radar+Log+For+" + (multipleServers ? "All+Servers" : "Server+" + HttpUtility.UrlEncode(ScanServers.Rows[0]["Servername"].ToString()) + "+") +
                    "&@server=" + (multipleServers ? "All+Scanservers" : HttpUtility.UrlEncode(ScanServers.Rows[0]["Servername"].ToString()));
                writer.Write(Header("Asset Radar") + SectionStart);
                WriteSubmenuRow(writer, prefix, "assetradarmenuitem", "magnifier.png", "Scanning/AssetRadar/", "Compatibility & Settings", true);
                WriteSubmenuRow(writer, prefix, "assetradarlogmenuitem", "report.png", logHref, "Asset Radar Logs", true);
                writer.Write(SectionEnd);
            }
            if (HasRole(Permission.LsAgent))
            {
                writer.Write(Header("LsAgent") + SectionStart);
                WriteLinkRow(writer, prefix, "lsagent16.png", "Scanning/Echo/", "LsAgent Scanning");
                WriteLinkRow(writer, prefix, "lsagent_gear16.png", "Scanning/Echo/CloudRelayConfiguration.aspx", "Cloud Relay Configuration");
                writer.Write(SectionEnd);
            }

            writer.Write("\r\n</td>\r\n<td valign=\"top\" class=\"stipleft\">\r\n" + Header("Scanning Status") + SectionStart);
            if (HasRole(Permission.Scanning))
                WriteLinkRow(writer, prefix, "queue.png", "Scanning/ScanningQueue", "Scanning Queue");
            // Each status row shows a count and links only when the count is non-zero. The two
            // "Scanned in" rows grey their zero text with an inline colour, while the error rows
            // use the lgr class.
            WriteScanReportRow(writer, prefix, "report.png", reportamounts[0], "web50scannedinlast7days", "Scanned in last 7 days", "style=\"color: #999;\"");
            WriteScanReportRow(writer, prefix, "report.png", reportamounts[1], "web50scannedinlast24hours", "Scanned in last 24 hours", "style=\"color: #999;\"");
            writer.Write(SectionEnd + Header("Scanning Errors") + SectionStart);
            WriteScanReportRow(writer, prefix, "bugsmall.png", reportamounts[2], "web50neverscannedOS", "Never scanned OS", "class=\"lgr\"");
            WriteScanReportRow(writer, prefix, "bugsmall.png", reportamounts[3], "web50dnserrors", "DNS errors", "class=\"lgr\"");
            WriteScanReportRow(writer, prefix, "bugsmall.png", reportamounts[4], "web50accessdeniederrors", "Access denied errors", "class=\"lgr\"");
            WriteScanReportRow(writer, prefix, "bugsmall.png", reportamounts[5], "web50offlineorfirewalled", "Offline or firewall errors", "class=\"lgr\"");
            WriteScanReportRow(writer, prefix, "bugsmall.png", reportamounts[6], "web50otherscanningerrors", "Other scanning errors", "class=\"lgr\"");
            writer.Write(SectionEnd + "\r\n</td>\r\n" + MenuBoxEnd + "\r\n");
        }

        /// <summary>
        /// Helpdesk dropdown. It has a search box, new-ticket and go-to links, ticket views and,
        /// when there are any, the last viewed tickets in an extra column. All labels go through
        /// Translate.
        /// </summary>
        private void WriteHelpdeskMenu(HtmlTextWriter writer, string prefix)
        {
            writer.Write("\r\n<li class=\"maindropdown\">\r\n" + MenuTitle(prefix, prefix + "helpdesk/", "headphones-white-16.png", Translate("Helpdesk")) + MenuBoxStart +
                "\r\n<td valign=\"top\" class=\"stipleft\">\r\n" + Header(Translate("Helpdesk Search")) + SectionStart +
                "\r\n<tr>\r\n<td style=\"position: relative;\">\r\n" +
                "<input type=\"text\" id=\"ticketsearchinmenu\" style=\"width: 150px; padding-right: 30px;\" class=\"stylish\"/>\r\n" +
                "<a id=\"ticketsearchbtninmenu\" style=\"float: right; margin-right: 7px; position: absolute; left: 132px; top: 4px; cursor: pointer;\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"" + prefix + "images/searchicon.png\" alt=\"\"></a>\r\n" +
                "<label id=\"ticketsearcherrinmenu\" style=\"display: none; padding: 3px 5px; color: #ff0000; position: absolute; top: 25px; left: 85px; background-color: #ffffff; border: solid 1px #cccccc; border-radius: 3px; box-shadow: 1px 1px 1px #aaa;\">" + Translate("Empty") + "!</label>\r\n" +
                "</td>\r\n</tr>\r\n" + SectionEnd + "\r\n" + Header(Translate("Helpdesk")) +
                "<div style=\"padding:4px; max-height: 500px; overflow-y: auto; overflow-x: hidden; padding-right: 20px;\">\r\n<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n");
            // The new-ticket link reuses the ticket id stored under "newticket" in the user's
            // session objects. It must be an int, or the cast throws.
            WriteLinkRow(writer, prefix, "startnew16.png",
                "helpdesk/NewTicket.aspx?tid=" + HttpUtility.HtmlEncode((int)LS.User.Current().SessionObjects["newticket"]), Translate("New Ticket"));
            writer.Write("\r\n<tr>\r\n<td width=\"16\"><img src=\"" + prefix + "images/layout--arrow.png\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n" +
                "<td class=\"stippel\"><a href=\"#\" id=\"gototicket\">" + Translate("Go To Ticket") + "</a></td>\r\n</tr>\r\n" +
                SectionEnd + "\r\n" + Header(Translate("View Tickets")) + SectionStart);

            // Non-agents get a single My Tickets link. Agents get one row per saved ticket tab
            // plus a New Tab link.
            if (!LS.User.Current().IsAgent())
            {
                WriteLinkRow(writer, prefix, "bookmark.png", "helpdesk/Tickets.aspx", Translate("My Tickets"));
            }
            else
            {
                // Enumerates the user's tabs while holding TabsLock, so other code that takes the
                // same lock cannot change the collection during the loop.
                lock (LS.User.Current().TabsLock)
                {
                    foreach (KeyValuePair<int, DataRow> tab in LS.User.Current().Tabs)
                    {
                        string filterId = tab.Value["filterid"].ToString();
                        // A filter id that is non-empty and numerically above zero gets the
                        // open-book icon. An empty filter id, or one of 0 or below, gets the plain
                        // bookmark. A non-empty value that is not a number would throw.
                        string icon = filterId != "" && int.Parse(filterId) > 0 ? "book-open-bookmark.png" : "bookmark.png";
                        // A stored title of "0" is shown as the translated "New tab"; any other
                        // title is HTML-encoded.
                        string title = tab.Value["title"].ToString() == "0" ? Translate("New tab") : HttpUtility.HtmlEncode(tab.Value["title"].ToString());
                        writer.Write("\r\n<tr class=\"hdfiltermenuitem\" data-id=\"" + tab.Key + "\">\r\n" +
                            "<td width=\"16\"><img width=\"16\" height=\"16\" src=\"" + prefix + "images/" + icon + "\" alt=\"\"/></td>\r\n" +
                            "<td class=\"stippel\"><a href=\"" + prefix + "helpdesk/Tickets.aspx?fid=" + tab.Key + "\">" + title + "</a></td>\r\n</tr>\r\n");
                    }
                }
                writer.Write("\r\n<tr>\r\n<td width=\"16\"><img width=\"11\" height=\"11\" src=\"" + prefix + "images/plus.png\" alt=\"\" style=\"margin-left: 2px;\"/></td>\r\n" +
                    "<td class=\"stippel\"><a class=\"newtablink\"href=\"" + prefix + "helpdesk/Tickets.aspx?newtab=1\">" + Translate("New Tab") + "</a></td>\r\n</tr>\r\n");
            }
            writer.Write(SectionEnd + "\r\n</td>\r\n");

            if (lasttickets.Count > 0)
            {
                writer.Write("\r\n<td valign=\"top\" class=\"stipleft\">\r\n<div class=\"menutopbox\" style=\"border-top:1px solid #CCCCCC; min-width: 115px;\">" + Translate("Last Viewed Tickets") + "</div>\r\n" + SectionStart);
                // Copies the keys into an array so each position can be paired with its ticket id.
                // The value at the same index is cast to a string array that holds the icon at 0
                // and the subject at 1.
                object[] ticketIds = new object[lasttickets.Keys.Count];
                lasttickets.Keys.CopyTo(ticketIds, 0);
                // Walks positions from last to first, so tickets appear in the reverse of their
                // stored order.
                for (int index = lasttickets.Keys.Count - 1; index > -1; index--)
                {
                    string[] ticket = (string[])lasttickets[index];
                    writer.Write("\r\n<tr>\r\n<td width=\"16\"><img width=\"16\" height=\"16\" src=\"" + prefix + "helpdesk/icons/" + ticket[0] + "\" alt=\"\"/></td>\r\n" +
                        "<td class=\"stippel\"><a style=\"display: block; white-space: nowrap; max-width:300px; *width: 300px; overflow: hidden; text-overflow: ellipsis;\" title=\"" + HttpUtility.HtmlEncode(ticket[1]) +
                        "\" href=\"" + prefix + "helpdesk/ticket.aspx?tid=" + ticketIds[index] + "\">#" + ticketIds[index] + ":&nbsp;" + HttpUtility.HtmlEncode(ticket[1]) + "</a></td>\r\n</tr>\r\n");
                }
                writer.Write(SectionEnd + "\r\n</td>\r\n");
            }
            writer.Write(MenuBoxEnd + "\r\n");
        }

        /// <summary>
        /// Calendar dropdown with four view links. New event is added only for the CalendarEdit
        /// role.
        /// </summary>
        private static void WriteCalendarMenu(HtmlTextWriter writer, string prefix)
        {
            writer.Write("\r\n<li class=\"maindropdown\">" + MenuTitle(prefix, prefix + "Calendar/Default.aspx", "wh-calendar.png", Translate("Calendar")) + MenuBoxStart +
                "\r\n<td valign=\"top\">\r\n" + SectionStart);
            WriteLinkRow(writer, prefix, "calendar_view_day.png", "Calendar/Default.aspx?view=agendaDay", Translate("Today"));
            WriteLinkRow(writer, prefix, "calendar_view_month.png", "Calendar/Default.aspx?view=agendaWeek", Translate("This week"));
            WriteLinkRow(writer, prefix, "calendar_view_month.png", "Calendar/Default.aspx?view=month", Translate("This month"));
            WriteLinkRow(writer, prefix, "cal.png", "Calendar/Default.aspx?view=list", Translate("Agenda"));
            if (HasRole(Permission.CalendarEdit))
                WriteLinkRow(writer, prefix, "cal_add.png", "Calendar/Default.aspx?new=1", Translate("New event"));
            writer.Write(SectionEnd + "\r\n</td>\r\n" + MenuBoxEnd + "\r\n");
        }

        /// <summary>
        /// Deployment dropdown with package, schedule and security links, followed by installer log
        /// links. Like the dashboard, it writes its own box markup.
        /// </summary>
        private void WriteDeploymentMenu(HtmlTextWriter writer, string prefix)
        {
            writer.Write("\r\n<li class=\"maindropdown\">" + MenuTitle(prefix, prefix + "deployment/", "wh-deployment.png", "Deployment") +
                "<div class=\"menubox\" style=\"display:none;\"><table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"background-color:#fff\">\r\n<tr>\r\n<td>\r\n" +
                "<table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" style=\"background-color:#fff\">\r\n<tr>\r\n<td valign=\"top\">\r\n" +
                "<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"background-color:#fff\" id=\"deploymentmenu\">\r\n");
            WriteLinkRow(writer, prefix, "package.png", "deployment/", "Installer Packages");
            WriteLinkRow(writer, prefix, "clock_yellow.png", "deployment/deploymentSchedules.aspx", "Scheduled Deployments");
            WriteLinkRow(writer, prefix, "lock.png", "deployment/packageshares.aspx", "Security Options");

            string logIcon = "<td width=\"16\" style=\"vertical-align: top;\"><img src=\"" + prefix + "images/serverlog.png\" width=\"16\" height=\"16\"/></td>\r\n";
            // Any server count other than one, including zero, lists one log link per server,
            // labelled with the server name. Exactly one server gives a single "Installer Logs"
            // link.
            if (ScanServers.Rows.Count != 1)
            {
                foreach (DataRow server in ScanServers.Rows)
                {
                    writer.Write("\r\n<tr>\r\n" + logIcon +
                        "<td class=\"stippel\" style=\"max-width: 150px;overflow: hidden;text-overflow: ellipsis\"><a href=\"" + prefix + "Report/report.aspx?det=web50deploymentLogs&title=" +
                        HttpUtility.UrlEncode("Installer Logs: " + server["ServerName"]) + "&@Servername=" + HttpUtility.UrlEncode(server["ServerName"].ToString()) + "\">" +
                        HttpUtility.HtmlEncode(server["ServerName"]) + "</a></td>\r\n</tr>\r\n");
                }
            }
            else
            {
                DataRow server = ScanServers.Rows[0];
                writer.Write("\r\n<tr>\r\n" + logIcon +
                    "<td class=\"stippel\"><a href=\"" + prefix + "Report/report.aspx?det=web50deploymentLogs&title=" + HttpUtility.UrlEncode("Installer Logs: " + server["ServerName"]) +
                    "&@Servername=" + HttpUtility.UrlEncode(server["ServerName"].ToString()) + "\">Installer Logs</a></td>\r\n</tr>\r\n");
            }
            writer.Write("\r\n</table>\r\n</td>\r\n</tr>\r\n</table>\r\n</td>\r\n</tr>\r\n</table>\r\n</div>\r\n</li>\r\n");
        }

        /// <summary>
        /// Configuration dropdown. The left column holds installation, helpdesk and security
        /// settings. The right holds scanning setup with server submenus, asset management, and
        /// reports and alerts.
        /// </summary>
        private void WriteConfigurationMenu(HtmlTextWriter writer, string prefix)
        {
            writer.Write("  <li class=\"maindropdown\" id=\"configMenuItem\">" + MenuTitle(prefix, prefix + "Configuration/", "wh-configuration.png", "Configuration") +
                "<div id=\"configmenubox\" class=\"menubox\" style=\"display:none;\">\r\n<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color:#fff\">\r\n<tr>\r\n<td valign=\"top\">\r\n" +
                Header("Installation Settings", true) + SectionStart);
            WriteLinkRow(writer, prefix, "license_key.png", "Configuration", "Your Ralvorix License");
            // The cloud platform link is hidden when the application flag "HideCloudTab" is true.
            // The flag must be present as a bool, or the cast fails.
            if (!(bool)Application["HideCloudTab"])
                WriteLinkRow(writer, prefix, "Cloud-Scanning-Icon-48x48.png", "Configuration/ITAssetDataPlatform", HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatform));
            writer.Write(SectionEnd);

            writer.Write(Header("Helpdesk Settings ") + SectionStart);
            WriteLinkRow(writer, prefix, "bank--pencil.png", "configuration/MainPage", "News Page");
            WriteLinkRow(writer, prefix, "setup.png", "configuration/HelpdeskSetup", "General Settings");
            WriteLinkRow(writer, prefix, "email_edit.png", "configuration/HelpdeskEmail", "E-mail Settings");
            WriteLinkRow(writer, prefix, "layout.png", "configuration/TicketContent", "Ticket Content");
            WriteLinkRow(writer, prefix, "palette.png", "configuration/HelpdeskLook", " Look &amp; Feel");
            WriteLinkRow(writer, prefix, "multigear.png", "configuration/Api/HelpdeskApi.aspx", "Ticket API");
            // These rows pass anchor ids, tickettransfer, translations and a1, so the anchors can
            // be found by id.
            WriteLinkRow(writer, prefix, "link-comp.png", "configuration/TicketTransfer/TicketTransfer.aspx", "Import Tickets", "tickettransfer");
            WriteLinkRow(writer, prefix, "translate.png", "configuration/Translations/Translations.aspx", "Translations", "translations");
            writer.Write(SectionEnd);

            writer.Write(Header("Security Settings") + SectionStart);
            WriteLinkRow(writer, prefix, "user2.png", "configuration/HelpdeskUsers", "User Access &amp; Roles");
            WriteLinkRow(writer, prefix, "page_white_world.png", "configuration/WebUsers", "Website Settings");
            WriteLinkRow(writer, prefix, "shield.png", "configuration/PrivacyOptions", "Privacy Settings");
            writer.Write(SectionEnd + "\r\n</td>\r\n<td valign=\"top\" class=\"stipleft\">\r\n" + Header("Scanning Setup", true) + SectionStart);
            WriteSubmenuRow(writer, prefix, "serveroptionsmenuitem", "server.png", "Configuration/ServerOptions/", "Server Options", true);
            WriteSubmenuRow(writer, prefix, "serverlogmenuitem", "serverlog.png", "Configuration/ServerLog/", "Server Log", true);
            if (HasRole(Permission.DatabaseOptions))
                WriteLinkRow(writer, prefix, "database.png", "Configuration/DatabaseOptions/", "Database Tables");
            writer.Write(SectionEnd);

            writer.Write(Header("Asset Management") + SectionStart);
            WriteLinkRow(writer, prefix, "tag_green.png", "configuration/AssetGroups", "Asset Groups");
            WriteLinkRow(writer, prefix, "page_white_wrench.png", "Configuration/AssetPages", "Asset Pages");
            WriteLinkRow(writer, prefix, "user.png", "Configuration/UserPages", "User Pages");
            WriteLinkRow(writer, prefix, "mapping.png", "Configuration/AssetMapping", "Asset Mapping");
            WriteLinkRow(writer, prefix, "relationalmapping.png", "Configuration/RelationalMapping/", "Relational Mapping", "a1");
            WriteLinkRow(writer, prefix, "widget.png", "Configuration/Widgets", "Widgets");
            writer.Write(SectionEnd);

            writer.Write(Header("Reports &amp; Alerts") + SectionStart);
            WriteLinkRow(writer, prefix, "alertreport.png", "configuration/Reports", "Report Options");
            WriteSubmenuRow(writer, prefix, "Emailalertsmenuitem", "email_error.png", "Configuration/Emailalerts", "Email Alerts", true);
            // In-app notifications pass withArrow false and never show an arrow, while Email
            // Alerts can open its server table.
            WriteSubmenuRow(writer, prefix, "Notificationsmenuitem", "bell_bright.png", "Configuration/Notifications", "In-app Notifications", false);
            writer.Write(SectionEnd + "\r\n</td>\r\n" + MenuBoxEnd);
        }

        /// <summary>
        /// Community dropdown of external links that open in new windows, with its own box markup.
        /// It is written for every user.
        /// </summary>
        private static void WriteCommunityMenu(HtmlTextWriter writer, string prefix)
        {
            writer.Write("\r\n\r\n<li class=\"maindropdown\"><a href=\"http://www.vendor.example/forum/\" target=\"_blank\"><span class=\"wspan\"><img src=\"" + prefix +
                "images/Community.png\" width=\"12\" height=\"12\" border=\"0\" style=\"margin-right:4px;vertical-align: middle;\"/>Community</span></a>\r\n" +
                "<div class=\"menubox\" style=\"display:none;\"><table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"background-color:#fff\">\r\n<tr>\r\n<td>\r\n" +
                "<table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" style=\"background-color:#fff\">\r\n<tr>\r\n<td valign=\"top\">\r\n" +
                "<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"background-color:#fff\">\r\n");
            WriteExternalRow(writer, prefix, "community2.png", "http://www.vendor.example/kb/", "Knowledgebase");
            WriteExternalRow(writer, prefix, "community2.png", "http://www.vendor.example/forum", "Forum");
            WriteExternalRow(writer, prefix, "community2.png", "http://www.vendor.example/forum/yaf_topics27.aspx", "Report Center");
            WriteExternalRow(writer, prefix, "community2.png", "http://www.vendor.example/forum/yaf_topics28.aspx", "Installer Packages");
            WriteExternalRow(writer, prefix, "community2.png", "http://www.vendor.example/forum/yaf_topics29.aspx", "Custom actions");
            writer.Write("\r\n</table>\r\n</td>\r\n</tr>\r\n</table></td></tr></table>\r\n</div>\r\n</li>");
        }
    }
}
