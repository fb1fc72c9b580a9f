/*
 * Renders a read-only HTML detail report for one inventory asset, writing markup straight to the
 * response instead of building server controls. FrameworkInitialize calls __BuildControlTree,
 * which sets response options and registers __Render__control1 as the render delegate; the page
 * lifecycle started by ProcessRequest later calls that delegate. The delegate runs the permission
 * call, then thirteen data lookups keyed on the AssetID request value, then writes the operating
 * system, system model, processor, video, sound, BIOS, memory, drive, network and software
 * sections in that order. A print value of exactly "1" wraps the same sections in a standalone
 * HTML document with a header and footer; any other value produces a fragment. The two static
 * fields hold a file dependency object that is built once and shared by every instance.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using System.Security.Principal;

namespace ASP
{
    /// <summary>
    /// Implements both session marker interfaces; IReadOnlySessionState derives from
    /// IRequiresSessionState, so the handler gets session state with read-only access rather than
    /// an exclusive session lock. Nothing in this class reads Session directly.
    /// </summary>
    public class reportdet_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState
    {
        /// <summary>
        /// Set to true by the first constructor call, so later instances skip rebuilding the
        /// dependency list; nothing in this class ever sets it back to false.
        /// </summary>
        private static bool @__initialized;
        /// <summary>
        /// Holds the wrapped dependency object built from the page's own virtual path;
        /// FrameworkInitialize passes this shared object to AddWrappedFileDependencies on every
        /// instance.
        /// </summary>
        private static object @__fileDependencies;
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public reportdet_aspx()
        {
            string[] dependencies;
            // The app-relative path is assigned on every instance, before the static check, so it
            // is set even when an earlier instance built the dependency list.
            this.AppRelativeVirtualPath = "~/reportdet.aspx";
            // Only the first instance enters this block; all later instances reuse its result
            // through the static field.
            if ((global::ASP.reportdet_aspx.@__initialized == false))
            {
                dependencies = new string[1];
                dependencies[0] = "~/reportdet.aspx";
                // GetWrappedFileDependencies turns the one-element path array into the object that
                // AddWrappedFileDependencies later consumes; the only dependency listed is this
                // page's own .aspx file.
                global::ASP.reportdet_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.reportdet_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Typed view of the request profile. The cast requires Context.Profile to be a
        /// DefaultProfile, otherwise reading the property throws InvalidCastException. Nothing in
        /// this class reads it.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false turns off automatic wiring of handlers such as Page_Load by name, so
        /// within this class the render delegate set in __BuildControlTree is the only code that
        /// produces output.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Typed access to the application object; the cast requires Context.ApplicationInstance to
        /// be a global_asax. This class never reads the property.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Sets response-level options before any rendering and registers the render delegate. It
        /// adds no child controls, so the delegate writes the entire body.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.reportdet_aspx @__ctrl)
        {
            // The text/html content type and utf-8 encoding agree with the charset meta tag
            // written in print mode, so the header and the markup name the same encoding.
            @__ctrl.ContentType = "text/html";
            @__ctrl.ResponseEncoding = "utf-8";
            // Turning off view state and event validation fits a page with no postback: the output
            // contains no form, so there is no state or event to round-trip.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture runs here, inside FrameworkInitialize, so any culture it sets is
            // already in place when the delegate later formats dates and converts values to text.
            this.InitializeCulture();
            // Once a render delegate is set, rendering this control calls __Render__control1 with
            // the writer instead of rendering child controls. That is how all the markup below
            // reaches the response.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the whole report to the supplied writer; parameterContainer is not used. Every
        /// value read from the result tables goes through HtmlEncode except the memory slot count,
        /// which is an integer, and the install date, which is formatted from a DateTime.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer)
        {
            // The permission call comes first, before any lookup runs or any markup is written, so
            // no asset data is fetched or written ahead of it.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetInventory);

            // Every query below is keyed on the raw AssetID request value, passed as a parameter
            // rather than spliced into SQL text. The later sections read assetdetail.Rows[0],
            // osdetail.Rows[0] and systemdetail.Rows[0] without checking the count, so these three
            // tables must each return at least one row for the page to render.
            DataTable assetdetail = LS.DB.ExecuteObject("web50oneasset", true, LS.DB.NewDBParameter("@assetid", Request["AssetID"]));

            // The first OS row supplies the caption, service pack, Windows folder, registered
            // user, organization, serial number and install date.
            DataTable osdetail = LS.DB.ExecuteObject("web50hwos", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));

            // Only the Partofdomain and SystemType columns of the first row are read from this
            // table.
            DataTable systemdetail = LS.DB.ExecuteObject("web50hwsystem", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            // Chassis rows are optional: they are written in a loop, so zero rows simply omit the
            // Chassis line.
            DataTable chassis = LS.DB.ExecuteObject("web50hwchassis", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            // One row per processor. The row count becomes the processor total and the first row
            // supplies every other processor field; an empty table hides the whole section.
            DataTable proc = LS.DB.ExecuteObject("web50hwprocessor", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));

            // Sound is guarded by a row count and only the first row is shown, so any further
            // device rows are fetched but not displayed.
            DataTable sound = LS.DB.ExecuteObject("web50hwsound", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));

            // Video rows are looped, with one nested table per adapter. With zero rows the heading
            // still renders above an empty cell.
            DataTable video = LS.DB.ExecuteObject("web50hwvideo", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));

            // Drive rows feed a table with one line per row and are read by lower-case column
            // names such as name and free space.
            DataTable hwdrive = LS.DB.ExecuteObject("web50hwdrives", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));


            // BIOS, like sound, renders only when a row exists and shows only the first row.
            DataTable bios = LS.DB.ExecuteObject("web50hwbios", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            // One row per populated module: the row count is written as Slots used, and each row
            // becomes its own block of details.
            DataTable hwmemory = LS.DB.ExecuteObject("web50hwmemory", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            // Optional; when it has rows, its first row supplies the maximum capacity and the
            // total slot count.
            DataTable hwmemoryarray = LS.DB.ExecuteObject("web50hwmemoryarray", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));

            // Network rows are looped into a table with one line per adapter.
            DataTable hwnic = LS.DB.ExecuteObject("web50hwnetworkdetail", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            // Software rows are looped into a table of name, version and publisher.
            DataTable sw = LS.DB.ExecuteObject("web50hwsoftware", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));

            // Request["print"] is compared with the exact string "1". When the key is absent the
            // indexer yields null, the comparison is false, and the page writes only a fragment.
            // The HttpRequest indexer searches the query string, form, cookies and server
            // variables, so the value can arrive from any of them.
            if ((Request["print"] == "1"))
            {
                // Print mode opens a standalone XHTML document whose charset meta tag matches the
                // utf-8 ResponseEncoding set in __BuildControlTree.
                @__w.Write("\r\n" +
                        "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org" +
                        "/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n" +
                        "<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n" +
                        "<head>\r\n" +
                        "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\r\n" +
                        "<title>Ralvorix report </title>\r\n" +
                        "<link href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("css/style.aspx");
                // The returned value is appended directly after the stylesheet path, so it becomes
                // part of that URL. It is encoded because it lands inside an attribute.
                @__w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                @__w.Write("\" rel=\"stylesheet\" type=\"text/css\" />\r\n" +
                        "</head>\r\n" +
                        "<body style=\"background:#FFFFFF\">\r\n");
            }
            // The outer table is fixed at 770 pixels in print mode and stretches to 100%
            // otherwise. The same print test is repeated at each of the five points where the two
            // modes differ.
            @__w.Write("\r\n" +
                    "<table ");
            if ((Request["print"] == "1"))
            {
                @__w.Write("width=\"770\"");
            }
            else
            {
                @__w.Write("width=\"100%\"");
            }
            @__w.Write(" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n  ");
            // Only print mode gets the identity header with the asset name, description and vendor
            // logo.
            if ((Request["print"] == "1"))
            {
                @__w.Write("\r\n  <tr >\r\n    <td align=\"right\" class=\"lijntje\"><table width=\"100%\" " +
                        "border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n      <tr>\r\n        <td width=" +
                        "\"50\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write(
                        "images/computerbig.png\" hspace=\"14\" vspace=\"2\" /></td>\r\n        <td><table " +
                        "border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n            <tr>\r\n              <t" +
                        "d class=\"lijntje\"><span class=\"bigt\" >");
                // HtmlEncode(object) converts the cell with Convert.ToString before encoding. A
                // DBNull cell therefore renders as empty text, and numbers use the current
                // culture's format. Assetname and Description are read only in this print branch.
                @__w.Write(HttpUtility.HtmlEncode(assetdetail.Rows[0]["Assetname"]));
                @__w.Write("</span>              </td>\r\n            </tr>\r\n            <tr>\r\n            " +
                        "  <td >");
                @__w.Write(HttpUtility.HtmlEncode(assetdetail.Rows[0]["Description"]));
                @__w.Write("</td>\r\n            </tr>\r\n        </table></td>\r\n        <td align=\"right" +
                        "\"><table border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n            <tr>\r\n     " +
                        "         <td ><img src=\"vendors/");
                // The logo path is relative, with no PathPrefix, so the browser resolves vendors/
                // against the page's own URL. A DBNull logo becomes an empty name and leaves just
                // the folder in src.
                @__w.Write(HttpUtility.HtmlEncode(assetdetail.Rows[0]["vendorlogo"].ToString()));
                @__w.Write("\"  hspace=\"4\" border=\"0\" align=\"middle\" /></td>\r\n              </tr>\r\n   " +
                        "     </table></td>\r\n      </tr>\r\n    </table></td>\r\n  </tr>\r\n  ");
            }
            // The operating system section is unconditional, so every request, printed or not,
            // needs rows in both osdetail and systemdetail.
            @__w.Write(
                    "\r\n  <tr>\r\n    <td ><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=" +
                    "\"2\">\r\n        <tr>\r\n          <td class=\"mhead\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(
                    "images/os.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Operating system</td>\r" +
                    "\n        </tr>\r\n        <tr>\r\n          <td class=\"updown\"><table border=\"0\" " +
                    "cellpadding=\"1\" cellspacing=\"0\" >\r\n            <tr>\r\n              <td width=\"140" +
                    "\" align=\"right\" valign=\"top\"><strong>Operating system:</strong>&nbsp;</td>\r\n      " +
                    "        <td>");
            // The caption goes through the "(R)" replacement first and is encoded last, so the
            // encoding applies to the final text.
            @__w.Write(HttpUtility.HtmlEncode(LS.Strings.Replace(osdetail.Rows[0]["Caption"].ToString(), "(R)", "")));
            @__w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" v" +
                    "align=\"top\"><strong>Service pack:</strong>&nbsp;</td>\r\n              <td>");
            // ServicePackMajorVersion is written as stored. A value of 2 appears as "2", with no
            // prefix added.
            @__w.Write(HttpUtility.HtmlEncode(osdetail.Rows[0]["ServicePackMajorVersion"]));
            @__w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" v" +
                    "align=\"top\"><strong>Windows folder:&nbsp;</strong></td>\r\n              <td>");
            @__w.Write(HttpUtility.HtmlEncode(osdetail.Rows[0]["WindowsDirectory"]));
            @__w.Write(
                    "</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" " +
                    "valign=\"top\"><strong>Registered user:&nbsp;</strong></td>\r\n              <td>");
            @__w.Write(HttpUtility.HtmlEncode(osdetail.Rows[0]["RegisteredUser"]));
            @__w.Write(
                    "</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" vali" +
                    "gn=\"top\"><strong>Organization:&nbsp;</strong></td>\r\n              <td>");
            @__w.Write(HttpUtility.HtmlEncode(osdetail.Rows[0]["Organization"]));
            @__w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" val" +
                    "ign=\"top\"><strong>");
            // Partofdomain is compared as text. A Boolean true gives "True" and picks the Domain
            // label, while false or DBNull, whose text is empty, picks Workgroup. Whichever label
            // is shown, the value beside it comes from the Domain column of the asset row.
            if ((systemdetail.Rows[0]["Partofdomain"].ToString() == "True"))
            {
                @__w.Write("Domain");
            }
            else
            {
                @__w.Write("Workgroup");
            }
            @__w.Write(":&nbsp;</strong></td>\r\n              <td>");
            @__w.Write(HttpUtility.HtmlEncode(assetdetail.Rows[0]["Domain"]));
            @__w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" v" +
                    "align=\"top\"><strong>Type:</strong>&nbsp;</td>\r\n              <td>");
            @__w.Write(HttpUtility.HtmlEncode(systemdetail.Rows[0]["SystemType"]));
            @__w.Write(
                    "</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" " +
                    "valign=\"top\"><strong>Serial number:&nbsp;</strong></td>\r\n              <td>");
            // This serial number comes from the OS row. It is separate from the asset row's
            // Serialnumber shown as Service tag and from the BIOS row's Serialnumber further down.
            @__w.Write(HttpUtility.HtmlEncode(osdetail.Rows[0]["SerialNumber"]));
            @__w.Write(
                    "</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" " +
                    "valign=\"top\"><strong>Install date:&nbsp;</strong></td>\r\n              <td>");
            // The cast requires InstallDate to hold a DateTime; DBNull or any other type throws
            // InvalidCastException. The date is formatted with the DateTimeFormat string from
            // LS.User.Current() and written without HtmlEncode.
            @__w.Write(((System.DateTime)(osdetail.Rows[0]["InstallDate"])).ToString(LS.User.Current().DateTimeFormat));
            @__w.Write(
                    "</td>\r\n            </tr>\r\n          </table>          </td>\r\n        </tr>\r\n     " +
                    " </table>\r\n\r\n      <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=" +
                    "\"2\">\r\n        <tr>\r\n          <td class=\"mhead\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The system model section reads manufacturer, model and service tag from the asset
            // row, then appends one Chassis line per chassis row.
            @__w.Write("images/system.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> System model" +
                    "</td>\r\n        </tr>\r\n        <tr>\r\n          <td class=\"updown\"><table border=\"" +
                    "0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n              <tr>\r\n                <td wi" +
                    "dth=\"140\" align=\"right\" valign=\"top\"><strong>Manufacturer:</strong>&nbsp;</td>\r\n  " +
                    "              <td>");
            @__w.Write(HttpUtility.HtmlEncode(assetdetail.Rows[0]["Manufacturer"]));
            @__w.Write(
                    "</td>\r\n              </tr>\r\n             \r\n              <tr>\r\n                " +
                    "<td align=\"right\" valign=\"top\"><strong>Model:</strong>&nbsp;</td>\r\n               " +
                    " <td>");
            @__w.Write(HttpUtility.HtmlEncode(assetdetail.Rows[0]["Model"]));
            @__w.Write(
                    "</td>\r\n              </tr>\r\n              <tr>\r\n                <td align=\"rig" +
                    "ht\" valign=\"top\"><strong>Service tag:</strong>&nbsp;</td>\r\n                <td>");
            @__w.Write(HttpUtility.HtmlEncode(assetdetail.Rows[0]["Serialnumber"]));
            @__w.Write(
                    "</td>\r\n              </tr>\r\n                    ");
            // Each chassis row adds a line of the form name - manufacturer. For example, rows
            // named A and B give two Chassis lines, and no rows give none.
            foreach (System.Data.DataRow row in chassis.Rows)
            {
                @__w.Write(
                        "\r\n                  <tr>\r\n                    <td align=\"right\" valign=\"" +
                        "top\"><strong>Chassis:</strong>&nbsp;</td>\r\n                    <td>");
                // Chassisname and Manufacturer are encoded separately and joined by a literal " -
                // ", so a DBNull in either field leaves only the other one beside the dash.
                @__w.Write(HttpUtility.HtmlEncode(row["Chassisname"]));
                @__w.Write(" - ");
                @__w.Write(HttpUtility.HtmlEncode(row["Manufacturer"]));
                @__w.Write("</td>\r\n                  </tr>\r\n              ");
            }
            @__w.Write(
                    "\r\n\r\n          </table>          </td>\r\n        </tr>\r\n      </table>");
            // This Count guard is what lets proc.Rows[0] below be read without an out-of-range
            // exception when an asset has no processor rows.
            if ((proc.Rows.Count > 0))
            {
                @__w.Write(
                        "\r\n      <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n " +
                        "       <tr>\r\n          <td class=\"mhead\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write(
                        "images/processor.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Processor</" +
                        "td>\r\n        </tr>\r\n        <tr>\r\n          <td class=\"updown\"><table border" +
                        "=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n\r\n            <tr>\r\n             " +
                        " <td width=\"140\" align=\"right\" valign=\"top\"><strong>Description:</strong>&nbsp" +
                        ";</td>\r\n              <td>");
                @__w.Write(HttpUtility.HtmlEncode(proc.Rows[0]["Caption"]));
                @__w.Write(
                        "</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" " +
                        "valign=\"top\"><strong>Name:</strong>&nbsp;</td>\r\n              <td>");
                // The inner call handles "(R)" and the outer call handles "(TM)", both with empty
                // replacements, and encoding is applied to the result.
                @__w.Write(
                        HttpUtility.HtmlEncode(
                                LS.Strings.Replace(
                                        LS.Strings.Replace(proc.Rows[0]["Name"].ToString(), "(R)", ""), "(TM)", "")));
                @__w.Write(
                        "</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" " +
                        "valign=\"top\"><strong>Nr of processors:</strong>&nbsp;</td>\r\n              <td>");
                // The processor total is the row count, not a column: three rows display "3",
                // while Caption and the other fields still come from the first row only. The cast
                // to object selects the HtmlEncode(object) overload for the integer.
                @__w.Write(HttpUtility.HtmlEncode((object)proc.Rows.Count));
                @__w.Write(
                        "</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" " +
                        "valign=\"top\"><strong>Manufacturer:&nbsp;</strong></td>\r\n              <td>");
                @__w.Write(HttpUtility.HtmlEncode(proc.Rows[0]["Manufacturer"]));
                @__w.Write(
                        "</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" " +
                        "valign=\"top\"><strong>Datawidth:&nbsp;</strong></td>\r\n              <td>");
                @__w.Write(HttpUtility.HtmlEncode(proc.Rows[0]["DataWidth"]));
                @__w.Write(
                        "</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" " +
                        "valign=\"top\"><strong>L2 Cache Size:&nbsp;</strong></td>\r\n              <td>");
                @__w.Write(HttpUtility.HtmlEncode(proc.Rows[0]["L2CacheSize"]));
                @__w.Write(
                        "</td>\r\n            </tr>\r\n\r\n            <tr>\r\n              <td align=\"right" +
                        "\" valign=\"top\"><strong>Clock speed:</strong>&nbsp;</td>\r\n              <td>");
                // MaxClockSpeed is written as stored with " Mhz" appended; no unit conversion
                // happens here.
                @__w.Write(HttpUtility.HtmlEncode(proc.Rows[0]["MaxClockSpeed"]));
                @__w.Write(" Mhz</td>\r\n            </tr>\r\n\r\n          </table></td>\r\n        </" +
                        "tr>\r\n      </table>");
            }
            @__w.Write(
                    "\r\n      <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n   " +
                    "     <tr>\r\n          <td class=\"mhead\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/video.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Video card</" +
                    "td>\r\n        </tr>\r\n        <tr>\r\n          <td class=\"updown\">\r\n               " +
                    " ");
            // Unlike the guarded sections, the video heading is written before the loop, so it
            // appears even with no rows. Each row adds its own inner table.
            foreach (System.Data.DataRow row in video.Rows)
            {
                @__w.Write(
                        "\r\n\r\n              <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n" +
                        "                <tr>\r\n                  <td width=\"140\" align=\"right\" valign" +
                        "=\"top\"><strong>Name:</strong>&nbsp;</td>\r\n                  <td>");
                @__w.Write(HttpUtility.HtmlEncode(row["Caption"]));
                @__w.Write(
                        "</td>\r\n                </tr>\r\n                <tr>\r\n                  <td alig" +
                        "n=\"right\" valign=\"top\"><strong>Compatibility:</strong>&nbsp;</td>\r\n            " +
                        "      <td>");
                @__w.Write(HttpUtility.HtmlEncode(row["AdapterCompatibility"]));
                @__w.Write(
                        "</td>\r\n                </tr>\r\n                <tr>\r\n                  <td ali" +
                        "gn=\"right\" valign=\"top\"><strong>Memory:&nbsp;</strong></td>\r\n                 " +
                        " <td>");
                // AdapterRam is shown as stored with " MB" appended, so the column is expected to
                // hold megabytes already; nothing divides it here.
                @__w.Write(HttpUtility.HtmlEncode(row["AdapterRam"]));
                @__w.Write(
                        " MB</td>\r\n                </tr>\r\n                <tr>\r\n                  <td" +
                        " align=\"right\" valign=\"top\"><strong>Driver:&nbsp;</strong></td>\r\n              " +
                        "    <td>");
                @__w.Write(HttpUtility.HtmlEncode(row["DriverVersion"]));
                @__w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                  <t" +
                        "d align=\"right\" valign=\"top\"><strong>Mode:&nbsp;</strong></td>\r\n               " +
                        "   <td>");
                @__w.Write(HttpUtility.HtmlEncode(row["VideoModeDescription"]));
                @__w.Write("</td>\r\n                </tr>\r\n              </table>\r\n         ");
            }
            @__w.Write("\r\n          </td>\r\n        </tr>\r\n      </table>\r\n      ");
            // A count of zero skips the sound section entirely; otherwise only the first row's
            // Caption and Manufacturer are written.
            if ((sound.Rows.Count > 0))
            {
                @__w.Write(
                        "\r\n      <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n " +
                        "       <tr>\r\n          <td class=\"mhead\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write(
                        "images/sound.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Sound card</td" +
                        ">\r\n        </tr>\r\n        <tr>\r\n          <td class=\"updown\"><table border" +
                        "=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n            <tr>\r\n              <t" +
                        "d width=\"140\" align=\"right\" valign=\"top\"><strong>Name:</strong>&nbsp;</td>\r" +
                        "\n              <td>");
                @__w.Write(HttpUtility.HtmlEncode(sound.Rows[0]["Caption"]));
                @__w.Write(
                        "</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" " +
                        "valign=\"top\"><strong>Manufacturer:</strong>&nbsp;</td>\r\n              <td>");
                @__w.Write(HttpUtility.HtmlEncode(sound.Rows[0]["Manufacturer"]));
                @__w.Write("</td>\r\n            </tr>\r\n\r\n          </table></td>\r\n        </tr>" +
                        "\r\n      </table>");
            }
            // BIOS follows the same pattern: it is skipped on zero rows, and otherwise only row 0
            // is displayed.
            if ((bios.Rows.Count > 0))
            {
                @__w.Write(
                        "\r\n      <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n " +
                        "       <tr>\r\n          <td class=\"mhead\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write(
                        "images/bios.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Bios</td>\r\n    " +
                        "    </tr>\r\n        <tr>\r\n          <td class=\"updown\"><table border=\"0\" cel" +
                        "lpadding=\"1\" cellspacing=\"0\" >\r\n            <tr>\r\n              <td width=\"14" +
                        "0\" align=\"right\" valign=\"top\"><strong>Name:</strong>&nbsp;</td>\r\n              <" +
                        "td>");
                @__w.Write(HttpUtility.HtmlEncode(bios.Rows[0]["Caption"]));
                @__w.Write(
                        "</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" " +
                        "valign=\"top\"><strong>Manufacturer:</strong>&nbsp;</td>\r\n              <td>");
                @__w.Write(HttpUtility.HtmlEncode(bios.Rows[0]["Manufacturer"]));
                @__w.Write(
                        "</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" " +
                        "valign=\"top\"><strong>Version:</strong>&nbsp;</td>\r\n              <td>");
                @__w.Write(HttpUtility.HtmlEncode(bios.Rows[0]["SMBIOSBIOSVersion"]));
                @__w.Write(
                        "</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" " +
                        "valign=\"top\"><strong>Serial number:&nbsp;</strong></td>\r\n              <td>");
                @__w.Write(HttpUtility.HtmlEncode(bios.Rows[0]["Serialnumber"]));
                @__w.Write("</td>\r\n            </tr>\r\n\r\n          </table></td>\r\n        </tr>" +
                        "\r\n      </table>");
            }
            // The memory summary always renders: total memory from the asset row, the array
            // details when a row exists, then the slot count.
            @__w.Write(
                    "\r\n      <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n   " +
                    "     <tr>\r\n          <td class=\"mhead\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(
                    "images/memory.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Memory</td>\r\n  " +
                    "      </tr>\r\n        <tr>\r\n          <td class=\"updown\"><table border=\"0\" cell" +
                    "padding=\"1\" cellspacing=\"0\" >\r\n              <tr>\r\n                <td align=\"rig" +
                    "ht\" valign=\"top\"><strong>Total memory:&nbsp;</strong></td>\r\n                <td>");
            // Memory is written as stored with no unit appended, unlike the capacities below,
            // which add " MB".
            @__w.Write(HttpUtility.HtmlEncode(assetdetail.Rows[0]["Memory"]));
            @__w.Write("</td>\r\n              </tr>  ");
            if ((hwmemoryarray.Rows.Count > 0))
            {
                @__w.Write(
                        "\r\n              <tr>\r\n                <td width=\"140\" align=\"right\" valign" +
                        "=\"top\"><strong>Maximum capacity:&nbsp;</strong></td>\r\n                <td>");
                // The column name includes a space and parentheses and must match the result
                // column exactly, or the indexer throws ArgumentException. The value is followed
                // by " MB".
                @__w.Write(HttpUtility.HtmlEncode(hwmemoryarray.Rows[0]["MaxCapacity (MB)"]));
                @__w.Write(
                        " MB</td>\r\n              </tr>\r\n              <tr>\r\n                <td align" +
                        "=\"right\" valign=\"top\"><strong>Nr of slots:</strong>&nbsp;</td>\r\n              " +
                        "  <td >");
                @__w.Write(HttpUtility.HtmlEncode(hwmemoryarray.Rows[0]["MemoryDevices"]));
                @__w.Write("</td>\r\n              </tr>");
            }
            @__w.Write(
                    "\r\n              <tr>\r\n                <td align=\"right\" valign=\"top\"><strong" +
                    ">Slots used:</strong>&nbsp;</td>\r\n                <td >");
            // Slots used is the number of module rows, written as a plain integer. With Nr of
            // slots at 4 and two module rows, the page shows 4 slots and 2 used.
            @__w.Write(hwmemory.Rows.Count);
            @__w.Write(
                    "</td>\r\n              </tr>\r\n          </table>\r\n          </td>\r\n        </tr>\r" +
                    "\n        <tr>\r\n          <td >  ");
            // Each module row gets its own inner table. The Speed line carries the stippel class,
            // so every block ends with that style.
            foreach (System.Data.DataRow row in hwmemory.Rows)
            {
                @__w.Write(
                        "\r\n              <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing" +
                        "=\"0\" >\r\n                <tr>\r\n                  <td width=\"140\" align=\"righ" +
                        "t\" valign=\"top\"><strong>Location:</strong>&nbsp;</td>\r\n                  <td>");
                @__w.Write(HttpUtility.HtmlEncode(row["DeviceLocator"]));
                @__w.Write(
                        "</td>\r\n                </tr>\r\n                <tr>\r\n                  <td align=" +
                        "\"right\" valign=\"top\"><strong>Capacity:</strong>&nbsp;</td>\r\n                  " +
                        "<td>");
                // Like MaxCapacity (MB), this name must match the column exactly, including the
                // space and parentheses.
                @__w.Write(HttpUtility.HtmlEncode(row["Capacity (MB)"]));
                @__w.Write(
                        " MB</td>\r\n                </tr>\r\n                <tr>\r\n                  <td a" +
                        "lign=\"right\" valign=\"top\"><strong>Type:&nbsp; </strong></td>\r\n                " +
                        "  <td>");
                @__w.Write(HttpUtility.HtmlEncode(row["TypeDetail"]));
                @__w.Write(
                        "</td>\r\n                </tr>\r\n                <tr>\r\n                  <td align" +
                        "=\"right\" valign=\"top\" class=\"stippel\"><strong>Speed:&nbsp;</strong></td>\r\n  " +
                        "                <td class=\"stippel\">");
                // Speed is followed by "Mhz" with no space before it.
                @__w.Write(HttpUtility.HtmlEncode(row["Speed"]));
                @__w.Write("Mhz</td>\r\n                </tr>\r\n              </table>\r\n            ");
            }
            // Starts the drive table. The header row written here holds seven cells, the icon
            // included, matching the seven cells each drive row writes below.
            @__w.Write(
                    "</td>\r\n        </tr>\r\n      </table>\r\n      <table cellspacing=\"0\" cellpadding" +
                    "=\"1\" border=\"0\">\r\n        <tbody><tr>\r\n          <td width=\"16\" class=\"tblcel" +
                    "l\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(
                    "images/diskpartition.png\"></td>\r\n          \r\n          <td valign=\"middle\" class=" +
                    "\"tblcell\">Name&nbsp;\r\n            </td>\r\n          \r\n          <td valign=\"mid" +
                    "dle\" class=\"tblcell\">Description&nbsp;\r\n            </td>\r\n          \r\n          " +
                    "<td valign=\"middle\" class=\"tblcell\">FileSystem&nbsp;\r\n            </td>\r\n        " +
                    "  \r\n          <td valign=\"middle\" class=\"tblcell\">Free space&nbsp;\r\n            <" +
                    "/td>\r\n          \r\n          <td valign=\"middle\" class=\"tblcell\">Total size&nbsp;" +
                    "\r\n            </td>\r\n          \r\n          <td valign=\"middle\" class=\"tblcell" +
                    "\">Serial&nbsp;\r\n            </td>\r\n          \r\n        </tr>\r\n        ");
            // DataRow lookup by name ignores case when only one column matches, so lower-case
            // names such as "name" and "free space" also find columns spelled with other casing. A
            // name missing entirely throws ArgumentException.
            foreach (System.Data.DataRow row in hwdrive.Rows)
            {
                @__w.Write(
                        "\r\n        <tr>\r\n          <td width=\"16\" valign=\"top\" class=\"stippel\"><img" +
                        " width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write(
                        "images/diskpartition.png\">\r\n            \r\n            </td>\r\n          \r\n" +
                        "          <td valign=\"top\" class=\"stippel\">");
                @__w.Write(HttpUtility.HtmlEncode(row["name"]));
                @__w.Write(
                        "\r\n            </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                @__w.Write(HttpUtility.HtmlEncode(row["description"]));
                @__w.Write(
                        "\r\n            </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                @__w.Write(HttpUtility.HtmlEncode(row["FileSystem"]));
                @__w.Write(
                        "\r\n            </td>\r\n          \r\n          <td valign=\"top\" align=\"right\" " +
                        "class=\"lef\">");
                // Free space and Total size are written as stored and right-aligned; no unit is
                // added here.
                @__w.Write(HttpUtility.HtmlEncode(row["free space"]));
                @__w.Write(
                        "\r\n            </td>\r\n          \r\n          <td valign=\"top\" align=\"right\" " +
                        "class=\"lef\">");
                @__w.Write(HttpUtility.HtmlEncode(row["Total size"]));
                @__w.Write(
                        "\r\n            </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                @__w.Write(HttpUtility.HtmlEncode(row["serial"]));
                @__w.Write("\r\n            </td>\r\n          \r\n        </tr>");
            }
            // The network header row has eight cells, the icon included, one for each cell an
            // adapter row writes.
            @__w.Write(
                    "\r\n        \r\n      </tbody></table>\r\n      <br />\r\n      <table cellspacing=\"0" +
                    "\" cellpadding=\"1\" border=\"0\">\r\n        <tbody><tr>\r\n          \r\n          <td " +
                    "width=\"16\" class=\"tblcell\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=" +
                    "\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(
                    "images/network.png\"></td>\r\n          \r\n          <td valign=\"middle\" class=\"tblc" +
                    "ell\">Description&nbsp;\r\n            </td>\r\n          \r\n          <td valign=\"mi" +
                    "ddle\" class=\"tblcell\">IP Address&nbsp;\r\n            </td>\r\n          \r\n         " +
                    " <td valign=\"middle\" class=\"tblcell\">Mac&nbsp;\r\n            </td>\r\n          \r\n" +
                    "          <td valign=\"middle\" class=\"tblcell\">DHCP&nbsp;\r\n            </td>\r\n    " +
                    "      \r\n          <td valign=\"middle\" class=\"tblcell\">Gateway&nbsp;\r\n            <" +
                    "/td>\r\n          \r\n          <td valign=\"middle\" class=\"tblcell\">DNS&nbsp;\r\n     " +
                    "       </td>\r\n          \r\n          <td valign=\"middle\" class=\"tblcell\">IPSubnet&n" +
                    "bsp;\r\n            </td>\r\n          \r\n        </tr>\r\n                ");
            // Each adapter row writes the same eight cells as the header; zero rows leave the
            // header row on its own.
            foreach (System.Data.DataRow row in hwnic.Rows)
            {
                @__w.Write(
                        "\r\n        <tr>\r\n          <td width=\"16\" valign=\"top\" class=\"stippel\"><img" +
                        " width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write(
                        "images/network.png\">\r\n              \r\n          </td>\r\n          \r\n          <" +
                        "td valign=\"top\" class=\"stippel\">");
                @__w.Write(HttpUtility.HtmlEncode(row["Description"]));
                @__w.Write(
                        "\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">" +
                        "");
                // "ip address" contains a space and is matched as written, apart from the case
                // rule noted for the drive table.
                @__w.Write(HttpUtility.HtmlEncode(row["ip address"]));
                @__w.Write(
                        "\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                @__w.Write(HttpUtility.HtmlEncode(row["Mac"]));
                @__w.Write(
                        "\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                @__w.Write(HttpUtility.HtmlEncode(row["DHCP"]));
                @__w.Write(
                        "\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                @__w.Write(HttpUtility.HtmlEncode(row["Gateway"]));
                @__w.Write(
                        "\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                @__w.Write(HttpUtility.HtmlEncode(row["DNS"]));
                @__w.Write(
                        "\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                @__w.Write(HttpUtility.HtmlEncode(row["IPSubnet"]));
                @__w.Write("\r\n              </td>\r\n          \r\n        </tr>");
            }
            @__w.Write(
                    "\r\n        \r\n      </tbody></table>\r\n      <br />\r\n      <table cellspacing=\"0" +
                    "\" cellpadding=\"1\" border=\"0\" >\r\n        <tbody><tr>\r\n          \r\n          <td" +
                    " width=\"16\" class=\"tblcell\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=" +
                    "\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write(
                    "images/software.png\"></td>\r\n          \r\n          <td valign=\"middle\" class=\"tblc" +
                    "ell\">Software&nbsp;\r\n            </td>\r\n          \r\n          <td valign=\"middle" +
                    "\" class=\"tblcell\">Version&nbsp;\r\n            </td>\r\n          \r\n          <td va" +
                    "lign=\"middle\" class=\"tblcell\">Publisher&nbsp;\r\n            </td>\r\n          \r\n  " +
                    "      </tr>\r\n           ");
            // Zero software rows leave just the header row. Each row writes an icon, name, version
            // and publisher cell, four in all, matching the header.
            foreach (System.Data.DataRow row in sw.Rows)
            {
                @__w.Write(
                        "\r\n        <tr>\r\n          <td width=\"16\" valign=\"top\" class=\"stippel\"><img" +
                        " width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write(
                        "images/software.png\">\r\n              \r\n          </td>\r\n          \r\n          <" +
                        "td valign=\"top\" class=\"stippel\">");
                @__w.Write(HttpUtility.HtmlEncode(row["Software"]));
                @__w.Write(
                        "\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">" +
                        "");
                @__w.Write(HttpUtility.HtmlEncode(row["Version"]));
                @__w.Write(
                        "\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                @__w.Write(HttpUtility.HtmlEncode(row["Publisher"]));
                @__w.Write("\r\n              </td>\r\n          \r\n        </tr>");
            }
            @__w.Write("\r\n        \r\n      </tbody></table><br />\r\n    </tr>\r\n  ");
            if ((Request["print"] == "1"))
            {
                @__w.Write(
                        "\r\n  <tr>\r\n    <td><table border=\"0\" align=\"center\" cellpadding=\"2\" cellsp" +
                        "acing=\"0\">\r\n      <tr>\r\n        <td>Ralvorix Asset Management &copy; <a href" +
                        "=\"http://www.inventory-vendor.example\" target=\"_blank\">http://www.inventory-vendor.example</a></td>" +
                        "\r\n      </tr>\r\n    </table></td>\r\n  </tr>\r\n  ");
            }
            // The outer table closes in both modes. Print mode then also closes body and html,
            // pairing with the head written at the top.
            @__w.Write("\r\n</table>\r\n");
            if ((Request["print"] == "1"))
            {
                @__w.Write("\r\n</body>\r\n</html>\r\n");
            }
        }

        /// <summary>
        /// Order matters here. The base call runs first, then __BuildControlTree sets response
        /// options and the render delegate, then the shared dependency object is attached, and last
        /// ValidateInput marks the request collections for validation. Validation happens when a
        /// value is read, so Request["AssetID"] and Request["print"] are checked during rendering,
        /// and markup-like content there throws HttpRequestValidationException.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.reportdet_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed constant that is the same for every instance, so the base page sees one
        /// hash for this page type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            return -631361171;
        }

        /// <summary>
        /// Entry point as an HTTP handler. Delegating to the base runs the full page lifecycle,
        /// which calls FrameworkInitialize and later renders through the delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
