/*
 * Renders the configuration tab strip for one asset as raw HTML: a row of icon-and-link cells
 * pointing to detail pages. Construction records the page's file dependencies once in static
 * fields. FrameworkInitialize then builds the control tree, which hands all output to
 * __Render__control1, and switches on request validation before rendering reads any request value.
 * __Render__control1 builds two query-string suffixes from the request and looks up the asset's
 * SCCM record. It then picks one of five menus (Windows, Linux, VMware-only, AWS-only, Mac) by
 * testing request flags in a fixed order, and writes nothing when none matches.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Implementing IRequiresSessionState gives the request read-write session access, although the
    /// render code in this class reads only request values.
    /// </summary>
    public class hardwareconfigmenu_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Set by the first constructed instance, so that __fileDependencies is built once per
        /// application domain and shared by every later instance.
        /// </summary>
        private static bool __intialized;
        /// <summary>
        /// Holds the wrapped dependency list returned by GetWrappedFileDependencies.
        /// FrameworkInitialize hands it to AddWrappedFileDependencies on every instance, so it has
        /// to be set before any instance initializes; the constructor guarantees this.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Sets the virtual path on every instance. Only on the first instance does it build the
        /// one-entry dependency list, which names just the .aspx markup file.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public hardwareconfigmenu_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/HardwareConfigMenu.aspx";
            if ((global::ASP.hardwareconfigmenu_aspx.__intialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/HardwareConfigMenu.aspx";
                // The wrapped object is opaque here; it is only stored and later passed back to
                // AddWrappedFileDependencies.
                global::ASP.hardwareconfigmenu_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.hardwareconfigmenu_aspx.__intialized = true;
            }
        }

        /// <summary>
        /// Typed view of the current user's profile. The cast throws InvalidCastException if
        /// Context.Profile is not a DefaultProfile. Nothing in this class reads it.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false turns off automatic wiring of methods such as Page_Load to page events,
        /// so any such handler added to this class would not run. All output here comes from the
        /// render delegate.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }

        /// <summary>
        /// Exposes the request's HttpApplication as global_asax. The cast fails if the application
        /// instance is of another type. Nothing in this class reads it.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Runs InitializeCulture before anything renders, so culture settings are in place for the
        /// output. It then registers __Render__control1 as the render delegate, so the page's HTML
        /// comes entirely from that method; no child controls are added.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.hardwareconfigmenu_aspx __ctrl) {
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Writes the whole menu to __w; parameterContainer is not used. The opening block computes
        /// values shared by all menus. An if/else-if chain on request values then selects at most
        /// one menu. Each menu is wrapped in the same outer table with class compmenu and a grey
        /// bottom border.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
#line 1 "HardwareConfigMenu.aspx"
 
// Request[...] searches the query string, form, cookies and server variables, and returns null for
// a missing key. oSCCM becomes "&onlySCCM=1" whenever onlySCCM has any non-empty value, even "0",
// and "" otherwise. It is appended only to getParamsLin, and it also acts as the switch that hides
// the fixed Linux tabs.
string oSCCM = String.IsNullOrEmpty(Request["onlySCCM"])? "" : "&onlySCCM=1";
// Query-string suffix for the Windows menu and the AWS-only menu. Every key is always emitted, and
// each value is URL-encoded so an & or = inside a value cannot split the query. Example:
// assetid=42, win=1, lin=0, vm=0, showAzure=0, showAws=0 gives
// "&AssetID=42&win=1&lin=0&vm=0&showAzure=0&showAws=0". It carries neither xen nor onlySCCM.
string getParams = "&AssetID=" + System.Web.HttpUtility.UrlEncode(Request["assetid"]) + "&win=" + System.Web.HttpUtility.UrlEncode(Request["win"]) + "&lin=" + System.Web.HttpUtility.UrlEncode(Request["lin"]) + "&vm=" + System.Web.HttpUtility.UrlEncode(Request["vm"]) + "&showAzure=" + System.Web.HttpUtility.UrlEncode(Request["showAzure"]) + "&showAws=" + System.Web.HttpUtility.UrlEncode(Request["showAws"]);
// Same keys as getParams, with &xen= inserted after vm and oSCCM appended last; the Linux and
// VMware-only menus use it. With the example above plus xen=1 and onlySCCM=1 it becomes
// "&AssetID=42&win=1&lin=0&vm=0&xen=1&showAzure=0&showAws=0&onlySCCM=1", so both flags reach the
// linked pages.
string getParamsLin = "&AssetID=" + System.Web.HttpUtility.UrlEncode(Request["assetid"]) + "&win=" + System.Web.HttpUtility.UrlEncode(Request["win"]) + "&lin=" + System.Web.HttpUtility.UrlEncode(Request["lin"]) + "&vm=" + System.Web.HttpUtility.UrlEncode(Request["vm"]) + "&xen=" + System.Web.HttpUtility.UrlEncode(Request["xen"]) + "&showAzure=" + System.Web.HttpUtility.UrlEncode(Request["showAzure"]) + "&showAws=" + System.Web.HttpUtility.UrlEncode(Request["showAws"])+oSCCM;

// Runs on every request before any branch is chosen, with a new repository and controller each
// time. Int32.Parse throws if assetid is missing, not an integer, or outside the int range. The
// render therefore fails without a numeric assetid, even for menus that never read sccmInfo. A
// null result is what hides the SCCM tab in the Windows, Linux and Mac menus.
LS.Models.Sccm.SccmAsset sccmInfo = (new LS.Controllers.Sccm.SccmController(new LS.DAL.SccmRepository())).GetSccmInfoByAssetId(Int32.Parse(Request["assetid"]));

        
#line default
#line hidden
            
#line 11 "HardwareConfigMenu.aspx"
 // Windows menu. It is chosen when win is exactly "1", or when lin is "0" and fromhardwarepage is
 // "1". The tests are plain string equality, so "true" or " 1" never match and a missing key
 // matches nothing. Example: win=0, lin=0, fromhardwarepage=1 lands here, because this test runs
 // before the Linux one.
 if (Request["win"] == "1" || (Request["lin"] == "0" && Request["fromhardwarepage"] == "1")){
        
#line default
#line hidden

            // Opens the full-width outer table and the inner table whose single row holds one cell
            // per tab. The closing tags are written only after the last optional tab, so the
            // conditional cells stay inside that row.
            __w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom: 1px solid #CCCCCC;\">\r\n" +
"    <tr>\r\n" +
"        <td>\r\n" +
"            <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n" +
"                <tr>                  \r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 21 "HardwareConfigMenu.aspx"
                         // Each tab is an icon image and a link, and both start with whatever
                         // LS.General.PathPrefix returns. The literal that follows begins directly
                         // with images/ or a page name, so no separator is added here.
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // Every link follows one pattern: the page name, then fixed maindet, cfgname, subdet,
            // long and Title parameters with & already written as &amp;, then the encoded request
            // suffix. The fixed part has to come first, because the suffix starts with & and needs
            // a preceding parameter after the ?.
            __w.Write("images/os.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                        <a href=\"");
            
#line 22 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("hardware.aspx?maindet=windows&amp;cfgname=OS&amp;subdet=OS&amp;long=1&amp;Title=Windows : Operating system");
            
#line 22 "HardwareConfigMenu.aspx"
                                                                                    // getParams is HTML-encoded because it sits inside a
                                                                                    // double-quoted href attribute. Each "&" becomes
                                                                                    // "&amp;", matching the literal part of the URL.
                                                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(getParams));

            
#line default
#line hidden
            // Closes href and opens the class attribute; the class text is whatever
            // LS.General.getSubclass returns for this tab's key.
            __w.Write("\" class=\"");
            
#line 22 "HardwareConfigMenu.aspx"
                                                                                                              // In this menu each tab's getSubclass key equals its
                                                                                                              // maindet value (windows, hardware, devices,
                                                                                                              // scanned, display, network, disk, userinfo, ie,
                                                                                                              // sccm, Vmwareguest, azure). AWS is the one
                                                                                                              // exception, where the key equals its subdet.
                                                                                                              __w.Write(LS.General.getSubclass("windows"));

            
#line default
#line hidden
            __w.Write("\">Windows</a></td>\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 25 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/hardware.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 26 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // Opens hardware.aspx at the system product view: cfgname COMPSYSPROD, subdet
            // SystemProduct, long=1.
            __w.Write("hardware.aspx?maindet=hardware&amp;cfgname=COMPSYSPROD&amp;subdet=SystemProduct&amp;long=1&amp;title=Hardware : System product");
            
#line 26 "HardwareConfigMenu.aspx"
                                                                                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(getParams));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 26 "HardwareConfigMenu.aspx"
                                                                                                                                                         __w.Write(LS.General.getSubclass("hardware"));

            
#line default
#line hidden
            __w.Write("\">Hardware</a></td>\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 29 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/devices.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 30 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // The Devices tab starts at the pointing-device subsection, with cfgname and subdet
            // both set to Pointing.
            __w.Write("hardware.aspx?maindet=devices&amp;cfgname=Pointing&amp;subdet=Pointing&amp;long=1&amp;Title=Devices : Mouse");
            
#line 30 "HardwareConfigMenu.aspx"
                                                                                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(getParams));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 30 "HardwareConfigMenu.aspx"
                                                                                                                                                      __w.Write(LS.General.getSubclass("devices"));

            
#line default
#line hidden
            __w.Write("\">Devices</a></td>\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 33 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/extra.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 34 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // Scanned info uses maindet scanned with cfgname Files and subdet File, and still
            // targets hardware.aspx like the tabs before it.
            __w.Write("hardware.aspx?maindet=scanned&amp;cfgname=Files&amp;subdet=File&amp;long=1&amp;Title=Extra : Scanned files");
            
#line 34 "HardwareConfigMenu.aspx"
                                                                                                                 __w.Write(System.Web.HttpUtility.HtmlEncode(getParams));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 34 "HardwareConfigMenu.aspx"
                                                                                                                                                       __w.Write(LS.General.getSubclass("scanned"));

            
#line default
#line hidden
            __w.Write("\">Scanned info</a></td>\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 37 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/display.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 38 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // Display opens the desktop monitor view (DESKTOPMON / Desktopmonitor) with long=1.
            __w.Write("hardware.aspx?maindet=display&amp;cfgname=DESKTOPMON&amp;subdet=Desktopmonitor&amp;long=1&amp;title=Monitor");
            
#line 38 "HardwareConfigMenu.aspx"
                                                                                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(getParams));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 38 "HardwareConfigMenu.aspx"
                                                                                                                                                      __w.Write(LS.General.getSubclass("display"));

            
#line default
#line hidden
            __w.Write("\">Display</a></td>\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 41 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/networkclient.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 42 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // From the Network tab onward, the Windows links carry no long parameter; only the
            // first five tabs set long=1.
            __w.Write("hardware.aspx?maindet=network&amp;cfgname=Network&amp;subdet=NetworkDetail&amp;Title=Network");
            
#line 42 "HardwareConfigMenu.aspx"
                                                                                                           __w.Write(System.Web.HttpUtility.HtmlEncode(getParams));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 42 "HardwareConfigMenu.aspx"
                                                                                                                                      __w.Write(LS.General.getSubclass("network"));

            
#line default
#line hidden
            __w.Write("\">Network</a></td>\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 45 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 46 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // Disk opens hardware.aspx with cfgname HARDDISK and subdet Drives.
            __w.Write("hardware.aspx?maindet=disk&amp;cfgname=HARDDISK&amp;subdet=Drives&amp;Title=Configuration : Harddisk");
            
#line 46 "HardwareConfigMenu.aspx"
                                                                                                           __w.Write(System.Web.HttpUtility.HtmlEncode(getParams));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 46 "HardwareConfigMenu.aspx"
                                                                                                                                      __w.Write(LS.General.getSubclass("disk"));

            
#line default
#line hidden
            __w.Write("\">Disk</a></td>\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 49 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/users.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 50 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // User info is the only Windows tab with no cfgname; it passes just maindet userinfo
            // and subdet logoninfo.
            __w.Write("hardware.aspx?maindet=userinfo&amp;subdet=logoninfo&amp;Title=User info : Last logon");
            
#line 50 "HardwareConfigMenu.aspx"
                                                                                                 __w.Write(System.Web.HttpUtility.HtmlEncode(getParams));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 50 "HardwareConfigMenu.aspx"
                                                                                                                                         __w.Write(LS.General.getSubclass("userinfo"));

            
#line default
#line hidden
            __w.Write("\">User info</a></td>\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 53 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/ie.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 54 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // The Internet Explorer tab starts at the ActiveX list (cfgname IEACTIVEX, subdet
            // activex), and is the last of the nine tabs that always appear in this menu.
            __w.Write("hardware.aspx?maindet=ie&amp;cfgname=IEACTIVEX&amp;subdet=activex&amp;Title=Internet explorer : Active-X");
            
#line 54 "HardwareConfigMenu.aspx"
                                                                                                                 __w.Write(System.Web.HttpUtility.HtmlEncode(getParams));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 54 "HardwareConfigMenu.aspx"
                                                                                                                                                 __w.Write(LS.General.getSubclass("ie"));

            
#line default
#line hidden
            __w.Write("\">Internet Explorer</a></td>\r\n" +
"                    ");
            
#line 56 "HardwareConfigMenu.aspx"
                     // The SCCM tab appears only when the lookup above found a record. Its link
                     // uses getParams, so in this menu the onlySCCM flag is not forwarded.
                     if ((sccmInfo != null)) {
                        
#line default
#line hidden
            __w.Write("\r\n" +
"                        <td valign=\"middle\">\r\n" +
"                            <img src=\"");
            
#line 58 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/sccm16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                            <a href=\"");
            
#line 59 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // Targets Asset/SCCM/SccmConfig.aspx rather than hardware.aspx, with no cfgname.
            __w.Write("Asset/SCCM/SccmConfig.aspx?maindet=sccm&amp;subdet=generalSccmInfo&amp;Title=SCCM : General Info");
            
#line 59 "HardwareConfigMenu.aspx"
                                                                                                                             __w.Write(System.Web.HttpUtility.HtmlEncode(getParams));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 59 "HardwareConfigMenu.aspx"
                                                                                                                                                             __w.Write(LS.General.getSubclass("sccm"));

            
#line default
#line hidden
            __w.Write("\">SCCM</a></td>\r\n" +
"                      ");
            
#line 60 "HardwareConfigMenu.aspx"
                     }
                        
#line default
#line hidden
            
#line 62 "HardwareConfigMenu.aspx"
                     // At most one of VMware Guest, Azure and AWS Instance is shown. vm takes
                     // priority, then showAzure, then showAws, and each must be exactly "1".
                     // Example: vm=1 with showAws=1 shows only VMware Guest.
                     if (Request["vm"] == "1") {
                        
#line default
#line hidden
            __w.Write("\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 64 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/vmwareguest16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 65 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // The VMware Guest link goes to configvmwareguest.aspx and, unlike the earlier tabs,
            // carries no Title parameter.
            __w.Write("configvmwareguest.aspx?maindet=Vmwareguest&amp;subdet=Vmwareguest&amp;long=1");
            
#line 65 "HardwareConfigMenu.aspx"
                                                                                                 __w.Write(System.Web.HttpUtility.HtmlEncode(getParams));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 65 "HardwareConfigMenu.aspx"
                                                                                                                               __w.Write(LS.General.getSubclass("Vmwareguest"));

            
#line default
#line hidden
            __w.Write("\">VMware Guest</a></td>\r\n" +
"                    ");
            
#line 66 "HardwareConfigMenu.aspx"
                     } else if (Request["showAzure"] == "1"){
                        
#line default
#line hidden
            // Reached only when vm is not "1" and showAzure is "1". The Azure cell links to
            // Asset/Azure/Network.aspx with the Windows suffix.
            __w.Write("\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 68 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/azure.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 69 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("Asset/Azure/Network.aspx?maindet=azure&amp;cfgname=azure&amp;subdet=azurenetwork&amp;Title=Azure Network");
            
#line 69 "HardwareConfigMenu.aspx"
                                                                                                                 __w.Write(System.Web.HttpUtility.HtmlEncode(getParams));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 69 "HardwareConfigMenu.aspx"
                                                                                                                                         __w.Write(LS.General.getSubclass("azure"));

            
#line default
#line hidden
            __w.Write("\">Azure</a></td>\r\n" +
"                    ");
            
#line 70 "HardwareConfigMenu.aspx"
                     } else if (Request["showAws"] == "1"){
                        
#line default
#line hidden
            // Reached only when neither vm nor showAzure is "1" and showAws is "1".
            __w.Write("\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 72 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/aws_instance16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 73 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("Asset/Aws/awsconfig.aspx?maindet=awsinstance&amp;cfgname=aws&amp;subdet=AWSInstance&amp;icon=aws&Title=Instance&long=1");
            
#line 73 "HardwareConfigMenu.aspx"
                                                                                                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(getParams));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 73 "HardwareConfigMenu.aspx"
                                                                                                                                                                   // The getSubclass key here is AWSInstance, the
                                                                                                                                                                   // subdet value, not the maindet value awsinstance.
                                                                                                                                                                   __w.Write(LS.General.getSubclass("AWSInstance"));

            
#line default
#line hidden
            __w.Write("\">AWS Instance</a></td>                                \r\n" +
"                    ");
            
#line 74 "HardwareConfigMenu.aspx"
                     }
                        
#line default
#line hidden
            // Closes the row and both tables. Every menu ends with this same closing sequence
            // after its optional cells.
            __w.Write("\r\n" +
"                </tr>\r\n" +
"            </table>\r\n" +
"        </td>\r\n" +
"    </tr>\r\n" +
"</table>\r\n");
            
#line 79 "HardwareConfigMenu.aspx"
           } else if(Request["lin"] == "1" || (Request["win"] == "0" && Request["fromhardwarepage"] == "1")){
        
#line default
#line hidden
            // Linux menu. It is reached when the Windows test failed and either lin is "1", or win
            // is "0" with fromhardwarepage "1". Example: win=0, lin missing, fromhardwarepage=1
            // fails the Windows test (lin is not "0") and passes this one. Every link in this menu
            // uses getParamsLin.
            __w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom: 1px solid #CCCCCC;\">\r\n" +
"    <tr>\r\n" +
"        <td>\r\n" +
"            <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n" +
"                <tr>\r\n" +
"                    ");
            
#line 84 "HardwareConfigMenu.aspx"
                     // The fixed Linux tabs (System, optional XenServer, Hardware, Display,
                     // Network, Disk) render only when oSCCM is empty, that is, when onlySCCM is
                     // absent or empty. With onlySCCM set, the row holds at most the SCCM tab and
                     // one VMware/Azure/AWS tab, and it is empty when none of those apply.
                     if (String.IsNullOrEmpty(oSCCM)){
                        
#line default
#line hidden
            __w.Write("\r\n" +
"                    <td valign=\"middle\"><span class=\"small\">\r\n" +
"                        <img src=\"");
            
#line 85 "HardwareConfigMenu.aspx"
                                 __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // Only this cell wraps its icon in a span with class small; the other cells place the
            // image directly in the cell.
            __w.Write("images/systemproduct.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span>\r\n" +
"                        <a href=\"");
            
#line 86 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // System links to hardwarelinux.aspx with maindet and subdet both System, with no
            // cfgname.
            __w.Write("hardwarelinux.aspx?maindet=System&amp;subdet=System&amp;long=1");
            
#line 86 "HardwareConfigMenu.aspx"
                                                                                 __w.Write(System.Web.HttpUtility.HtmlEncode(getParamsLin));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 86 "HardwareConfigMenu.aspx"
                                                                                                                       __w.Write(LS.General.getSubclass("System"));

            
#line default
#line hidden
            __w.Write("\">System</a></td>\r\n" +
"                    ");
            
#line 87 "HardwareConfigMenu.aspx"
                           // The XenServer tab sits between System and Hardware and needs xen to
                           // be exactly "1". Since xen is also inside getParamsLin, the linked
                           // pages receive the same flag.
                           if (Request["xen"] == "1"){
                        
#line default
#line hidden
            __w.Write("\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 89 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/XENserver1_16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 90 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // XenServer opens the host view, with cfgname and subdet both Host.
            __w.Write("hardwarelinux.aspx?maindet=xenserver&amp;cfgname=Host&amp;subdet=Host&amp;long=1");
            
#line 90 "HardwareConfigMenu.aspx"
                                                                                                __w.Write(System.Web.HttpUtility.HtmlEncode(getParamsLin));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 90 "HardwareConfigMenu.aspx"
                                                                                                                                   __w.Write(LS.General.getSubclass("xenserver"));

            
#line default
#line hidden
            __w.Write("\">XenServer</a></td>\r\n" +
"                    ");
            
#line 91 "HardwareConfigMenu.aspx"
                           }
                        
#line default
#line hidden
            __w.Write("\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 93 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/hardware.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 94 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // The Linux Hardware tab starts at the processor view and is the only link on this
            // page that sets long=0.
            __w.Write("hardwarelinux.aspx?maindet=hardware&amp;cfgname=Processor&amp;subdet=Processor&amp;long=0");
            
#line 94 "HardwareConfigMenu.aspx"
                                                                                                __w.Write(System.Web.HttpUtility.HtmlEncode(getParamsLin));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 94 "HardwareConfigMenu.aspx"
                                                                                                                               __w.Write(LS.General.getSubclass("hardware"));

            
#line default
#line hidden
            __w.Write("\">Hardware</a></td>\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 97 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/display.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 98 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // Display here opens the video controller view (VIDEOCONTROLLER / Video), not the
            // monitor view that the Windows and Mac menus use.
            __w.Write("hardwarelinux.aspx?maindet=display&amp;cfgname=VIDEOCONTROLLER&amp;subdet=Video&amp;long=1");
            
#line 98 "HardwareConfigMenu.aspx"
                                                                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(getParamsLin));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 98 "HardwareConfigMenu.aspx"
                                                                                                                                              __w.Write(LS.General.getSubclass("display"));

            
#line default
#line hidden
            __w.Write("\">Display</a></td>\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 101 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/networkclient.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 102 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // Network and Disk in this menu carry no long parameter.
            __w.Write("hardwarelinux.aspx?maindet=network&amp;cfgname=Network&amp;subdet=Network");
            
#line 102 "HardwareConfigMenu.aspx"
                                                                                      __w.Write(System.Web.HttpUtility.HtmlEncode(getParamsLin));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 102 "HardwareConfigMenu.aspx"
                                                                                                                                 __w.Write(LS.General.getSubclass("network"));

            
#line default
#line hidden
            __w.Write("\">Network</a></td>\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 105 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 106 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // Disk opens the partition list, with cfgname and subdet both Diskpartition.
            __w.Write("hardwarelinux.aspx?maindet=disk&amp;cfgname=Diskpartition&amp;subdet=Diskpartition");
            
#line 106 "HardwareConfigMenu.aspx"
                                                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(getParamsLin));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 106 "HardwareConfigMenu.aspx"
                                                                                                                                  __w.Write(LS.General.getSubclass("disk"));

            
#line default
#line hidden
            __w.Write("\">Disk</a></td>\r\n" +
"                    ");
            
#line 108 "HardwareConfigMenu.aspx"
                     }
                     // Tested after the onlySCCM block has closed, so the SCCM tab shows whenever
                     // a record exists, whatever onlySCCM holds. Its link uses getParamsLin and so
                     // forwards onlySCCM=1 when that is set.
                     if (sccmInfo != null) {
                        
#line default
#line hidden
            __w.Write("\r\n" +
"                        <td valign=\"middle\">\r\n" +
"                            <img src=\"");
            
#line 110 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/sccm16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                            <a href=\"");
            
#line 111 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("Asset/SCCM/SccmConfig.aspx?maindet=sccm&amp;subdet=generalSccmInfo&amp;Title=SCCM : General Info");
            
#line 111 "HardwareConfigMenu.aspx"
                                                                                                                             __w.Write(System.Web.HttpUtility.HtmlEncode(getParamsLin));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 111 "HardwareConfigMenu.aspx"
                                                                                                                                                                 __w.Write(LS.General.getSubclass("sccm"));

            
#line default
#line hidden
            __w.Write("\">SCCM</a></td>\r\n" +
"                    ");
            
#line 112 "HardwareConfigMenu.aspx"
                     }
                        
#line default
#line hidden
            
#line 115 "HardwareConfigMenu.aspx"
                     // Same vm, showAzure, showAws priority as in the Windows menu, and also
                     // independent of onlySCCM. Here the links use getParamsLin, so xen and
                     // onlySCCM travel with them.
                     if (Request["vm"] == "1") {
                        
#line default
#line hidden
            __w.Write("\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 117 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/vmwareguest16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 118 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("configvmwareguest.aspx?maindet=Vmwareguest&amp;subdet=Vmwareguest&amp;long=1");
            
#line 118 "HardwareConfigMenu.aspx"
                                                                                     __w.Write(System.Web.HttpUtility.HtmlEncode(getParamsLin));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 118 "HardwareConfigMenu.aspx"
                                                                                                                   __w.Write(LS.General.getSubclass("Vmwareguest"));

            
#line default
#line hidden
            __w.Write("\">VMware Guest</a></td>\r\n" +
"                    ");
            
#line 119 "HardwareConfigMenu.aspx"
                     } else if (Request["showAzure"] == "1"){
                        
#line default
#line hidden
            __w.Write("\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 121 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/azure.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 122 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("Asset/Azure/Network.aspx?maindet=azure&amp;cfgname=azure&amp;subdet=azurenetwork&amp;Title=Azure Network");
            
#line 122 "HardwareConfigMenu.aspx"
                                                                                                                 __w.Write(System.Web.HttpUtility.HtmlEncode(getParamsLin));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 122 "HardwareConfigMenu.aspx"
                                                                                                                               __w.Write(LS.General.getSubclass("azure"));

            
#line default
#line hidden
            __w.Write("\">Azure</a></td>\r\n" +
"                    ");
            
#line 123 "HardwareConfigMenu.aspx"
                     } else if (Request["showAws"] == "1"){
                        
#line default
#line hidden
            __w.Write("\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 125 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/aws_instance16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                        <a href=\"");
            
#line 126 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("Asset/Aws/awsconfig.aspx?maindet=awsinstance&amp;cfgname=aws&amp;subdet=AWSInstance&amp;icon=aws&Title=Instance&long=1");
            
#line 126 "HardwareConfigMenu.aspx"
                                                                                                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(getParamsLin));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 126 "HardwareConfigMenu.aspx"
                                                                                                                                                                     __w.Write(LS.General.getSubclass("AWSInstance"));

            
#line default
#line hidden
            __w.Write("\">AWS Instance</a></td>                                \r\n" +
"                    ");
            
#line 127 "HardwareConfigMenu.aspx"
                     }
                        
#line default
#line hidden
            // Closes the Linux menu's row and both tables.
            __w.Write("\r\n" +
"                </tr>\r\n" +
"            </table>\r\n" +
"        </td>\r\n" +
"    </tr>\r\n" +
"</table>\r\n");
            
#line 132 "HardwareConfigMenu.aspx"
          }  else if (Request["lin"] == "0" && Request["win"] == "0" && Request["vm"] == "1") {
        
#line default
#line hidden
            // VMware-only menu. It needs lin and win both "0" and vm "1". It can only be reached
            // when fromhardwarepage is not "1", because lin=0 with fromhardwarepage=1 already
            // selects the Windows menu. It writes one VMware Guest cell, using getParamsLin.
            __w.Write("\r\n" +
"<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom: 1px solid #CCCCCC;\">\r\n" +
"    <tr>\r\n" +
"        <td>\r\n" +
"            <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n" +
"                <tr>\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 137 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/vmwareguest16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
#line 137 "HardwareConfigMenu.aspx"
                                                                                                                                       __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("configvmwareguest.aspx?maindet=Vmwareguest&amp;subdet=Vmwareguest&amp;long=1");
            
#line 137 "HardwareConfigMenu.aspx"
                                                                                               __w.Write(System.Web.HttpUtility.HtmlEncode(getParamsLin));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 137 "HardwareConfigMenu.aspx"
                                                                                                                             __w.Write(LS.General.getSubclass("Vmwareguest"));

            
#line default
#line hidden
            __w.Write("\">VMware Guest</a></td>\r\n" +
"                </tr>\r\n" +
"            </table>\r\n" +
"        </td>\r\n" +
"    </tr>\r\n" +
"</table>\r\n");
            
#line 141 "HardwareConfigMenu.aspx"
          } else if (Request["maindet"] == "awsinstance") {
        
#line default
#line hidden
            // AWS-only menu. It applies only when maindet is exactly "awsinstance" and none of the
            // three earlier tests matched. Example: maindet=awsinstance with win=1 still shows the
            // Windows menu. Its single AWS Instance link uses getParams.
            __w.Write("\r\n" +
"<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom: 1px solid #CCCCCC;\">\r\n" +
"    <tr>\r\n" +
"        <td>\r\n" +
"            <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n" +
"                <tr>\r\n" +
"                    <td valign=\"middle\">\r\n" +
"                        <img src=\"");
            
#line 146 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/aws_instance16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /> \r\n" +
"                        <a href=\"");
            
#line 147 "HardwareConfigMenu.aspx"
                         __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("Asset/Aws/awsconfig.aspx?maindet=awsinstance&amp;cfgname=aws&amp;subdet=AWSInstance&amp;icon=aws&Title=Instance&long=1");
            
#line 147 "HardwareConfigMenu.aspx"
                                                                                                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(getParams));

            
#line default
#line hidden
            __w.Write("\" class=\"");
            
#line 147 "HardwareConfigMenu.aspx"
                                                                                                                                                                  __w.Write(LS.General.getSubclass("AWSInstance"));

            
#line default
#line hidden
            __w.Write("\">AWS Instance</a>\r\n" +
"                    </td>\r\n" +
"                </tr>\r\n" +
"            </table>\r\n" +
"        </td>\r\n" +
"    </tr>  \r\n" +
"</table>\r\n");
            
#line 154 "HardwareConfigMenu.aspx"
 } else if (Request["mac"] == "1") {
        
#line default
#line hidden
            // Mac menu, the last in the chain. It is chosen only when mac is "1" and every earlier
            // test failed; if mac is not "1" either, nothing at all is written. Its links do not
            // use getParams; each carries only the asset id plus fixed parameters.
            __w.Write("\r\n" +
"    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom: 1px solid #CCCCCC;\">\r\n" +
"        <tr>\r\n" +
"            <td>\r\n" +
"                <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n" +
"                    <tr>\r\n" +
"                         <td valign=\"middle\">\r\n" +
"                            <img src=\"");
            
#line 159 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/macos.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                            <a href=\"");
            
#line 160 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("hardwaremac.aspx?AssetID=");
            
#line 160 "HardwareConfigMenu.aspx"
                                             // The asset id is URL-encoded on its own and placed
                                             // right after ?AssetID=. The fixed parameters that
                                             // follow start with &amp;, so the id has to sit
                                             // between the two.
                                             __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));

            
#line default
#line hidden
            // Each Mac link targets hardwaremac.aspx and differs only in maindet, cfgname, subdet
            // and title. The same literal closes href and opens the class attribute.
            __w.Write("&amp;maindet=applemac&amp;cfgname=OS&amp;subdet=MacOS&amp;long=1&amp;Title=Apple Mac : OS\" class=\"");
            
#line 160 "HardwareConfigMenu.aspx"
                                                                                                                                           __w.Write(LS.General.getSubclass("applemac"));

            
#line default
#line hidden
            __w.Write("\">Apple Mac</a></td>\r\n" +
"                        <td valign=\"middle\">\r\n" +
"                            <img src=\"");
            
#line 162 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/hardware.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                            <a href=\"");
            
#line 163 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("hardwaremac.aspx?AssetID=");
            
#line 163 "HardwareConfigMenu.aspx"
                                             __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));

            
#line default
#line hidden
            // The Mac Hardware tab uses cfgname COMPSYSPROD, as the Windows one does, but with
            // subdet System.
            __w.Write("&amp;maindet=hardware&amp;cfgname=COMPSYSPROD&amp;subdet=System&amp;long=1&amp;title=Hardware : System hardware\" class=\"");
            
#line 163 "HardwareConfigMenu.aspx"
                                                                                                                                                     __w.Write(LS.General.getSubclass("hardware"));

            
#line default
#line hidden
            __w.Write("\">Hardware</a></td>\r\n" +
"                        <td valign=\"middle\">\r\n" +
"                            <img src=\"");
            
#line 165 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/devices.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                            <a href=\"");
            
#line 166 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("hardwaremac.aspx?AssetID=");
            
#line 166 "HardwareConfigMenu.aspx"
                                             __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));

            
#line default
#line hidden
            // The Mac Devices tab starts at the modem view rather than the pointing-device view
            // used in the Windows menu.
            __w.Write("&amp;maindet=devices&amp;cfgname=Modem&amp;subdet=Modem&amp;long=1&amp;Title=Devices : Modem\" class=\"");
            
#line 166 "HardwareConfigMenu.aspx"
                                                                                                                                            __w.Write(LS.General.getSubclass("devices"));

            
#line default
#line hidden
            __w.Write("\">Devices</a></td>\r\n" +
"                        <td valign=\"middle\">\r\n" +
"                            <img src=\"");
            
#line 168 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/display.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                            <a href=\"");
            
#line 169 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("hardwaremac.aspx?AssetID=");
            
#line 169 "HardwareConfigMenu.aspx"
                                             __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));

            
#line default
#line hidden
            // Display uses cfgname DESKTOPMON with subdet Display, and its getSubclass key is
            // Display with a capital D.
            __w.Write("&amp;maindet=display&amp;cfgname=DESKTOPMON&amp;subdet=Display&amp;long=1&amp;title=Display\" class=\"");
            
#line 169 "HardwareConfigMenu.aspx"
                                                                                                                                            __w.Write(LS.General.getSubclass("Display"));

            
#line default
#line hidden
            __w.Write("\">Display</a></td>\r\n" +
"                        <td valign=\"middle\">\r\n" +
"                            <img src=\"");
            
#line 171 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/networkclient.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                            <a href=\"");
            
#line 172 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("hardwaremac.aspx?AssetID=");
            
#line 172 "HardwareConfigMenu.aspx"
                                             __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));

            
#line default
#line hidden
            // The Mac Network tab uses maindet networkinfo and getSubclass key NetworkInfo, not
            // network as in the other menus.
            __w.Write("&amp;maindet=networkinfo&amp;cfgname=Network&amp;subdet=Network&amp;Title=Network\" class=\"");
            
#line 172 "HardwareConfigMenu.aspx"
                                                                                                                                      __w.Write(LS.General.getSubclass("NetworkInfo"));

            
#line default
#line hidden
            __w.Write("\">Network</a></td>\r\n" +
"                        <td valign=\"middle\">\r\n" +
"                            <img src=\"");
            
#line 174 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                            <a href=\"");
            
#line 175 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("hardwaremac.aspx?AssetID=");
            
#line 175 "HardwareConfigMenu.aspx"
                                             __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));

            
#line default
#line hidden
            // Disk opens the partition view with cfgname DISKPARTITION and subdet Diskpartition.
            __w.Write("&amp;maindet=disk&amp;cfgname=DISKPARTITION&amp;subdet=Diskpartition&amp;Title=Disk : Partitions\" class=\"");
            
#line 175 "HardwareConfigMenu.aspx"
                                                                                                                                            __w.Write(LS.General.getSubclass("Diskpartition"));

            
#line default
#line hidden
            __w.Write("\">Disk</a></td>\r\n" +
"                        ");
            
#line 176 "HardwareConfigMenu.aspx"
                         // Same null check as the other menus: the SCCM cell exists only when a
                         // record was found.
                         if (sccmInfo != null) {
                        
#line default
#line hidden
            __w.Write("\r\n" +
"                        <td valign=\"middle\">\r\n" +
"                            <img src=\"");
            
#line 178 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            __w.Write("images/sccm16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n" +
"                            <a href=\"");
            
#line 179 "HardwareConfigMenu.aspx"
                             __w.Write(LS.General.PathPrefix());

            
#line default
#line hidden
            // This SCCM link builds its query from the asset id directly and adds mac=1 to the
            // fixed parameters, rather than using a request suffix.
            __w.Write("Asset/SCCM/SccmConfig.aspx?AssetID=");
            
#line 179 "HardwareConfigMenu.aspx"
                                                   __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));

            
#line default
#line hidden
            __w.Write("&amp;maindet=sccm&amp;subdet=generalSccmInfo&amp;mac=1&amp;Title=SCCM : General Info\" class=\"");
            
#line 179 "HardwareConfigMenu.aspx"
                                                                                                                                               __w.Write(LS.General.getSubclass("sccm"));

            
#line default
#line hidden
            __w.Write("\">SCCM</a></td>\r\n" +
"                        ");
            
#line 180 "HardwareConfigMenu.aspx"
                     }
                        
#line default
#line hidden
            // Closes the Mac menu's row and both tables.
            __w.Write("\r\n" +
"                    </tr>\r\n" +
"                </table>\r\n" +
"            </td>\r\n" +
"        </tr>  \r\n" +
"    </table>\r\n");
            
#line 185 "HardwareConfigMenu.aspx"
 }

        
#line default
#line hidden
        }

        /// <summary>
        /// Order matters here. Base initialization runs first, then the control tree sets culture
        /// and the render delegate, then the shared dependency list from the constructor is
        /// attached, and request validation is switched on last, before any rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.hardwareconfigmenu_aspx.__fileDependencies);
            // ValidateInput marks the form, query string and cookie collections for checking when
            // they are next read. The Request[...] reads during rendering therefore throw
            // HttpRequestValidationException on values that look like markup.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed per-type value that the framework reads through GetTypeHashCode; it does
        /// not depend on the request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1915940397;
        }

        /// <summary>
        /// Delegates to Page.ProcessRequest, which runs the page lifecycle and, through the render
        /// delegate, writes the menu output.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
