/*
 * Renders a detail page for one Apple Mac asset inside the asset master page: a top tab row, a
 * sub-tab row picked by the maindet query value, then a table of data rows. The rows come from a
 * database routine named "Web50hwmac" plus the subdet value, called with the assetid value as its
 * only parameter. A separate SCCM lookup for the same asset decides only whether an SCCM tab
 * appears. FrameworkInitialize builds the control tree, which makes __RenderContent2 the renderer
 * of the "assetdetail" region. Each link carries maindet, cfgname, subdet, long and Title in its
 * query string, and those values drive the next request.
 */
using System;
using System.Web;
using System.Data;
using System.Text.RegularExpressions;

using LS;
using LS.Enums;
using LS.Models.Sccm;
using LS.Controllers.Sccm;
using LS.DAL;

namespace ASP
{
    /// <summary>
    /// Implementing IReadOnlySessionState gives the request read access to session state without
    /// write access.
    /// </summary>
    public class hardwaremac_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Static, so it is shared by all instances; once true, later constructions skip building
        /// the dependency list.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Holds the wrapped dependency list built once in the constructor; FrameworkInitialize
        /// attaches it to every instance.
        /// </summary>
        private static object __fileDependencies;

        public hardwaremac_aspx()
        {
            this.AppRelativeVirtualPath = "~/hardwaremac.aspx";
            // Only the first construction in the process builds the list of this page, its two
            // master pages and their code files.
            if (!__initialized)
            {
                string[] dependencies = new string[5];
                dependencies[0] = "~/hardwaremac.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

		protected new System.Web.Profile.DefaultProfile Profile
        { get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); } }

        /// <summary>
        /// False means handlers named by convention, such as Page_Load, are not wired to page
        /// events automatically.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected new global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Typed access to the master page set in __BuildControlTree; a master of any other type
        /// makes the cast throw.
        /// </summary>
        public new asset_master Master
        {
            get
            {
                return ((asset_master)(base.Master));
            }
        }
        
        /// <summary>
        /// Hooks the renderer to the "assetdetail" content region, so all of __RenderContent2's
        /// output lands in that region of the master layout.
        /// </summary>
        private void __BuildControlassetdetail(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderContent2));
        }

        /// <summary>
        /// Both display modes use this to drop timestamp columns from the output. The caption is
        /// compared after Strings.LCase, with and without spaces, so a caption that comes out as
        /// "last seen" or "lastseen" returns true, while any other caption returns false.
        /// </summary>
        private static bool IsDateColumn(string caption) {
            switch (Strings.LCase(caption))
            {
                case "lastseen":
                case "last scanned":
                case "last changed":
                case "lastchanged":
                case "last seen":
                case "lastscanned":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Writes the whole detail region straight to the writer in one pass: permission check,
        /// data fetch, tab bars, then either a stacked per-row layout (long=1) or a grid. Data is
        /// fetched before any tab markup, so a database or parse failure stops rendering before the
        /// tab bar is written.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
__w.Write("\r\n    ");
            // Runs before any query or page markup beyond the first whitespace, so an unpermitted
            // user triggers no database calls.
            LS.User.Current().CheckRoleRedirect(Permission.ViewAsset);
            // Drives zebra striping: rows written while it is even get class "ne". Both layouts
            // reset it to 1.
            int lineNumber;
            // Only the grid layout uses this; after the header loop it holds the caption of the
            // last column.
            string longHeader = "";
            string subdet = Request["subdet"];
            // The routine name is built from subdet only when subdet is empty or only letters,
            // digits and underscores. A null subdet counts as empty, so it calls plain
            // "Web50hwmac". Any other character yields an empty table and the "No information
            // found" row.
            DataTable dt = Regex.IsMatch(subdet ?? "", "^[A-Za-z0-9_]*$")
                ? DB.ExecuteObject("Web50hwmac" + subdet, true, new IDbDataParameter[] { DB.NewDBParameter("@assetid", Request["assetid"]) })
                : new DataTable();
            SccmController controller = new SccmController(new SccmRepository());
            // int.Parse throws when assetid is missing or not an integer, which aborts the page
            // before the tab bar is written.
            SccmAsset asset = controller.GetSccmInfoByAssetId(int.Parse(Request["assetid"]));
            string maindet = Request["maindet"];
// Top tab bar: each tab reloads this page with a default cfgname/subdet for its section.
__w.Write("\r\n\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom: 1px solid #CCCCCC;\">\r\n        <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                    <tr>\r\n                        <td valign=\"middle\">\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/macos.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                            <a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
// The asset id is URL-encoded before it goes into each link's query string; the same step repeats
// for every link below.
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
// Some tabs pass long=1 and others omit it. That sets the target layout: only long=1 selects the
// stacked layout, anything else the grid.
__w.Write("&amp;maindet=applemac&amp;cfgname=OS&amp;subdet=MacOS&amp;long=1&amp;Title=Apple Mac : OS\" class=\"");
__w.Write(General.getSubclass("applemac"));
__w.Write("\">Apple Mac</a></td>\r\n                        <td valign=\"middle\">\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/hardware.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                            <a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
__w.Write("&amp;maindet=hardware&amp;cfgname=COMPSYSPROD&amp;subdet=System&amp;long=1&amp;title=Hardware : System hardware\" class=\"");
__w.Write(General.getSubclass("hardware"));
__w.Write("\">Hardware</a></td>\r\n                        <td valign=\"middle\">\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/devices.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                            <a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
__w.Write("&amp;maindet=devices&amp;cfgname=Modem&amp;subdet=Modem&amp;long=1&amp;Title=Devices : Modem\" class=\"");
__w.Write(General.getSubclass("devices"));
__w.Write("\">Devices</a></td>\r\n                        <td valign=\"middle\">\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/display.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                            <a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
__w.Write("&amp;maindet=display&amp;cfgname=DESKTOPMON&amp;subdet=Display&amp;long=1&amp;title=Display\" class=\"");
__w.Write(General.getSubclass("Display"));
__w.Write("\">Display</a></td>\r\n                        <td valign=\"middle\">\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/networkclient.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                            <a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
__w.Write("&amp;maindet=networkinfo&amp;cfgname=Network&amp;subdet=Network&amp;Title=Network\" class=\"");
__w.Write(General.getSubclass("NetworkInfo"));
__w.Write("\">Network</a></td>\r\n                        <td valign=\"middle\">\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                            <a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
__w.Write("&amp;maindet=disk&amp;cfgname=DISKPARTITION&amp;subdet=Diskpartition&amp;Title=Disk : Partitions\" class=\"");
__w.Write(General.getSubclass("Disk"));
__w.Write("\">Disk</a></td>\r\n                        ");
 // The SCCM tab appears only when GetSccmInfoByAssetId returned a record for this asset.
 if (asset != null) {
__w.Write("\r\n                        <td valign=\"middle\">\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/sccm16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                            <a href=\"");
__w.Write(General.PathPrefix());
// Unlike the other tabs, this one leaves this page for the SCCM config page and passes Mac=1.
__w.Write("Asset/SCCM/SccmConfig.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
__w.Write("&amp;maindet=sccm&amp;subdet=generalSccmInfo&amp;Mac=1&amp;Title=SCCM : General Info\" class=\"");
__w.Write(General.getSubclass("sccm"));
__w.Write("\">SCCM</a></td>\r\n                        ");
 } 
__w.Write("\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        ");
                // Chooses the sub-tab row by an exact, case-sensitive match on maindet. A null or
                // unknown maindet falls to default and writes no sub-tab row, but the data table
                // below still renders.
                switch (maindet)
                {
                    case "applemac":
                        {
__w.Write("\r\n        <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"2\" cellspacing=\"2\">\r\n                    <tr>\r\n\r\n                        <td>\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/macos.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
__w.Write("&amp;maindet=applemac&amp;cfgname=OS&amp;subdet=macOS&amp;long=1&amp;Title=Apple Mac : Operating system\" class=\"");
__w.Write(General.getSubclass("MacOS"));
__w.Write("\">OS</a></td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
                            break;
                        }
                    case "hardware":
                        {
__w.Write("\r\n        <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"2\" cellspacing=\"2\">\r\n                    <tr>\r\n                        <td>\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/systemproduct.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
__w.Write("&amp;maindet=hardware&amp;cfgname=COMPSYSPROD&amp;subdet=System&amp;long=1&amp;title=Hardware : System hardware\" class=\"");
__w.Write(General.getSubclass("System"));
__w.Write("\">System hardware</a></td>\r\n                        <td>\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
__w.Write("&amp;maindet=hardware&amp;cfgname=memory&amp;subdet=Memorydevices&amp;long=1&amp;title=Hardware : Memory\" class=\"");
__w.Write(General.getSubclass("Memorydevices"));
__w.Write("\">Memory</a></td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
                            break;
                        }
                    case "devices":
                        {
__w.Write("\r\n        <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"2\" cellspacing=\"2\">\r\n                    <tr>\r\n                        <td>\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/modem.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
__w.Write("&amp;maindet=devices&amp;cfgname=Modem&amp;subdet=Modem&amp;long=1&amp;title=Devices : Modem\" class=\"");
__w.Write(General.getSubclass("Modem"));
__w.Write("\">Modem</a></td>\r\n                        <td>\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/firewire.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
__w.Write("&amp;maindet=devices&amp;cfgname=Firewire&amp;subdet=Firewire&amp;long=1&amp;title=Devices : Firewire\" class=\"");
__w.Write(General.getSubclass("Firewire"));
__w.Write("\">Firewire</a></td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
                            break;
                        }
                    case "display":
                        {
__w.Write("\r\n        <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"2\" cellspacing=\"2\">\r\n                    <tr>\r\n                        <td>\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/video.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
__w.Write("&amp;maindet=display&amp;cfgname=DESKTOPMON&amp;subdet=Display&amp;long=1&amp;Title=Display\" class=\"");
__w.Write(General.getSubclass("Display"));
__w.Write("\">Display</a></td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
                            break;
                        }
                    case "networkinfo":
                        {
__w.Write("\r\n        <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"2\" cellspacing=\"2\">\r\n                    <tr>\r\n                        <td>\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/network.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
__w.Write("&amp;maindet=networkinfo&amp;cfgname=Network&amp;subdet=Network&amp;title=Network\" class=\"");
__w.Write(General.getSubclass("Network"));
__w.Write("\">Network</a></td>\r\n                        <td>\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/network.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
__w.Write("&amp;maindet=networkinfo&amp;cfgname=networkvolumes&amp;subdet=NetworkVolumes&amp;Title=Network : Network volumes\" class=\"");
__w.Write(General.getSubclass("NetworkVolumes"));
__w.Write("\">Network volumes</a></td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
                            break;
                        }
                    case "disk":
                        {
__w.Write("\r\n        <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"2\" cellspacing=\"2\">\r\n                    <tr>\r\n                        <td>\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
// This sub-tab passes long=0, so the partition view uses the grid layout while the CD-ROM sub-tab
// uses the stacked one.
__w.Write("&amp;maindet=disk&amp;cfgname=DISKPARTITION&amp;subdet=Diskpartition&amp;long=0&amp;Title=Disk : Partition\" class=\"");
__w.Write(General.getSubclass("Diskpartition"));
__w.Write("\">Partitions</a></td>\r\n                        <td>\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/cdrom.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
__w.Write(General.PathPrefix());
__w.Write("hardwaremac.aspx?AssetID=");
__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
__w.Write("&amp;maindet=disk&amp;cfgname=Cdrom&amp;subdet=Cdrom&amp;long=1&amp;title=Disk : CDrom\" class=\"");
__w.Write(General.getSubclass("Cdrom"));
__w.Write("\">CDrom</a></td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n\r\n        ");
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            // Data rendering depends only on the fetched table, not on maindet, so any subdet with
            // rows shows data even under a mismatched tab.
            if (dt.Rows.Count > 0)
            {
                // Counts table rows for the heading. It is shown only when more than one row
                // exists, e.g. "Memorydevices 1", "Memorydevices 2".
                int rowNumber = 0;
                // Only the exact string "1" selects the stacked layout; a missing or other value
                // gives the grid.
                if (Request["long"] == "1")
                {
__w.Write("\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                    ");
                    foreach (DataRow row in dt.Rows)
                    {
                        rowNumber++;
// Each data row gets its own heading line, with an icon and label taken from the raw subdet value.
__w.Write("\r\n                    <tr>\r\n                        <td colspan=\"4\" class=\"mhead lijntje\" style=\"border-top: 1px solid #CCCCCC;\">&nbsp;<img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/");
// HtmlEncode keeps the query value from breaking out of the attribute; the image file name is
// still whatever subdet says.
__w.Write(HttpUtility.HtmlEncode(Request["subdet"]));
__w.Write(".png\" align=\"absbottom\" />&nbsp;");
__w.Write(HttpUtility.HtmlEncode(Request["subdet"]));
__w.Write(" ");
                        if (dt.Rows.Count > 1)
                        {
__w.Write(rowNumber);
                        }
__w.Write("</td>\r\n                    </tr>\r\n                    <tr>\r\n                        ");
                        // Reset per data row, so striping restarts for every record's block of
                        // fields.
                        lineNumber = 1;
                        foreach (DataColumn column in dt.Columns)
                        {
                            // A column whose caption lowers to "notscanned" is never shown in this
                            // layout.
                            if (Strings.LCase(column.Caption) != "notscanned")
                            {
__w.Write("\r\n                    </tr>\r\n                    ");
                                // Empty values are skipped, so each record shows only its filled
                                // fields. Skipped fields do not advance lineNumber, keeping the
                                // stripes alternating over visible lines.
                                if (row[column.Caption].ToString() != "")
                                {
                                    // Non-empty date columns are also dropped; continue skips the
                                    // lineNumber increment.
                                    if (IsDateColumn(column.Caption))
                                        continue;
__w.Write("<tr ");
                                    // With lineNumber starting at 1, the second, fourth, ... shown
                                    // field of a record gets the "ne" class.
                                    if (lineNumber % 2 == 0)
                                    {
__w.Write("class=\"ne\"\r\n                                                     ");
                                    }
__w.Write(">\r\n                                                     <td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" style=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\r\n                                                     <td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\"><b>");
__w.Write(HttpUtility.HtmlEncode(column.Caption));
__w.Write(":&nbsp;</b></td>\r\n                                                     <td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">");
// The cell value is HTML-encoded from the row's object value, looked up by the column's caption.
__w.Write(HttpUtility.HtmlEncode(row[column.Caption]));
__w.Write("</td>\r\n                                                     <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n                                                 </tr>\r\n                    ");
                                    lineNumber++;
                                }
                            }
                        }
                    }
__w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
                }
                else
                {
// Grid layout: one header row of captions, then one line per data row.
__w.Write("\r\n        <tr>\r\n            <td>");
                    // Set once for the whole grid, so striping runs across all data rows rather
                    // than per record.
                    lineNumber = 1;
__w.Write("\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"border-top: 1px solid #CCCCCC;\">\r\n                    <tr>\r\n                        <td width=\"10\" class=\"tblcell\">&nbsp;</td>\r\n\r\n                        ");
                    foreach (DataColumn column in dt.Columns)
                    {
                        // Assigned before the date check, so a date column in last place still
                        // ends up in longHeader.
                        longHeader = column.Caption;
                        // Date columns get no header cell, and the cell loop below skips them too,
                        // keeping headers and cells aligned.
                        if (IsDateColumn(column.Caption))
                            continue;
__w.Write("\r\n                        <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">");
__w.Write(HttpUtility.HtmlEncode(column.Caption));
__w.Write("</td>\r\n                        ");
                    }
__w.Write("\r\n                        <td class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n                    </tr>\r\n\r\n                    ");
                    foreach (DataRow row in dt.Rows)
                    {
                        // The check uses the last column's caption, not this row's data. If the
                        // last column is "NotScanned", e.g. columns Name, Size, NotScanned, no
                        // data rows are written, only the header.
                        if (Strings.LCase(longHeader) != "notscanned")
                        {
__w.Write("\r\n                    <tr ");
                            if (lineNumber % 2 == 0)
                            {
__w.Write("class=\"ne\"\r\n                        ");
                            }
__w.Write(">\r\n                        <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n                            <img src=\"");
__w.Write(General.PathPrefix());
__w.Write("images/");
__w.Write(HttpUtility.HtmlEncode(Request["subdet"]));
__w.Write(".png\" />\r\n                            ");
                            // Counts only the columns shown, so the first non-date column gets
                            // "stippel" and the rest "lef" even when a date column comes first.
                            int columnNumber = 0;
__w.Write("                  </td>\r\n                        ");
                            foreach (DataColumn column in dt.Columns)
                            {
                                if (IsDateColumn(column.Caption))
                                    continue;
                                columnNumber++;
__w.Write("\r\n                        <td valign=\"top\" ");
                                if (columnNumber != 1)
                                {
__w.Write("class=\"lef\"\r\n                            ");
                                }
                                else
                                {
__w.Write("class=\"stippel\"\r\n                            ");
                                }
__w.Write(" style=\"white-space: nowrap\">");
__w.Write(HttpUtility.HtmlEncode(row[column.Caption]));
__w.Write("</td>\r\n                        ");
                            }
__w.Write("<td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n                    </tr>\r\n                    ");
                            // Advances only when a row was written, so stripes stay alternating.
                            lineNumber++;
                        }
                    }
__w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
                }
            }
            else
            {
// Shown when the routine returned no rows, or when subdet failed the name check and an empty table
// was used.
__w.Write("<tr>\r\n                     <td>\r\n                         <br />\r\n                         &nbsp;No information found<br />\r\n                         <br />\r\n\r\n                     </td>\r\n                 </tr>\r\n        ");
            }
__w.Write("\r\n    </table>\r\n");
        }
        
        private void __BuildControlassethead(System.Web.UI.Control __ctrl) {
        }
        
        /// <summary>
        /// Configures the page before content is built: asset.master as layout, UTF-8 responses,
        /// view state and event validation turned off. It then registers the two content regions
        /// the master expects.
        /// </summary>
        private void __BuildControlTree(hardwaremac_aspx __ctrl) {
            __ctrl.MasterPageFile = "~/asset.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Culture is set here, after the page settings and before the content templates are
            // added.
            this.InitializeCulture();
            // The "assethead" region gets an empty builder, so this page adds nothing to it.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlassethead)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlassetdetail)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Order matters: the base class must initialize before the tree is built. The shared
        /// dependency list is attached after the tree exists.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // Turns on request validation, so later reads of Request collections, such as
            // Request["subdet"] during rendering, are checked and throw
            // HttpRequestValidationException on suspicious input.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value for this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return -1960292577;
        }
        
        /// <summary>
        /// Delegates to the base page, which runs the lifecycle ending in __RenderContent2 through
        /// the master's content region.
        /// </summary>
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
