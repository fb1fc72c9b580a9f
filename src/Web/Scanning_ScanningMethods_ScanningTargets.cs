/*
 * Renders the scanning-targets page by hand, writing straight to the response writer. The output
 * has three parts: a jQuery startup script that refocuses the active filter and sets the paging
 * counters, a two-row table header with column titles and filter controls, and one table row per
 * DataRow in Targets. For each row, WriteTargetRow picks a row class. It then calls
 * DescribeTarget, which fills a TargetCells bag with pre-encoded HTML fragments and link
 * parameters for that target type, and WriteTargetCells writes those fragments in fixed column
 * order around the shared cells. Paging values (page, amount), filter values (selected, enabled,
 * type, target, description), Scanserver and Targets are members of this partial class and must be
 * set before Render runs.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using LS;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using TargetType = LS.Enums.ScanningTargetType;

public partial class Scanning_ScanningMethods_ScanningTargets : System.Web.UI.Page
{
    /// <summary>
    /// Rows per page. The script's counters assume Targets holds one page, so page 2 reports a
    /// range starting at 201.
    /// </summary>
    private const int PageSize = 100;
    private const string ScheduleStyle = "height:100%;";
    /// <summary>
    /// Applied to options cells. EmptyOptionsCell stands in for types that have no options link.
    /// </summary>
    private const string OptionsStyle = "height:100%; *width:250px;";
    /// <summary>
    /// Placeholder that keeps the row at the same cell count as the header when a type has no
    /// options link.
    /// </summary>
    private const string EmptyOptionsCell = "<td class=\"lock\">&nbsp;</td>";
    /// <summary>
    /// Relative path used by two links instead of the PathPrefix-based path; it resolves against
    /// this page's own URL.
    /// </summary>
    private const string RelativeExpandImage = "../../images/expand.gif";

    /// <summary>
    /// Per-row bag filled by DescribeTarget and read by WriteTargetCells. Its string fields are
    /// written verbatim, so each must already be encoded for the place it lands.
    /// </summary>
    private sealed class TargetCells
    {
        /// <summary>
        /// Only the opening td tag. WriteTargetCells writes the cell's content and the closing tag.
        /// </summary>
        public string ScanNowCell;
        /// <summary>
        /// Value of the type= parameter in the scan-now and edit links. It defaults to the encoded
        /// Targettype column.
        /// </summary>
        public string ScanType;
        /// <summary>
        /// Identifier sent as UniqueInfo in the Scan now link.
        /// </summary>
        public string ScanInfo;
        /// <summary>
        /// Content of the hidden uniInfo cell of the row.
        /// </summary>
        public string HiddenInfo;
        /// <summary>
        /// UniqueInfo value of the edit link. For domains this is three parts joined by '|||'.
        /// </summary>
        public string EditInfo;
        /// <summary>
        /// Appended after "checkenabled" on the Enabled checkbox, including its own leading space.
        /// It is empty when no type-specific class applies.
        /// </summary>
        public string EnabledClass;
        public string IconCell;
        public string TargetHtml;
        public string ScheduleCells;
        /// <summary>
        /// When true and ErrorText is non-empty, the last-scan text is shown in red.
        /// </summary>
        public bool MarkErrors;
        /// <summary>
        /// When true, a failure while formatting LastScanned yields an empty cell instead of an
        /// exception.
        /// </summary>
        public bool IgnoreDateErrors;
    }

    /// <summary>
    /// Replaces normal control rendering with direct writes. The order matters: WriteTableHead
    /// leaves table and tbody open, the row loop fills them, and the final write closes them.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        // Computed once and passed down, so every image and link path in the table shares the same
        // prefix.
        string prefix = LS.General.PathPrefix();
        WriteScript(writer);
        WriteTableHead(writer, prefix);
        foreach (DataRow row in Targets.Rows)
        {
            WriteTargetRow(writer, row, prefix);
        }
        writer.Write("\r\n    </tbody>\r\n</table>");
    }

    private void WriteScript(HtmlTextWriter writer)
    {
        // selected is concatenated into the selector. Focus only lands when it matches a suffix of
        // a filter id written in WriteTableHead (1 to 4). For any other value the undefined check
        // below skips the caret logic.
        string filter = "$('#scanningtargetfilter" + selected + "')";

        writer.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n");
        writer.Write("        " + filter + ".focus();\r\n");
        writer.Write("        if (" + filter + ".get(0) != undefined) {\r\n");
        writer.Write("            if (" + filter + ".get(0).setSelectionRange) {\r\n");
        // Setting the range past the end of the text puts the caret at the end. Browsers without
        // setSelectionRange instead reassign the value to themselves.
        writer.Write("                var len = " + filter + ".val().length * 2;\r\n");
        writer.Write("                " + filter + ".get(0).setSelectionRange(len, len);\r\n");
        writer.Write("            } else {\r\n");
        writer.Write("                " + filter + ".val(" + filter + ".val());\r\n");
        writer.Write("            }\r\n        }\r\n\r\n        ");
        // Previous link is hidden on the first page, page 0.
        writer.Write(page > 0
            ? "$('.prevtargetpage').removeClass('notshown'); "
            : "$('.prevtargetpage').addClass('notshown');");
        writer.Write("\r\n        $('.targetsshown').html('");
        // Shown range: page 1 with 37 rows writes "101 - 137". With no rows on page 0 it writes "1
        // - 0".
        writer.Write(page * PageSize + 1);
        writer.Write(" - ");
        writer.Write(page * PageSize + Targets.Rows.Count);
        writer.Write(" of ");
        writer.Write(amount);
        writer.Write(" shown');\r\n        ");
        // Next link is shown only while rows remain past this page. For example, amount 250 on
        // page 1 with 100 rows gives 250 > 200, so it shows.
        writer.Write(amount > page * PageSize + Targets.Rows.Count
            ? "$('.nexttargettpage').removeClass('notshown');"
            : "$('.nexttargettpage').addClass('notshown');");
        // The whole counter is hidden when all targets fit on one page, that is when amount is 100
        // or less.
        writer.Write(amount < PageSize + 1
            ? "\r\n            $('.targetsshown').parent().hide();\r\n        "
            : "\r\n            $('.targetsshown').parent().show();\r\n        ");
        writer.Write("\r\n    });\r\n    \r\n</script>\r\n\r\n");
        // Clips the Description column at 500px with an ellipsis. The class matches the
        // description cell written for each row.
        writer.Write("<style type=\"text/css\">\r\n    .Description {\r\n        max-width: 500px;\r\n        overflow: hidden;\r\n        text-overflow: ellipsis;\r\n    }\r\n</style>\r\n\r\n");
    }

    /// <summary>
    /// Writes two header rows of 14 cells each, matching the 13 cells from WriteTargetCells plus
    /// the error cell. In the title row, rel values 1 to 6 mark the clickable titles. The filter
    /// row's controls carry the same rel as the title they sit under, and their ids end in that
    /// number. The method ends with tbody still open.
    /// </summary>
    private void WriteTableHead(HtmlTextWriter writer, string prefix)
    {
        writer.Write("<table id=\"actaddscanningtarget\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable\" style=\"*table-layout: fixed;\">\r\n");
        writer.Write("    <thead>\r\n        <tr class=\"targetssortrow\">\r\n");
        writer.Write("            <th style=\"*width:100px;\">Quick scan</th>\r\n");
        writer.Write("            <th class=\"dummy\"></th>\r\n            <th class=\"dummy\"></th>\r\n");
        writer.Write("            <th style=\"*width:50px; cursor: pointer;\" rel=\"1\">Enabled</th>\r\n");
        writer.Write("            <th style=\"*width:20px;\">&nbsp;</th>\r\n");
        writer.Write("            <th style=\"*width:150px; cursor: pointer;\" rel=\"2\">Scan type</th>\r\n");
        writer.Write("            <th style=\"*width:150px; cursor: pointer;\" rel=\"3\">Target</th>\r\n");
        writer.Write("            <th width=\"150\" style=\"cursor: pointer;\" rel=\"4\">Description</th>\r\n");
        writer.Write("            <th style=\"*width:200px;\">Schedule</th>\r\n");
        writer.Write("            <th style=\"*width:250px;\">Options</th>\r\n");
        writer.Write("            <th style=\"*width:100px; cursor: pointer;\" rel=\"5\">Last scan</th>\r\n");
        writer.Write("            <th width=\"16\"></th>\r\n            <th width=\"16\"></th>\r\n");
        writer.Write("            <th style=\"cursor: pointer;\" rel=\"6\">Error</th>  \r\n        </tr>\r\n");

        writer.Write("        <tr>\r\n            <th></th>\r\n            <th class=\"dummy\"></th>\r\n            <th class=\"dummy\"></th>\r\n");
        writer.Write("            <th>\r\n                <select id=\"scanningtargetfilter1\" rel=\"1\">\r\n");
        // enabled of -1, 1 or 0 preselects All, Enabled or Disabled. Any other value preselects
        // nothing, so the browser shows the first option.
        WriteFilterOption(writer, "-1", enabled == -1, "All");
        WriteFilterOption(writer, "1", enabled == 1, "Enabled");
        WriteFilterOption(writer, "0", enabled == 0, "Disabled");
        writer.Write("                </select>\r\n            </th>\r\n            <th>&nbsp;</th>\r\n");

        writer.Write("            <th>\r\n                <select id=\"scanningtargetfilter2\" rel=\"2\">\r\n");
        writer.Write("                    <option value=\"-1\">All</option>\r\n");
        // Type options ordered alphabetically by label. Value is compared with the type member to
        // mark the current choice as selected.
        var typeFilters = new[]
        {
            new { Value = 8, Icon = "ou.gif", Label = "Active Directory Computer Path" },
            new { Value = 1, Icon = "domain.gif", Label = "Active Directory Domain" },
            new { Value = 11, Icon = "event.png", Label = "Active Directory Path(Eventlog only)" },
            new { Value = 9, Icon = "user.png", Label = "Active Directory User/Group Path" },
            new { Value = 17, Icon = "AirWatch16.png", Label = "AirWatch" },
            new { Value = 5, Icon = "hub_16.png", Label = "Asset Types" },
            new { Value = 12, Icon = "aws16.png", Label = "AWS Regions" },
            new { Value = 14, Icon = "azure16.png", Label = "Azure" },
            new { Value = 16, Icon = "ChromeOs16.png", Label = "Chrome OS" },
            new { Value = 15, Icon = "intune16.png", Label = "Intune" },
            new { Value = 3, Icon = "network.gif", Label = "IP Ranges" },
            new { Value = 13, Icon = "office365_16.png", Label = "Office 365" },
            new { Value = 6, Icon = "report.png", Label = "Reports" },
            new { Value = 18, Icon = "sccm16.png", Label = "SCCM" },
            new { Value = 7, Icon = "cok.png", Label = "Windows Computers" },
            new { Value = 10, Icon = "event.png", Label = "Windows Computers (Eventlog only)" },
            new { Value = 2, Icon = "workgroup.png", Label = "Workgroups" }
        };
        foreach (var option in typeFilters)
        {
            // The label is raw markup with an icon image, which WriteFilterOption writes without
            // encoding.
            string label = "<img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/" + option.Icon + "\" width=\"16\" height=\"16\"/>" + option.Label;
            WriteFilterOption(writer, option.Value.ToString(), type == option.Value, label);
        }
        writer.Write("                </select>\r\n            </th>\r\n");

        // The text filters echo the current target and description HTML-encoded, so quotes or
        // angle brackets in them stay inside the value attribute.
        writer.Write("            <th><input type=\"text\"  id=\"scanningtargetfilter3\" class=\"filtercol\" value=\"");
        writer.Write(HttpUtility.HtmlEncode(target));
        writer.Write("\" rel=\"3\"/></th>\r\n");
        writer.Write("            <th width=\"150\"><input type=\"text\"  id=\"scanningtargetfilter4\" class=\"filtercol\" value=\"");
        writer.Write(HttpUtility.HtmlEncode(description));
        writer.Write("\" rel=\"4\"/></th>\r\n");
        writer.Write("            <th></th>\r\n            <th></th>\r\n            <th></th>\r\n");
        writer.Write("            <th width=\"16\"></th>\r\n            <th width=\"16\"></th>\r\n            <th></th>  \r\n");
        writer.Write("        </tr>\r\n    </thead>\r\n    <tbody>  \r\n        ");
    }

    /// <summary>
    /// value and label are written as given. Every caller passes fixed strings, numbers, or markup
    /// built from constants and prefix.
    /// </summary>
    private static void WriteFilterOption(HtmlTextWriter writer, string value, bool isSelected, string label)
    {
        writer.Write("                    <option value=\"" + value + "\" " + Selected(isSelected) + ">" + label + "</option>\r\n");
    }

    /// <summary>
    /// An unselected option gets an empty string, which leaves a harmless double space in the tag.
    /// </summary>
    private static string Selected(bool isSelected)
    {
        return isSelected ? "selected=\"selected\"" : "";
    }

    /// <summary>
    /// Opens the tr with the raw Targettype as rel and adds a class for some types. A background
    /// tint is added for gated types. Type-specific cells are written next, and the error cell and
    /// closing tr are always written, even when DescribeTarget returns null.
    /// </summary>
    private void WriteTargetRow(HtmlTextWriter writer, DataRow row, string prefix)
    {
        // This is an unboxing cast, so the column must hold a value boxed as the enum's underlying
        // type. DBNull throws here.
        TargetType targetType = (TargetType)row["Targettype"];

        writer.Write("\r\n            <tr rel=\"" + row["Targettype"].ToString() + "\" ");
        // AssetGroup, AssetType and Report rows share one class. WindowsComputer and AdUserPath
        // get their own classes, and all other types get none.
        if (targetType == TargetType.AssetGroup || targetType == TargetType.AssetType || targetType == TargetType.Report)
        {
            writer.Write("class=\"assetgroups\"");
        }
        else if (targetType == TargetType.WindowsComputer)
        {
            writer.Write("class=\"computerscanning\"");
        }
        else if (targetType == TargetType.AdUserPath)
        {
            writer.Write("class=\"eventlogscanning\"");
        }
        // The tint applies only when both hold: HasAccessToFeatures() returns false and the type
        // is in FeatureGatedTargets.
        if (!LsLicense.HasAccessToFeatures() && FeatureGatedTargets.Contains(targetType))
        {
            writer.Write("style=\"background-color: #B5CCD6;\"");
        }
        writer.Write(">\r\n                ");

        // Returns null for types without a case in DescribeTarget. Such rows then hold only the
        // error cell.
        TargetCells cells = DescribeTarget(row, prefix, targetType);
        if (cells != null)
        {
            WriteTargetCells(writer, row, prefix, cells);
        }

        writer.Write("\r\n                <td class=\"lock errortext\" style=\"color:red;padding: 0;\">");
        // DBNull also yields "" through ToString. Non-empty text is HTML-encoded and followed by a
        // space.
        string errorText = row["ErrorText"].ToString();
        if (errorText != "")
        {
            writer.Write(HttpUtility.HtmlEncode(errorText) + " ");
        }
        writer.Write("</td>\r\n            </tr>\r\n        ");
    }

    /// <summary>
    /// Writes 13 cells in header order, from Quick scan through the delete link. WriteTargetRow
    /// adds the error cell after them.
    /// </summary>
    private void WriteTargetCells(HtmlTextWriter writer, DataRow row, string prefix, TargetCells cells)
    {
        // Scanserver is URL-encoded here for link queries and HTML-encoded separately for the
        // ScanServer cell.
        string server = HttpUtility.UrlEncode(Scanserver);
        // Base URL shared by the Scan now and edit links. Each link appends its own action name.
        string actions = prefix + "Scanning/ScanningMethods/ScanningServerActions.aspx?action=";

        writer.Write(cells.ScanNowCell);
        // When ConvertBoolean reads ScanNow as true, a queue label replaces the Scan now link.
        if (ConvertBoolean(row["ScanNow"].ToString()))
        {
            writer.Write("\r\n                    <span class=\"lastScan\" >In scanning queue</span>\r\n                ");
        }
        else
        {
            // ConvertDisabled receives the Enabled column text, and its output is placed inside
            // the anchor tag alongside the other attributes.
            writer.Write("\r\n                    <a class=\"btn scannow scanbtn\" href=\"" + actions + "scantargetnow&amp;type=" + cells.ScanType
                + "&amp;UniqueInfo=" + cells.ScanInfo + "&amp;Servername=" + server + "\" "
                + ConvertDisabled(row["Enabled"].ToString()) + "><img src=\"" + prefix
                + "images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                ");
        }
        // Closes the td opened by cells.ScanNowCell.
        writer.Write("</td>\r\n");

        writer.Write("                <td class=\"dummy\" axis=\"ScanServer\" >" + HttpUtility.HtmlEncode(Scanserver) + "</td>\r\n");
        writer.Write("                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\">" + cells.HiddenInfo + "</td>\r\n");
        // EnabledClass carries its own leading space. For example, it yields class "checkenabled
        // workgroupscanningenabled".
        writer.Write("                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled" + cells.EnabledClass
            + "\" name=\"chkEnabled\" " + ConvertChecked(row["Enabled"].ToString()) + " /></td>\r\n");
        writer.Write("                " + cells.IconCell + "\r\n");
        // This cell sits under the "Scan type" header and shows the encoded stnm column.
        writer.Write("                <td class=\"lock\" axis=\"TargetName\">" + HttpUtility.HtmlEncode(row["stnm"].ToString()) + "</td>\r\n");
        // Written unencoded, because DescribeTarget already encoded every column value it put into
        // TargetHtml.
        writer.Write("                <td class=\"lock Targets\">" + cells.TargetHtml + "</td>\r\n");
        writer.Write("                <td class=\"lock Description\">" + HttpUtility.HtmlEncode(row["Description"].ToString()) + "</td>\r\n");
        // Supplies two cells, the Schedule cell and the Options cell.
        writer.Write("                " + cells.ScheduleCells + "\r\n");

        // Red text needs both conditions. An IP range row with an error stays black because its
        // MarkErrors is false.
        bool showError = cells.MarkErrors && row["ErrorText"].ToString() != "";
        // Types that keep the default IgnoreDateErrors go through TryFormatLastScanned and get an
        // empty cell on failure. The domain, workgroup, IP range and asset types set it false, so
        // for them a bad value throws out of Render.
        string lastScanned = cells.IgnoreDateErrors ? TryFormatLastScanned(row) : FormatLastScanned(row);
        writer.Write("                <td class=\"lock lastscanned\"><span class=\"lastScan\" " + (showError ? "style=\"color:red;\"" : "") + ">"
            + HttpUtility.HtmlEncode(lastScanned) + "</span></td>\r\n");

        // EditInfo goes into the query as DescribeTarget built it. No further encoding happens
        // here.
        writer.Write("                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"" + actions + "actEditScanTarget&amp;type=" + cells.ScanType
            + "&UniqueInfo=" + cells.EditInfo + "&amp;Servername=" + server
            + "\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\"><img src=\"" + prefix + "images/edit.png\" /></a></td>\r\n");
        // Final cell before the error cell. Unlike the edit link, the delete anchor carries no
        // per-row URL.
        writer.Write("                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" class=\"table-action-deletelink\"><img src=\""
            + prefix + "images/delete16.png\" /></a></td>");
    }

    /// <summary>
    /// Builds the TargetCells for one row according to its type. Each case sets the scan-now td,
    /// the three identifiers, the icon, the target markup and the two schedule/options cells, and
    /// may override the defaults set first. Types with no case return null.
    /// </summary>
    private TargetCells DescribeTarget(DataRow row, string prefix, TargetType targetType)
    {
        string schedulePage = prefix + "Scanning/ScanningMethods/ShowSchedule.aspx?type=";
        string optionsPage = prefix + "Scanning/ScanningMethods/ShowOptions.aspx?type=";
        string expand = prefix + "images/expand.gif";
        string server = HttpUtility.UrlEncode(Scanserver);

        TargetCells cells = new TargetCells();
        // Uses the object overload, which encodes the value's string form, for example "3".
        cells.ScanType = HttpUtility.HtmlEncode(row["Targettype"]);
        cells.EnabledClass = "";
        // Defaults: errors shown in red and date errors swallowed. Several cases override one or
        // both.
        cells.MarkErrors = true;
        cells.IgnoreDateErrors = true;

        switch (targetType)
        {
            case TargetType.ActiveDirectoryDomain:
            {
                // Encoded once and reused in the scan, hidden and edit values.
                string domainId = Encode(row, "AsDomainId");
                // The NetBIOS name is URL-encoded and then HTML-encoded, so it can sit in both the
                // hidden cell and the link query.
                string netbios = HttpUtility.HtmlEncode(HttpUtility.UrlEncode(row["Netbiosname"].ToString()));
                cells.ScanNowCell = "<td class=\"lock activescanningnow scannowtd\" width=\"100\">";
                cells.ScanInfo = domainId;
                // Joins domain name, NetBIOS name and domain id with '|||'. For example,
                // corp.local, CORP and 4 give "corp.local|||CORP|||4".
                cells.HiddenInfo = HttpUtility.HtmlEncode(HttpUtility.UrlEncode(row["Domainname"].ToString())) + "|||" + netbios + "|||" + domainId;
                // Same three parts as the hidden cell, but the domain name is only URL-encoded.
                cells.EditInfo = HttpUtility.UrlEncode(row["Domainname"].ToString()) + "|||" + netbios + "|||" + domainId;
                cells.EnabledClass = " activescanningenabled";
                cells.IconCell = IconCell(" class=\"lock\" ", prefix + "images/domain.gif");
                cells.TargetHtml = NamedTarget(row, "Domainname");
                // Domains show a fixed "Active scanning" label instead of a schedule link. The
                // options link carries the domain, NetBIOS name and domain id.
                cells.ScheduleCells = "<td class=\"lock\">Active scanning</td>"
                    + PlainCell(OptionsStyle, DetailsLink(optionsPage + "ActiveScanning&amp;servername=" + server
                        + "&amp;Domain=" + Encode(row, "Domainname") + "|||" + Encode(row, "Netbiosname")
                        + "&amp;AsDomainId=" + domainId, "ShowIPOptions", expand, "Show options"));
                cells.IgnoreDateErrors = false;
                break;
            }
            case TargetType.Workgroup:
            {
                string workgroup = Encode(row, "Workgroup");
                cells.ScanNowCell = ScanNowCell("lock workgroupnow scannowtd");
                cells.ScanInfo = workgroup;
                cells.HiddenInfo = workgroup;
                // The edit value is URL-encoded. The other three uses take the HTML-encoded form.
                cells.EditInfo = HttpUtility.UrlEncode(row["Workgroup"].ToString());
                cells.EnabledClass = " workgroupscanningenabled";
                cells.IconCell = IconCell("", prefix + "images/workgroup.png");
                cells.TargetHtml = workgroup;
                // Fixed "Autoscan" label followed by an empty options cell.
                cells.ScheduleCells = "<td class=\"lock\">Autoscan</td><td class=\"lock\"></td>";
                cells.IgnoreDateErrors = false;
                break;
            }
            case TargetType.IpRange:
            {
                string rangeId = Encode(row, "IprangeID");
                string range = Encode(row, "Ipstart") + "-" + Encode(row, "Ipend");
                // One query string serves both the schedule link and the options link.
                string rangeQuery = "IPrange&amp;servername=" + server + "&amp;IprangeID=" + rangeId;
                cells.ScanNowCell = ScanNowCell("lock iprangenow scannowtd");
                cells.ScanInfo = rangeId;
                cells.HiddenInfo = range;
                cells.EditInfo = range;
                cells.EnabledClass = " iprangescanningenabled";
                cells.IconCell = IconCell("", prefix + "images/network.gif");
                cells.TargetHtml = IpRangeTarget(row, prefix);
                cells.ScheduleCells = PlainCell(ScheduleStyle, DetailsLink(schedulePage + rangeQuery, "ShowIPSchedule", expand, "Show schedule"))
                    + PlainCell(OptionsStyle, DetailsLink(optionsPage + rangeQuery, "ShowIPOptions", expand, "Show options"));
                cells.MarkErrors = false;
                cells.IgnoreDateErrors = false;
                break;
            }
            // The three asset types share their identifiers and their schedule/options links. They
            // differ only in scan-now class, enabled class, icon and target link.
            case TargetType.AssetGroup:
            case TargetType.AssetType:
            case TargetType.Report:
            {
                string scanId = Encode(row, "AssetGroupScanID");
                // at=1 and both ids go to both the schedule page and the options page.
                string groupQuery = "AssetGroup&amp;at=1&amp;AssetGroupScanID=" + scanId + "&amp;AssetGroupID=" + Encode(row, "AssetGroupID");
                cells.ScanInfo = scanId;
                cells.HiddenInfo = scanId;
                cells.EditInfo = scanId;
                cells.ScheduleCells = SpannedCell(ScheduleStyle, DetailsLink(schedulePage + groupQuery, "ShowAssetGroupSchedule", expand, "Show schedule"))
                    + SpannedCell(OptionsStyle, DetailsLink(optionsPage + groupQuery, "ShowAssetGroupOptions", expand, "Show options"));
                cells.MarkErrors = false;
                cells.IgnoreDateErrors = false;

                if (targetType == TargetType.AssetGroup)
                {
                    cells.ScanNowCell = ScanNowCell("lock assetgroupnow scannowtd");
                    cells.EnabledClass = " assetgroupscanningenabled";
                    cells.IconCell = IconCell("", prefix + "images/tag_green.png");
                    cells.TargetHtml = "<a class=\"groupLink\" id=\"groupLink" + Encode(row, "AssetGroupID") + "\" href=\""
                        + AssetGroupReport(row, prefix) + "\">" + Encode(row, "AssetGroup") + "</a>";
                }
                else if (targetType == TargetType.AssetType)
                {
                    cells.ScanNowCell = ScanNowCell("lock assettypenow scannowtd");
                    cells.EnabledClass = " assettypescanningenabled";
                    // The icon file name comes from the row's Icon column.
                    cells.IconCell = IconCell(" class=\"assettypeicon\"", prefix + "images/" + Encode(row, "Icon"));
                    // Spaces in the type name become '+' in the title. For example, "Network
                    // device" gives "title=All+Network+device+assets".
                    cells.TargetHtml = "<a class=\"typeLink\" id=\"typeLink" + Encode(row, "AssetType") + "\" href=\"" + prefix
                        + "Report/report.aspx?det=Web50getdevicebytype&title=All+"
                        + HttpUtility.HtmlEncode(row["AssetTypename"].ToString().Replace(' ', '+'))
                        + "+assets&@devicetype=" + Encode(row, "AssetType") + "\">" + Encode(row, "AssetTypename") + "</a>";
                }
                else
                {
                    cells.ScanNowCell = ScanNowCell("lock assetreportnow scannowtd");
                    cells.EnabledClass = " assetreportscanningenabled";
                    cells.IconCell = IconCell("", prefix + "images/report.png");
                    // The row's Report column is used both as the report id in det and as the link
                    // id suffix.
                    cells.TargetHtml = "<a class=\"reportLink\" id=\"reportLink" + Encode(row, "Report") + "\" href=\"" + prefix
                        + "Report/report.aspx?det=" + Encode(row, "Report")
                        + "&title=" + HttpUtility.HtmlEncode(row["ReportTitle"].ToString().Replace(' ', '+'))
                        + "\">" + Encode(row, "ReportTitle") + "</a>";
                }
                break;
            }
            case TargetType.WindowsComputer:
            case TargetType.AdComputerPath:
            {
                // The look is chosen by the Scantype column, not by the target type. Scantype "1"
                // gives the Windows-computer classes and cok.png, and any other value gives the AD
                // path classes and ou.gif.
                bool computers = row["Scantype"].ToString() == "1";
                string scheduleId = Encode(row, "ScheduleID");
                cells.ScanNowCell = ScanNowCell(computers ? "lock windowscomputernow scannowtd" : "lock adcomputerpathnow scannowtd");
                cells.ScanInfo = scheduleId;
                cells.HiddenInfo = scheduleId;
                cells.EditInfo = scheduleId;
                cells.EnabledClass = computers ? " windowscomputerscanningenabled" : " adcomputerpathscanningenabled";
                cells.IconCell = IconCell("", prefix + "images/" + (computers ? "cok.png" : "ou.gif"));
                cells.TargetHtml = NamedTarget(row, "Scantarget");
                // Uses the relative expand image rather than the prefixed one.
                cells.ScheduleCells = SpannedCell(ScheduleStyle, DetailsLink(schedulePage + "Adsischedule&amp;at=1&amp;ScheduleID=" + scheduleId,
                    "ShowAssetGroupSchedule", RelativeExpandImage, "Show schedule")) + EmptyOptionsCell;
                break;
            }
            case TargetType.AdUserPath:
            {
                string scheduleId = Encode(row, "ScheduleID");
                cells.ScanNowCell = ScanNowCell("lock aduserpathnow scannowtd userscanning");
                cells.ScanInfo = scheduleId;
                cells.HiddenInfo = scheduleId;
                cells.EditInfo = scheduleId;
                cells.EnabledClass = " aduserpathscanningenabled";
                cells.IconCell = IconCell("", prefix + "images/user.png");
                cells.TargetHtml = NamedTarget(row, "Scantarget");
                cells.ScheduleCells = SpannedCell(ScheduleStyle, DetailsLink(schedulePage + "userschedule&amp;at=1&amp;ScheduleID=" + scheduleId,
                    "ShowAssetGroupSchedule", expand, "Show schedule")) + EmptyOptionsCell;
                break;
            }
            case TargetType.EventlogComputer:
            case TargetType.EventlogAdPath:
            {
                string scheduleId = Encode(row, "ScheduleID");
                cells.ScanNowCell = ScanNowCell("lock eventlogadpathnow scannowtd");
                cells.ScanInfo = scheduleId;
                cells.HiddenInfo = scheduleId;
                cells.EditInfo = scheduleId;
                // Scantype chooses only the enabled class. Both eventlog types share the scan-now
                // class and the icon.
                cells.EnabledClass = row["Scantype"].ToString() == "1" ? " eventlogcomputerscanningenabled" : " eventlogadpathscanningenabled";
                cells.IconCell = IconCell("", prefix + "images/event.png");
                cells.TargetHtml = NamedTarget(row, "Scantarget");
                cells.ScheduleCells = SpannedCell(ScheduleStyle, DetailsLink(schedulePage + "EventlogScan&amp;at=1&amp;ScheduleID=" + scheduleId,
                    "ShowAssetGroupSchedule", expand, "Show schedule")) + EmptyOptionsCell;
                break;
            }
            case TargetType.AwsRegion:
            {
                string scheduleId = Encode(row, "ScheduleID");
                cells.ScanNowCell = ScanNowCell("lock scannowtd");
                cells.ScanInfo = scheduleId;
                cells.HiddenInfo = scheduleId;
                cells.EditInfo = scheduleId;
                // The icon file comes from the row's Icon column. The target is plain text without
                // the NetBIOS suffix.
                cells.IconCell = IconCell(" class=\"awsicon\"", prefix + "images/" + Encode(row, "Icon"));
                cells.TargetHtml = Encode(row, "Scantarget");
                // The schedule id is passed as scanningregionid.
                cells.ScheduleCells = SpannedCell(ScheduleStyle, DetailsLink(schedulePage + "awsregion&amp;at=1&amp;scanningregionid=" + scheduleId,
                    "ShowAwsSchedule", expand, "Show schedule")) + EmptyOptionsCell;
                break;
            }
            case TargetType.Office365:
            {
                string scheduleId = Encode(row, "ScheduleID");
                cells.ScanNowCell = ScanNowCell("lock scannowtd");
                cells.ScanInfo = scheduleId;
                cells.HiddenInfo = scheduleId;
                cells.EditInfo = scheduleId;
                cells.IconCell = IconCell("", prefix + "images/office365_16.png");
                cells.TargetHtml = Encode(row, "Scantarget");
                // The schedule id is passed as scanningtargetid.
                cells.ScheduleCells = SpannedCell(ScheduleStyle, DetailsLink(schedulePage + "office365&amp;at=1&amp;scanningtargetid=" + scheduleId,
                    "ShowOffice365Schedule", expand, "Show schedule")) + EmptyOptionsCell;
                break;
            }
            case TargetType.Azure:
            {
                string scheduleId = Encode(row, "ScheduleID");
                cells.ScanNowCell = ScanNowCell("lock scannowtd");
                cells.ScanInfo = scheduleId;
                cells.HiddenInfo = scheduleId;
                cells.EditInfo = scheduleId;
                cells.IconCell = IconCell("", prefix + "images/azure16.png");
                cells.TargetHtml = Encode(row, "ScanTarget");
                // The schedule and options links key on TargetId, while the scan, hidden and edit
                // values use ScheduleID.
                cells.ScheduleCells = SpannedCell(ScheduleStyle, DetailsLink(schedulePage + "azure&amp;at=1&amp;targetId=" + Encode(row, "TargetId"),
                        "ShowAzureSchedule", expand, "Show schedule"))
                    + PlainCell(OptionsStyle, DetailsLink(optionsPage + "azure&amp;targetId=" + Encode(row, "TargetId"),
                        "ShowIPOptions", RelativeExpandImage, "Show options"));
                break;
            }
            case TargetType.Intune:
            case TargetType.ChromeOs:
            case TargetType.AirWatch:
            {
                // Scan now uses ScheduleID, while the hidden value, edit value and schedule link
                // use TargetId.
                string targetId = Encode(row, "TargetId");
                cells.ScanInfo = Encode(row, "ScheduleID");
                cells.HiddenInfo = targetId;
                cells.EditInfo = targetId;
                cells.TargetHtml = Encode(row, "ScanTarget");

                string scheduleType;
                string scheduleClass;
                // Only the scan-now class, icon, schedule page type and link class differ among
                // these three types.
                if (targetType == TargetType.Intune)
                {
                    cells.ScanNowCell = ScanNowCell("lock scannowtd");
                    cells.IconCell = IconCell("", prefix + "images/intune16.png");
                    scheduleType = "intune";
                    scheduleClass = "ShowIntuneSchedule";
                }
                else if (targetType == TargetType.ChromeOs)
                {
                    cells.ScanNowCell = ScanNowCell("lock scannowtd chromeosnow");
                    cells.IconCell = IconCell("", prefix + "images/ChromeOs16.png");
                    scheduleType = "chromeos";
                    scheduleClass = "ShowChromeOsSchedule";
                }
                else
                {
                    cells.ScanNowCell = ScanNowCell("lock scannowtd airwatchnow");
                    cells.IconCell = IconCell("", prefix + "images/AirWatch16.png");
                    scheduleType = "airwatch";
                    scheduleClass = "ShowAirWatchSchedule";
                }
                cells.ScheduleCells = SpannedCell(ScheduleStyle, DetailsLink(schedulePage + scheduleType + "&amp;at=1&amp;targetId=" + targetId,
                    scheduleClass, expand, "Show schedule")) + EmptyOptionsCell;
                break;
            }
            case TargetType.Sccm:
            {
                string scheduleId = Encode(row, "ScheduleID");
                // Fixed type value, the same number the SCCM entry uses in the type filter.
                cells.ScanType = "18";
                cells.ScanNowCell = ScanNowCell("lock scannowtd");
                cells.ScanInfo = scheduleId;
                cells.HiddenInfo = Encode(row, "ScheduleId");
                cells.EditInfo = scheduleId;
                cells.IconCell = IconCell("", prefix + "images/Sccm16.png");
                cells.TargetHtml = Encode(row, "ScanTarget");
                cells.ScheduleCells = SpannedCell(ScheduleStyle, DetailsLink(schedulePage + "sccm&amp;at=1&amp;targetId=" + Encode(row, "ScheduleId"),
                    "ShowSccmSchedule", expand, "Show schedule")) + EmptyOptionsCell;
                break;
            }
            default:
                return null;
        }
        return cells;
    }

    /// <summary>
    /// Column text HTML-encoded. DBNull yields an empty string.
    /// </summary>
    private static string Encode(DataRow row, string column)
    {
        return HttpUtility.HtmlEncode(row[column].ToString());
    }

    private static string ScanNowCell(string cssClass)
    {
        return "<td class=\"" + cssClass + "\" >";
    }

    /// <summary>
    /// attributes must bring its own leading space, as the callers' " class=..." values do.
    /// </summary>
    private static string IconCell(string attributes, string source)
    {
        return "<td" + attributes + "><img src=\"" + source + "\" width=\"16\" height=\"16\" /></td>";
    }

    /// <summary>
    /// Appends the upper-cased NetBIOS name in parentheses. For example, "Servers" and "corp" give
    /// "Servers (CORP)".
    /// </summary>
    private static string NamedTarget(DataRow row, string column)
    {
        return Encode(row, column) + " (" + HttpUtility.HtmlEncode(row["Netbiosname"].ToString().ToUpperInvariant()) + ")";
    }

    /// <summary>
    /// href and text are inserted raw. Callers pass queries already joined with &amp;amp; and
    /// values already encoded.
    /// </summary>
    private static string DetailsLink(string href, string linkClass, string imageSource, string text)
    {
        return "<a href=\"" + href + "\" class=\"" + linkClass + " showdetails\"><img width=\"9\" height=\"9\" src=\"" + imageSource
            + "\" style=\"padding-top:1px\"/>&nbsp;" + text + "</a>";
    }

    private static string PlainCell(string style, string content)
    {
        return "<td class=\"lock\" style=\"" + style + "\">" + content + "</td>";
    }

    /// <summary>
    /// Same as PlainCell, except the content is wrapped in a span with class lock.
    /// </summary>
    private static string SpannedCell(string style, string content)
    {
        return "<td class=\"lock\" style=\"" + style + "\"><span class=\"lock\">" + content + "</span></td>";
    }

    /// <summary>
    /// Returns the plain encoded range unless color is exactly "#FF0000". The comparison is
    /// case-sensitive, so "#ff0000" stays plain. A match returns the range in red plus a help icon
    /// whose rel holds the encoded scantime.
    /// </summary>
    private static string IpRangeTarget(DataRow row, string prefix)
    {
        string range = Encode(row, "Ipstart") + " - " + Encode(row, "Ipend");
        if (row["color"].ToString() != "#FF0000")
        {
            return range;
        }
        return "<span class=\"backgrcolor\" style=\"color:#FF0000;float:left;\">" + range
            + "</span><img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;float:right;\" src=\"" + prefix
            + "images/unknown16.png\" width=\"10\" height=\"10\" rel=\"EEstimate scanning time is "
            + HttpUtility.HtmlEncode(row["scantime"]) + "\"/> ";
    }

    /// <summary>
    /// The Dynamic flag selects the report: dynamicGroup or web50getassetgroups, the latter with an
    /// "Assets+in+" title prefix. The bool cast throws if Dynamic is DBNull.
    /// </summary>
    private static string AssetGroupReport(DataRow row, string prefix)
    {
        string title = HttpUtility.HtmlEncode(row["AssetGroup"].ToString().Replace(' ', '+'));
        if ((bool)row["Dynamic"])
        {
            return prefix + "Report/report.aspx?det=dynamicGroup&@assetgroupid=" + Encode(row, "AssetGroupID") + "&title=" + title;
        }
        return prefix + "Report/report.aspx?det=web50getassetgroups&@assetgroupid=" + Encode(row, "AssetGroupID") + "&title=Assets+in+" + title;
    }

    /// <summary>
    /// DBNull gives "". Otherwise the value is cast to DateTime and formatted with the current
    /// user's DateFormat, then a space and a 24-hour HH:mm time.
    /// </summary>
    private static string FormatLastScanned(DataRow row)
    {
        object value = row["LastScanned"];
        if (value == DBNull.Value)
        {
            return "";
        }
        DateTime scanned = (DateTime)value;
        return scanned.ToString(LS.User.Current().DateFormat) + " " + scanned.ToString("HH:mm");
    }

    /// <summary>
    /// Catches every exception from the cast, the user lookup or the format string, and returns ""
    /// in place of the date.
    /// </summary>
    private static string TryFormatLastScanned(DataRow row)
    {
        try
        {
            return FormatLastScanned(row);
        }
        catch
        {
            return "";
        }
    }
}
