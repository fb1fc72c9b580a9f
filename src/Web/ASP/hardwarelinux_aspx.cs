/*
 * Renders hardware and configuration details for one asset inside the asset master page. It runs a
 * permission check, loads a DataTable from a stored procedure chosen by the subdet and maindet
 * query values, writes a submenu of links for the chosen section, then writes the rows either one
 * field per line or as a grid. The constructor caches the file dependencies in static fields, and
 * FrameworkInitialize builds the control tree that binds the master page and hooks
 * __RenderContent2 into the "assetdetail" content area. All HTML output and all request-driven
 * logic happen inside __RenderContent2 while the page renders.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// The page is its own HTTP handler. Implementing IReadOnlySessionState gives it read access to
    /// session state but not write access, since that marker interface extends
    /// IRequiresSessionState.
    /// </summary>
    public class hardwarelinux_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor call so that the dependency list below is built once per
        /// application domain rather than once per request.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list shared by every instance. FrameworkInitialize passes
        /// it to AddWrappedFileDependencies, so it must be filled before that method runs.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Each request creates a new page instance, but only the first one fills the static
        /// dependency cache. Later instances only set their own virtual path.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public hardwarelinux_aspx() {
            string[] dependencies;
            // The app-relative path identifies this page to the framework and must match the path
            // used for the first dependency entry.
            this.AppRelativeVirtualPath = "~/hardwarelinux.aspx";
            // The check has no lock, so two concurrent first requests may both build the list. The
            // last assignment wins, and both lists hold the same five paths.
            if ((hardwarelinux_aspx.@__initialized == false)) {
                // Five entries: this page, the two master pages and the code file of each. A
                // change to any of them invalidates the page.
                dependencies = new string[5];
                dependencies[0] = "~/hardwarelinux.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                // The wrapped object, not the raw string array, is what FrameworkInitialize later
                // hands to AddWrappedFileDependencies.
                hardwarelinux_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                hardwarelinux_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// A typed view of Context.Profile. The cast throws if the configured profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false stops the framework from wiring handlers such as Page_Load by naming
        /// convention. All page logic runs from the render delegate instead.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        /// <summary>
        /// A typed view of the application object. The cast assumes the application class is
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Hides Page.Master with a version typed as asset_master, matching MasterPageFile
        /// "~/asset.master". A different master type would make this getter throw.
        /// </summary>
        public new asset_master Master {
            get {
                return ((asset_master)(base.Master));
            }
        }
        
        /// <summary>
        /// Builder for the "assethead" content area. It adds nothing, so this page contributes no
        /// content to that placeholder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
        }
        
        /// <summary>
        /// Builder for the "assetdetail" content area. Instead of adding child controls, it
        /// registers __RenderContent2 as the container's render method, so the markup is written
        /// directly when the container renders.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the whole detail view in one pass. It loads data, renders the section submenu,
        /// then chooses between a license error, a per-row field list (long=1), a grid, or an
        /// empty-result message. Local variables set near the top (dt, host, isExtraInfoType,
        /// extraInfoIconPath, dmidecode, extraInfoTypes, linkString, extraParams, maindet) feed
        /// every later branch, so reordering the early statements can break them.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            
            // Runs before any query or further output, so the AssetsList permission check is
            // decided before any asset data is read.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetsList);
            
            #line 11 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
             // assetid must be present and numeric, or Int32.Parse throws. The host lookup may
             // return null, and the queries then pass hostId 0. dt starts as an empty table so
             // that later Rows.Count checks work when no query runs.
             int i; string title = ""; var host = LS.Controllers.Citrix.CitrixHostController.GetHostByAssetId(Int32.Parse(Request["assetid"])); string subdet = Request["subdet"]; System.Data.DataTable dt = new System.Data.DataTable();
                             // subdet must be non-null here because Contains is called on it. An
                             // underscore marks an extra-info subsection such as "ExtraInfo_9".
                             // The regex limits subdet to ASCII letters, digits and underscores,
                             // and it must pass before subdet is appended to a procedure name.
                             bool isExtraInfoType = subdet.Contains("_"); string extraInfoIconPath = ""; bool safeSubdet = System.Text.RegularExpressions.Regex.IsMatch(subdet, "^[A-Za-z0-9_]+$");
                            // The part before the first underscore picks the procedure. For
                            // example, subdet "ExtraInfo_9" runs "Web50configcitrixhostExtraInfo".
                            // Any text after a second underscore is ignored.
                            if (isExtraInfoType && safeSubdet) { string storedProc = "Web50configcitrixhost" + subdet.Split('_')[0]; 
                            // The part after the underscore is passed as @infoTypeId and must also
                            // be an integer, because Convert.ToInt32 converts it to look up the
                            // row icon. A subdet such as "ExtraInfo_x" passes the regex but throws
                            // here.
                            dt = LS.DB.ExecuteObject(storedProc, true, LS.DB.NewDBParameter("@hostId", host == null ? 0 : host.HostId), LS.DB.NewDBParameter("@infoTypeId", subdet.Split('_')[1])); extraInfoIconPath = LS.Controllers.Citrix.CitrixHostController.GetExtraInfoTypeIcon(Convert.ToInt32(subdet.Split('_')[1])); }
                            else if (!isExtraInfoType && safeSubdet && !String.Equals(Request["maindet"], "azure", StringComparison.InvariantCultureIgnoreCase)) { dt = LS.DB.ExecuteObject("Web50hwlinux" + Request["subdet"], true, LS.DB.NewDBParameter("@AssetID", Request["assetid"]), LS.DB.NewDBParameter("@hostId", host == null ? 0 : host.HostId)); } 
            
            #line default
            #line hidden
            
            #line 22 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// The query expects a tblassetcustom row for the asset, because Rows[0] is read directly, and a
// non-null dmidecodeerror value for the bool cast. The extra-info type list is loaded on every
// request because the xenserver submenu reads it.
bool dmidecode = (bool)LS.DB.ExecuteDataset("Select dmidecodeerror from tblassetcustom WHERE AssetID=@assetID", true, LS.DB.NewDBParameter("@assetID", Request["assetid"])).Rows[0]["dmidecodeerror"]; var extraInfoTypes = LS.Controllers.Citrix.CitrixHostController.GetExtraInfoTypes();
            // The onlySCCM flag is forwarded only to the menu page executed below. It is not added
            // to linkString or extraParams, so the submenu links built later do not carry it.
            string onlySCCM = String.IsNullOrEmpty(Request["onlySCCM"]) ? "" : "&onlySCCM=1";

            
            #line default
            #line hidden
            @__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        ");
            
            #line 26 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// Carries the lin, vm, xen, showAzure and showAws values into every submenu link so they survive
// navigation. Each is URL-encoded as a query value, and the keys are always present even when the
// request lacks them.
string extraParams = "&lin=" + HttpUtility.UrlEncode(Request["lin"]) + "&vm=" + HttpUtility.UrlEncode(Request["vm"]) + "&xen=" + HttpUtility.UrlEncode(Request["xen"]) + "&showAzure=" + HttpUtility.UrlEncode(Request["showAzure"]) + "&showAws=" + HttpUtility.UrlEncode(Request["showAws"]);

            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom: 1px solid #CCCCCC;\">\r\n                    <tr>\r\n                        <td>\r\n                            ");
            
            #line 30 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// Runs the menu page in-process and includes its output at this point in the response. It receives
// the asset id, maindet, the forwarded flags and the onlySCCM switch.
Server.Execute(LS.General.PathPrefix()+"HardwareConfigMenu.aspx?AssetID="+HttpUtility.UrlEncode(Request["assetid"])+"&maindet="+HttpUtility.UrlEncode(Request["maindet"])+extraParams+onlySCCM);

            
            #line default
            #line hidden
            @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n\r\n                ");
            
            #line 34 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // An empty maindet becomes "userinfo", which matches no switch case below, so no submenu is
 // drawn. A missing (null) maindet stays null and likewise matches nothing. linkString is the base
 // of every submenu link and takes maindet without encoding.
 string maindet = Request["maindet"] == "" ? "userinfo" : Request["maindet"] ;  string linkString = LS.General.PathPrefix()+"hardwarelinux.aspx?AssetID="+HttpUtility.UrlEncode(Request["assetid"])+"&maindet="+maindet;
            // Each case writes one row of section links. A link's cfgname, subdet and long values
            // become the next request's query, and that query picks the stored procedure and the
            // layout.
            switch (maindet) { case "hardware": 
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td align=\"left\" valign=\"top\">\r\n                        <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                            <tr>\r\n                                <td>\r\n                                    <img src=\"");
            
            #line 41 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Every submenu link follows the same pattern: image path prefix, then the
            // HTML-encoded linkString, then literal parameters, then the encoded extraParams, then
            // a CSS class from getSubclass.
            @__w.Write("images/processor.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 41 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            // linkString sits inside an href attribute, so it is HTML-encoded and its "&"
            // separators become "&amp;". The literal parts that follow already use "&amp;" to
            // match.
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            // long=0 selects the grid layout on the next request, and long=1 selects the
            // one-field-per-line layout. A link without long also gets the grid, since only the
            // exact string "1" selects the other layout.
            @__w.Write("&amp;cfgname=Processor&amp;subdet=Processor&amp;long=0");
            
            #line 41 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 41 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            // The argument to getSubclass repeats the link's subdet value, so the class it returns
            // can depend on which subsection the link points at.
            @__w.Write(LS.General.getSubclass("Processor"));
            
            #line default
            #line hidden
            @__w.Write("\">Processor</a></td>\r\n                                <td>\r\n                                    <img src=\"");
            
            #line 42 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 42 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            // cfgname and subdet differ in case here ("MemoryDevices" vs "Memorydevices"). subdet
            // is the value that builds the procedure name "Web50hwlinuxMemorydevices" and the icon
            // name.
            @__w.Write("&amp;cfgname=MemoryDevices&amp;subdet=Memorydevices&amp;long=0");
            
            #line 42 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 42 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("Memorydevices"));
            
            #line default
            #line hidden
            @__w.Write("\">Memory devices</a></td>\r\n                                <td>\r\n                                    <img src=\"");
            
            #line 43 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/memory.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 43 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=MemoryController&amp;subdet=Memorycontroller&amp;long=1");
            
            #line 43 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 43 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("Memorycontroller"));
            
            #line default
            #line hidden
            @__w.Write("\">Memory controller</a></td>\r\n                                <td>\r\n                                    <img src=\"");
            
            #line 44 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/bios.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 44 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Bios&amp;subdet=Bios&amp;long=1");
            
            #line 44 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 44 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("Bios"));
            
            #line default
            #line hidden
            @__w.Write("\">Bios</a></td>\r\n                                <td>\r\n                                    <img src=\"");
            
            #line 45 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/baseboard.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 45 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Baseboard&amp;subdet=Baseboard&amp;long=1");
            
            #line 45 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 45 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("Baseboard"));
            
            #line default
            #line hidden
            @__w.Write("\">Baseboard</a></td>\r\n                                <td>\r\n                                    <img src=\"");
            
            #line 46 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/sound.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 46 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Sound&amp;subdet=Sound&amp;long=0");
            
            #line 46 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 46 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("Sound"));
            
            #line default
            #line hidden
            @__w.Write("\">Sound</a></td>\r\n                                <td>\r\n                                    <img src=\"");
            
            #line 47 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 47 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Memorymodules&amp;subdet=Memorymodules&amp;long=0");
            
            #line 47 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 47 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("Memorymodules"));
            
            #line default
            #line hidden
            @__w.Write("\">Memory modules</a></td>\r\n                                <td>\r\n                                    <img src=\"");
            
            #line 48 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/hardware.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 48 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            // subdet is lower-case "pcicards" while cfgname is "Pcicards". The procedure becomes
            // "Web50hwlinuxpcicards", and the grid's row icon is requested as "pcicards.png".
            @__w.Write("&amp;cfgname=Pcicards&amp;subdet=pcicards&amp;long=0");
            
            #line 48 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 48 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("pcicards"));
            
            #line default
            #line hidden
            @__w.Write("\">PCI-cards</a></td>\r\n                                <td>\r\n                                    <img src=\"");
            
            #line 49 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/chassis.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 49 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Enclosure&amp;subdet=Enclosure&amp;long=1");
            
            #line 49 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 49 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("Enclosure"));
            
            #line default
            #line hidden
            @__w.Write("\">Enclosure</a></td>\r\n                            </tr>\r\n\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                ");
            
            #line 54 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // Ends the hardware links. The display case offers a single video-card link.
 break; case "display": 
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td align=\"left\" valign=\"top\">\r\n                        <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                            <tr>\r\n                                <td><span class=\"small\">\r\n                                    <img src=\"");
            
            #line 59 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/video.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"");
            
            #line 59 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            // This link also passes a Title value. The render code here does not read it back;
            // only cfgname, subdet and long are consumed by this page's branches.
            @__w.Write("&amp;cfgname=VIDEOCONTROLLER&amp;subdet=Video&amp;long=1&amp;Title=Devices : Video");
            
            #line 59 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 59 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("Video"));
            
            #line default
            #line hidden
            @__w.Write("\">Video card</a></td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                ");
            
            #line 62 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // The network section has one link.
 break; case "network": 
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td align=\"left\" valign=\"top\">\r\n                        <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                            <tr>\r\n                                <td><span class=\"small\">\r\n                                    <img src=\"");
            
            #line 67 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/network.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"");
            
            #line 67 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            // There is no long parameter, so network results always use the grid layout.
            @__w.Write("&amp;cfgname=Network&amp;subdet=Network");
            
            #line 67 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 67 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("Network"));
            
            #line default
            #line hidden
            @__w.Write("\">Network</a></td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                ");
            
            #line 70 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // For the xenserver section, an extra wrapping table is opened only when the current subdet is an
 // extra-info type. The matching close and the list of extra-info links are written after the
 // fixed links below.
 break; case "xenserver": if(isExtraInfoType) { 
            
            #line default
            #line hidden
            // This opening tag is closed inside the second isExtraInfoType block further down.
            // Both blocks test the same flag, so they stay paired.
            @__w.Write("\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom: 1px solid #CCCCCC;\">\r\n                    ");
            
            #line 73 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td align=\"left\" valign=\"top\">\r\n                            <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                                <tr>\r\n                                    <td><img src=\"");
            
            #line 77 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/XENServer_Host16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href= \"");
            
            #line 77 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Host&amp;subdet=Host&amp;long=1");
            
            #line 77 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 77 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("Host"));
            
            #line default
            #line hidden
            @__w.Write("\">Host</a></td>\r\n                                    <td><img src=\"");
            
            #line 78 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/PCIs.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 78 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=PCIs&amp;subdet=PCIs&amp;long=0");
            
            #line 78 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 78 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("PCIs"));
            
            #line default
            #line hidden
            @__w.Write("\">PCIs</a></td>\r\n                                    <td><img src=\"");
            
            #line 79 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/PhysicalCPUs.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 79 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=PhysicalCPUs&amp;subdet=PhysicalCPUs&amp;long=0");
            
            #line 79 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 79 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("PhysicalCPUs"));
            
            #line default
            #line hidden
            @__w.Write("\">Physical CPUs</a></td>\r\n                                    <td><img src=\"");
            
            #line 80 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/CrashDumps.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 80 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=CrashDumps&amp;subdet=CrashDumps&amp;long=0");
            
            #line 80 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 80 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("CrashDumps"));
            
            #line default
            #line hidden
            @__w.Write("\">Crash Dumps</a></td>\r\n                                    <td><img src=\"");
            
            #line 81 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/ExtraInfo.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 81 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=");
            
            #line 81 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            // The generic Extra Info link targets the first entry returned by GetExtraInfoTypes,
            // so that list must hold at least one item. This Name is written without HTML
            // encoding.
            @__w.Write(extraInfoTypes[0].Name);
            
            #line default
            #line hidden
            // The subdet is built as "ExtraInfo_" plus the type id, for example "ExtraInfo_2". On
            // the next request this sends data loading down the extra-info branch, with "2" as
            // @infoTypeId.
            @__w.Write("&amp;subdet=ExtraInfo_");
            
            #line 81 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraInfoTypes[0].InfoTypeId));
            
            #line default
            #line hidden
            @__w.Write("&amp;long=0");
            
            #line 81 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 81 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("ExtraInfo"));
            
            #line default
            #line hidden
            @__w.Write("\">Extra Info</a></td>\r\n                                    <td><img src=\"");
            
            #line 82 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/patches.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 82 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Patches&amp;subdet=Patches&amp;long=0");
            
            #line 82 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 82 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("Patches"));
            
            #line default
            #line hidden
            @__w.Write("\">Patches</a></td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    ");
            
            #line 85 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // Shown only while an extra-info subsection is selected. It closes the extra table and adds one
 // link per extra-info type, so the user can switch between types.
 if (isExtraInfoType) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                </table>\r\n\r\n                <tr>\r\n                    <td align=\"left\" valign=\"top\">\r\n                        <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                            <tr>\r\n                                ");
            
            #line 91 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // One cell per type from the list loaded earlier. An empty list yields an empty row.
 foreach (LS.Models.Citrix.CitrixHostExtraInfoType extraInfoType in extraInfoTypes) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <td>\r\n                                    <img src=\"");
            
            #line 93 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 93 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            // Each type supplies its own 16-pixel icon file name under the images folder.
            @__w.Write(HttpUtility.HtmlEncode(extraInfoType.ExtraInfoTypeIcon16));
            
            #line default
            #line hidden
            @__w.Write(" \" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                                    <a href=\"");
            
            #line 94 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("hardwarelinux.aspx?AssetID=");
            
            #line 94 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            // These links build their own URL from assetid instead of using linkString. That is
            // why maindet is written as a literal next.
            @__w.Write(HttpUtility.UrlEncode(Request["assetid"]));
            
            #line default
            #line hidden
            // maindet is fixed to xenserver so the link returns to this section whatever maindet
            // the current request used.
            @__w.Write("&amp;maindet=xenserver&amp;cfgname=");
            
            #line 94 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraInfoType.Name));
            
            #line default
            #line hidden
            @__w.Write("&amp;subdet=ExtraInfo_");
            
            #line 94 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraInfoType.InfoTypeId));
            
            #line default
            #line hidden
            @__w.Write("&amp;Title=");
            
            #line 94 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraInfoType.Name));
            
            #line default
            #line hidden
            
            #line 94 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 94 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            // Unlike the fixed links, the class name here is HTML-encoded, and the key passed to
            // getSubclass matches the subdet this link sets.
            @__w.Write(HttpUtility.HtmlEncode(LS.General.getSubclass("ExtraInfo_" + extraInfoType.InfoTypeId)));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 94 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraInfoType.Name));
            
            #line default
            #line hidden
            @__w.Write(" </a>\r\n                                </td>\r\n                                ");
            
            #line 96 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                ");
            
            #line 101 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 }  break; case "disk": 
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td align=\"left\" valign=\"top\">\r\n                        <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                            <tr>\r\n                                <td>\r\n                                    <img src=\"");
            
            #line 106 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The disk section links to partitions, volumes and CD-ROM data.
            @__w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 106 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Diskpartition&amp;subdet=Diskpartition&amp;long=0");
            
            #line 106 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 106 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("Diskpartition"));
            
            #line default
            #line hidden
            @__w.Write("\">Partitions</a></td>\r\n                                <td>\r\n                                    <img src=\"");
            
            #line 107 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/drives.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 107 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            // Volumes, like Network, passes no long value and is always shown as a grid.
            @__w.Write("&amp;cfgname=Volumes&amp;subdet=Volumes");
            
            #line 107 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 107 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("Volumes"));
            
            #line default
            #line hidden
            @__w.Write("\">Volumes</a></td>\r\n                                <td>\r\n                                    <img src=\"");
            
            #line 108 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/ide.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            #line 108 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(linkString));
            
            #line default
            #line hidden
            @__w.Write("&amp;cfgname=Cdrom&amp;subdet=Cdrom&amp;long=0");
            
            #line 108 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraParams));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"");
            
            #line 108 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.getSubclass("Cdrom"));
            
            #line default
            #line hidden
            @__w.Write("\">CDrom</a></td>\r\n                            </tr>\r\n\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                ");
            
            #line 113 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// Closes the switch. Any other maindet, including null, "userinfo" and "azure", falls through
// without a submenu row.
break; }
            
            #line default
            #line hidden
            @__w.Write("\r\n        </tr>\r\n\r\n        ");
            
            #line 116 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // maindet is compared here ignoring case, unlike the switch above. If the master's license denies
 // feature access, an error page replaces the data. The query has already run, so this gates only
 // the display.
 if (String.Equals(Request["maindet"], "xenserver", StringComparison.InvariantCultureIgnoreCase) && !((assetmaster)Master).license.HasAccessToFeatures()) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td>\r\n                ");
            
            #line 119 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// Passes the XENSERVER license feature as its integer value so the error page can name the missing
// feature.
Server.Execute(LS.General.PathPrefix()+"FeatureError.aspx?assetpage=1&feature="+((int)LS.Enums.LicenseFeature.XENSERVER).ToString()); 
            
            #line default
            #line hidden
            @__w.Write("\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 122 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } else if (String.Equals(Request["maindet"], "azure", StringComparison.InvariantCultureIgnoreCase) && !((assetmaster)Master).license.HasAccessToFeatures()) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td>\r\n                ");
            
            #line 125 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// Same gate for azure. For azure no data query ran, so a licensed azure request reaches neither
// table nor message.
Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)LS.Enums.LicenseFeature.AZURE).ToString()); 
            
            #line default
            #line hidden
            @__w.Write("\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 128 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } else if (!String.Equals(Request["maindet"], "azure", StringComparison.InvariantCultureIgnoreCase)) { if (dt.Rows.Count > 0) { int count = 0;
                        // Non-azure requests with rows get a table. long must equal exactly "1"
                        // for the vertical layout; any other value or a missing value selects the
                        // grid. An empty dt falls to the message branch at the end.
                        if (Request["long"] == "1") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                    ");
            
            #line 134 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // count numbers the rows in their headers. It is declared once outside the loop so it keeps
 // rising across rows.
 foreach(DataRow row in dt.Rows) { count++; 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        ");
            
            #line 136 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // With maindet present, each row header gets a top border. A null maindet drops the border.
 if (Request["maindet"] != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <td colspan=\"4\" class=\"mhead lijntje\" style=\"border-top:1px solid #CCCCCC; height: 19px \">\r\n                            ");
            
            #line 138 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } else { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <td colspan=\"4\" class=\"mhead lijntje\" style=\"height: 19px \">\r\n                                ");
            
            #line 140 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } 
            
            #line default
            #line hidden
            
            #line 141 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // The subsection name doubles as the header icon name, except "system" (any case), which maps to
 // "systemproduct.png". subdet must be non-null here.
 String subdetIcon = Request["subdet"]; if (subdetIcon.ToLower() == "system") { subdetIcon = "systemproduct"; } 
            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                                <img src=\"");
            
            #line 143 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 143 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            // Encoded because the value comes straight from the query string into an attribute.
            @__w.Write(HttpUtility.HtmlEncode(subdetIcon));
            
            #line default
            #line hidden
            @__w.Write(".png\" align=\"absbottom\" />&nbsp;");
            
            #line 143 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(Request["subdet"]));
            
            #line default
            #line hidden
            @__w.Write(" ");
            
            #line 143 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // Numbering appears only when there are several rows. Two memory modules give headers
 // "Memorymodules 1" and "Memorymodules 2"; a single row gets no number.
 if (dt.Rows.Count>1) { @__w.Write(count);} 
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    </tr>\r\n                    <tr>\r\n                        ");
            
            #line 145 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// i restarts at 1 for every data row, so striping restarts in each block. Columns whose caption is
// "notscanned" are never listed.
i=1; foreach(DataColumn column in dt.Columns) { if (LS.Strings.LCase(column.Caption)!="notscanned") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </tr>\r\n                    ");
            
            #line 147 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// Empty values are skipped, as are timestamp-like captions, "applied", an asset tag reading "No
// Asset Tag" and a version of "N/A". Inside the switch, continue moves to the next column, so a
// skipped column does not advance i.
if (row[column.Caption].ToString()!="") {    switch(LS.Strings.LCase(column.Caption)) { case "lastseen": continue;case "last scanned": continue;case "last changed": continue;case "lastchanged": continue;case "last seen": continue; case "lastscanned": continue; case "applied": continue; case "smbiosassettag": if(row[column.Caption].ToString() == "No Asset Tag")continue; break; case "version": if(row[column.Caption].ToString()=="N/A") continue; break; } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr ");
            
            #line 147 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // Alternate striping: the 2nd, 4th and later shown fields get class "ne".
 if (i%2==0) { 
            
            #line default
            #line hidden
            @__w.Write("class=\"ne\"");
            
            #line 147 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n                        <td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" style=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\r\n                        <td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\"><b>");
            
            #line 149 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            // The column caption is the field label, so the stored procedure's column aliases are
            // what the user reads.
            @__w.Write(HttpUtility.HtmlEncode(column.Caption));
            
            #line default
            #line hidden
            @__w.Write(":&nbsp;</b></td>\r\n                        <td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">\r\n                            ");
            
            #line 151 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// shown records whether a special format already wrote the value. If not, the raw value is written
// below. For Host rows, memoryoverhead is formatted as memory.
bool shown = false; switch (column.Caption.ToLowerInvariant()) { case "memoryoverhead":
                                                                  float val = 0;
                                                                  // Only the Host subsection gets this format. The
                                                                  // value is parsed with the current culture and
                                                                  // passed on in invariant form, so "512" becomes
                                                                  // "512" regardless of the server's decimal
                                                                  // separator.
                                                                  if (Request["subdet"].ToLower() == "host" && float.TryParse(row[column.Caption].ToString(), out val)) {
                                                                  @__w.Write(LS.General.FormatMemory(val.ToString(CultureInfo.InvariantCulture), true)); 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            ");
            
            #line 154 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
shown = true;
                                                                }
                                                                // For Host rows, ismaster and enabled print as yes
                                                                // or no instead of the raw boolean text.
                                                                break; case "ismaster": case "enabled": bool tempBool;


                                                                // Boolean.TryParse accepts "True" or "False" in any
                                                                // case. A value such as "1" fails, and the raw value
                                                                // is shown instead.
                                                                if (Request["subdet"].ToLower() == "host" && Boolean.TryParse(row[column.Caption].ToString(), out tempBool)) {
                                                                  @__w.Write(HttpUtility.HtmlEncode(tempBool ? "yes" : "no"));  
            
            #line default
            #line hidden
            @__w.Write("\r\n                            ");
            
            #line 159 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
shown = true;
                                                                }
                                                                // Every column without a special format, and any
                                                                // special column whose value fails to parse, ends up
                                                                // in the plain output below.
                                                                break; } if (!shown) { 
            
            #line default
            #line hidden
            
            #line 161 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            // The object overload encodes the value's string form, so numbers and dates print as
            // ToString gives them.
            @__w.Write(HttpUtility.HtmlEncode(row[column.Caption]));
            
            #line default
            #line hidden
            @__w.Write("\r\n                            ");
            
            #line 161 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } 
            
            #line default
            #line hidden
            // Each field is a four-cell row: an indent, the bold caption, the value and a filler
            // cell that takes the remaining width.
            @__w.Write("\r\n                                                    \r\n                        </td> <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n                    </tr>");
            
            #line 165 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// i counts only fields actually written. With columns Name, LastSeen and Vendor, Name gets i=1 (no
// stripe), LastSeen is skipped, and Vendor gets i=2 (striped). The braces close the value check,
// caption check, column loop and row loop.
i++;}}}} 
            
            #line default
            #line hidden
            // Ends the vertical layout. The grid branch that follows draws one header row and then
            // one table row per data row.
            @__w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 169 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
} else { 
            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td>");
            
            #line 171 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// In the grid, i counts data rows across the whole table. It is not reset per row as in the
// vertical layout.
i=1; 
            
            #line default
            #line hidden
            @__w.Write("\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"border-top:1px solid #CCCCCC;\">\r\n                    <tr>\r\n                        <td width=\"10\" class=\"tblcell\">&nbsp;</td>\r\n                        ");
            
            #line 183 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // For xenserver extra-info subsections 2, 9 and 10, the "key" column is hidden from both the
 // header and the cells.
 var filtered = new List<string> {"extrainfo_2", "extrainfo_9", "extrainfo_10"};
// title ends up as the caption of the last column that passes the key filter. It is assigned
// before the timestamp check, so a trailing timestamp column still sets it, and the row loop below
// tests it.
foreach(DataColumn column in dt.Columns) { if (!(column.Caption.ToLower() == "key" && Request["maindet"].ToLower() == "xenserver" && filtered.Contains(Request["subdet"].ToLower()))) { title=column.Caption;
            // Timestamp captions are left out of the header. The cell loop applies the same list,
            // so headers and cells keep the same column count.
            switch (LS.Strings.LCase(column.Caption)) { case "lastseen": continue;case "last scanned": continue;case "last changed": continue;case "lastchanged": continue;case "last seen": continue; case "lastscanned": continue; } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">");
            
            #line 185 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            // Header captions are encoded, as in the vertical layout.
            @__w.Write(HttpUtility.HtmlEncode(column.Caption));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                        ");
            
            #line 186 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 }} 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </tr>\r\n\r\n                    ");
            
            #line 189 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// The test looks at title, not at the row. If the last considered column is "notscanned", every
// data row is suppressed and only the header remains.
foreach(DataRow row in dt.Rows) { if (LS.Strings.LCase(title)!="notscanned") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr ");
            
            #line 191 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // Rows are striped by position: the second, fourth and later rows get class "ne".
 if (i%2==0) { 
            
            #line default
            #line hidden
            @__w.Write("class=\"ne\"");
            
            #line 191 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n                        <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n                            ");
            
            #line 193 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// Extra-info rows use the icon looked up during data loading. Other rows use the raw subdet name
// as the icon file, with no "system" mapping here.
if (isExtraInfoType) {
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <img src=\"");
            
            #line 194 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 194 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(HttpUtility.HtmlEncode(extraInfoIconPath));
            
            #line default
            #line hidden
            @__w.Write("\" width=\"16\" height=\"16\" />\r\n                            ");
            
            #line 195 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
} else { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <img src=\"");
            
            #line 196 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 196 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            // The query value is encoded because it becomes part of the image path attribute.
            @__w.Write(HttpUtility.HtmlEncode(Request["subdet"]));
            
            #line default
            #line hidden
            @__w.Write(".png\" width=\"16\" height=\"16\" />\r\n                            ");
            
            #line 197 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
} 
            
            #line default
            #line hidden
            
            #line 198 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // j numbers the cells written in this row so the first shown cell can get its own styling.
 int j=0; 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        </td>\r\n                        ");
            
            #line 200 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// The key and timestamp filters must match the header loop exactly, or cells shift under the wrong
// captions.
foreach(DataColumn column in dt.Columns) { if (!(column.Caption.ToLower() == "key" && Request["maindet"].ToLower() == "xenserver" && filtered.Contains(Request["subdet"].ToLower()))) { switch (LS.Strings.LCase(column.Caption)) { case "lastseen": continue;case "last scanned": continue;case "last changed": continue;case "lastchanged": continue;case "last seen": continue; case "lastscanned": continue; }
                // j increases only after the filters, so it counts visible cells. A skipped
                // timestamp does not take the first position.
                j++; 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <td valign=\"top\"\r\n                            ");
            
            #line 203 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// The first visible cell gets class "stippel", right-aligned if its caption is "family". Later
// cells get "lef" for a size column and "cll" with left alignment otherwise.
if(j==1) { if (column.Caption.ToLower() == "family") { 
            
            #line default
            #line hidden
            @__w.Write("class=\"stippel\" align=\"right\"");
            
            #line 203 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } else { 
            
            #line default
            #line hidden
            @__w.Write("class=\"stippel\"");
            
            #line 203 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } } else { if (column.Caption.ToLower() == "size") { 
            
            #line default
            #line hidden
            @__w.Write("class=\"lef\"");
            
            #line 203 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } else { 
            
            #line default
            #line hidden
            @__w.Write("class=\"cll\" align=\"left\"");
            
            #line 203 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } }
            
            #line default
            #line hidden
            @__w.Write(" style=\"max-width:200px\">\r\n                            ");
            
            #line 204 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // Every value is first read as text. tempFloat receives a parsed number only in the two size
 // cases below.
 string temp = row[column.Caption].ToString(); float tempFloat=0f;
                                                                // For partition size, used and available, and for
                                                                // patch size, a value that parses with the current
                                                                // culture is formatted as memory. Unparsable text
                                                                // falls to plain output.
                                                                if ((( (Request["subdet"].ToLower() == "diskpartition" && (column.Caption.ToLower() == "size" || column.Caption.ToLower() == "used" || column.Caption.ToLower() == "available")) && float.TryParse(temp,out tempFloat))) || 
                                                                    ( Request["subdet"].ToLower() == "patches" && column.Caption.ToLower() == "size" && float.TryParse(temp, out tempFloat)) ) { 
            
            #line default
            #line hidden
            
            #line 207 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            // The parsed value is multiplied by 1024 before formatting, so a stored 2.5 is passed
            // to FormatMemory as "2560". Invariant formatting keeps a period as the decimal
            // separator.
            @__w.Write(LS.General.FormatMemory((tempFloat*1024).ToString(CultureInfo.InvariantCulture),true));
            
            #line default
            #line hidden
            @__w.Write("\r\n                            ");
            
            #line 208 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
}
                                                                else if(Request["subdet"].ToLower() == "patches" && column.Caption.ToLower() == "applied")
                                                                {
                                                                // A patch's applied value is cast straight to
                                                                // DateTime and printed in the current user's date
                                                                // format. That column must therefore hold a date,
                                                                // not DBNull.
                                                                @__w.Write(((DateTime)row[column.Caption]).ToString(LS.User.Current().DateTimeFormat));  
            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                            ");
            
            #line 212 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
}
                                                                else { 
            
            #line default
            #line hidden
            
            #line 213 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            // All other cells are encoded text of the value, so an empty or DBNull value renders
            // as an empty cell.
            @__w.Write(HttpUtility.HtmlEncode(temp));
            
            #line default
            #line hidden
            @__w.Write("\r\n                            ");
            
            #line 213 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } 
            
            #line default
            #line hidden
            @__w.Write(" \r\n                        </td>\r\n                        ");
            
            #line 215 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
}} 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </tr>\r\n                    ");
            
            #line 217 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
// Advances the row counter for striping. The braces close the title check and the row loop.
i++;}} 
            
            #line default
            #line hidden
            @__w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 221 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
}}
                    else { 
            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td>\r\n                <br />\r\n                ");
            
            #line 225 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 // An empty result shows the dmidecode hint when dmidecodeerror is true, unless subdet is exactly
 // "Diskpartition" or "Network". The comparison is case-sensitive, so "network" still gets the
 // hint.
 if(Request["subdet"]!="Diskpartition" && Request["subdet"]!="Network" && dmidecode != false) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                         &nbsp; &nbsp;<img src=\"");
            
            #line 226 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/hand.png\" width=\"16\" height=\"16\" align=\"absbottom\"><a style=\"color:red\" href=\"http://www.ralvorix.example/kb/41/Dmidecode-not-installed-during-linux-scanning.html\" target=\"_blank\"> More information about this asset is available if you install dmidecode. </a>\r\n                ");
            
            #line 227 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } else { 
            
            #line default
            #line hidden
            // In all other empty cases the user sees a plain "No information found".
            @__w.Write("\r\n                        &nbsp;No information found<br />\r\n                <br />\r\n                ");
            
            #line 230 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 233 "D:\Development\Ralvorix\main\client5.5\asset\hardwarelinux.aspx"
 } } 
            
            #line default
            #line hidden
            // Closes the outer table opened near the start of the method. Every branch above
            // writes only rows inside it.
            @__w.Write("\r\n    </table>\r\n");
        }
        
        /// <summary>
        /// Configures the page from its directives and registers both content templates.
        /// FrameworkInitialize calls it before the page lifecycle starts.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.hardwarelinux_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The master page file has to be set this early, because the framework rejects changes
            // to it after PreInit.
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state and event validation off, the page keeps no control state between
            // requests. All state arrives through the query string.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Applies the request culture before the templates are added. That culture governs the
            // culture-dependent float parsing in the render method.
            this.InitializeCulture();
            // The names must match the master's ContentPlaceHolder IDs. "assethead" gets the empty
            // builder, and "assetdetail" gets the builder that hooks the render method.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            // A single line break is the page's only parsed child outside the content templates.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Order matters here: the base setup runs first, then the control tree and master page,
        /// then the cached dependencies, and finally input validation is switched on before any
        /// request values are read.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(hardwarelinux_aspx.@__fileDependencies);
            // With validation enabled, reading Form, QueryString or Cookies values throws if they
            // contain markup-like input. The render method's many Request reads go through this
            // check.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value, so every instance of this page type reports the same type hash.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 283816794;
        }
        
        /// <summary>
        /// Delegates to the standard page pipeline. The override exists only to expose the
        /// IHttpHandler entry point on this type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
