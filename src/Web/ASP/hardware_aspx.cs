/*
 * Renders the hardware and configuration detail view for one asset into two placeholders of the
 * asset.master page. FrameworkInitialize builds the control tree and registers two content
 * templates, "assethead" and "assetdetail". Their build methods attach render delegates, so all
 * visible output is written straight to the HtmlTextWriter by __RenderContent1 and
 * __RenderContent2 when the page renders. The detail renderer reads query values such as assetid,
 * maindet, subdet, cfgname, long, icon and partdet, and loads its tables before writing any
 * markup. It then writes a link sub-menu chosen by maindet, an optional last-scan header, and the
 * rows of the selected table in one of several layouts. Two static fields hold the page's
 * file-dependency list, which every instance shares and the first constructed instance fills.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.IO;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Page handler for "~/hardware.aspx". IReadOnlySessionState (which itself extends
    /// IRequiresSessionState) asks for session state with read-only access. Nothing in this class
    /// writes to session; all per-request data comes from the Request collections and the tables
    /// loaded during rendering.
    /// </summary>
    public class hardware_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of the page. It is false until the first constructor has stored
        /// the dependency list, so later constructors skip rebuilding it. The flag is set only
        /// after __fileDependencies has been assigned.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the value returned by GetWrappedFileDependencies for the five paths listed in the
        /// constructor. FrameworkInitialize passes it to AddWrappedFileDependencies on every
        /// request, which relies on the constructor having run first. A constructor always runs
        /// before FrameworkInitialize on an instance.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public hardware_aspx() {
            string[] dependencies;
            // Set on every instance, not only the first, because it is per-instance page state.
            // Links and executed child pages elsewhere build their own paths through PathPrefix
            // rather than from this value.
            this.AppRelativeVirtualPath = "~/hardware.aspx";
            // The first instance to reach this check builds the shared list. Every later instance
            // reuses the stored object, so the array is not rebuilt per request.
            if ((global::ASP.hardware_aspx.__initialized == false)) {
                // Five entries: this page, asset.master, main.master, and the code files of both
                // master pages. Adding or removing a dependency means changing both the array size
                // and the indexed assignments below.
                dependencies = new string[5];
                dependencies[0] = "~/hardware.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                // Stored before __initialized is set to true, so a constructor that sees the flag
                // as true also finds the list already assigned.
                global::ASP.hardware_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.hardware_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Exposes the request's profile typed as DefaultProfile. The cast throws
        /// InvalidCastException if Context.Profile holds a different profile class. Nothing in this
        /// page reads it.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false turns off automatic wiring of handlers such as Page_Load by method name.
        /// The page's behaviour therefore comes only from the render delegates and the tree built
        /// in __BuildControlTree.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Typed view of the request's HttpApplication as global_asax. The cast throws if the
        /// application instance is of another class. This page does not use it.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Hides Page.Master with a version typed as asset_master, so the renderer can read
        /// IsVistaOrLater. __BuildControlTree sets MasterPageFile to "~/asset.master", which is
        /// what makes this cast succeed. Pointing the page at a master of another class would make
        /// every read of Master throw.
        /// </summary>
        public asset_master Master {
            get {
                return ((asset_master)(base.Master));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            // Replacing the container's render method means the "assethead" placeholder shows only
            // what __RenderContent1 writes. No child controls are added to it.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderContent1));
        }
        
        /// <summary>
        /// Output for the "assethead" placeholder: a permission check followed by a small jQuery
        /// script. The script targets the performanceInfoTotal block that __RenderContent2 writes
        /// in its Performanceinfo layout.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    ");
            
            // Calls CheckRoleRedirect with the Assets permission as the first step, before this
            // placeholder writes its script. Whatever the call does therefore happens ahead of any
            // markup from this method.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Assets);
            
            // On document ready, if $.browser reports msie with a version above 8, the script
            // overrides left, height and top of #performanceInfoTotal (402px, 89px, 23px). That
            // replaces the inline position written near the end of __RenderContent2 (415px, 95px,
            // 21px). On any other browser the inline values stand.
            __w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            if ($.browser.msie && $.browser.version > 8) {\r\n                $(\'#performanceInfoTotal\').css({ \'left\': \'402px\', \'height\': \'89px\', \'top\': \'23px\' });\r\n            }\r\n        });\r\n    </script>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            // As for the head template: the "assetdetail" placeholder's whole output comes from
            // __RenderContent2.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderContent2));
        }
        
        /// <summary>
        /// Writes the "assetdetail" placeholder in a fixed order. First it loads the scan-time,
        /// wait-time, detail and share tables. It then writes the config menu through
        /// Server.Execute and the sub-menu row chosen by maindet. After that comes the last-scan
        /// header. Last is one of four outputs: the detail rows, the BitLocker child page, a "no
        /// information" or "disabled" notice, or the performance-index panel.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    ");
            
            // cnt numbers records in the long layout. cntcol counts shown fields in the long
            // layout, or rows in the tabular layout, and drives the alternating "ne" stripe.
            // cntcol1 counts shown columns within one tabular row. cntcol2 counts every column of
            // that row, skipped timestamp columns included.
            int cnt, cntcol, cntcol1, cntcol2;
            // Set to each header caption as the tabular header loop runs, so afterwards it holds
            // the caption of dt's last column. It is reassigned by the share header loop further
            // down. It is the value that both "notscanned" row tests compare.
            string sLill = "";
            // Both stay null when no cfgname is supplied. The scan header and the "no information"
            // branch test for null before they read rows, so requests without cfgname skip the
            // scan header and report "No information found".
            DataTable DT_Scantime = null, dtWaittime = null;

            // Only requests that carry cfgname load scan-time and wait-time data. Several sub-menu
            // links, such as Last logon and Recovery keys, omit cfgname, so those views never show
            // the last-scan header.
            if (Request["cfgname"] != null)
            {
                // Passes "web50getScantime" with @comp bound to assetid and @CFGNAME bound to
                // cfgname. The call is outside any try block, so an exception from it ends
                // rendering. Later code reads Lasttime, Scantime and Waitdays from the first row
                // of the returned table.
                DT_Scantime = LS.DB.ExecuteObject("web50getScantime"
                                                , true
                                                , LS.DB.NewDBParameter("@comp", Request["assetid"])
                                                , LS.DB.NewDBParameter("@CFGNAME", Request["cfgname"])
                                                  );
                // A parameterised SELECT of Waitdays from TsysWaittime for the given cfgname. This
                // table is read only in the "no rows" branch, where a negative value switches the
                // notice from "No information found" to "Scanning of this item is disabled".
                dtWaittime = LS.DB.ExecuteDataset("SELECT Waitdays FROM TsysWaittime WHERE (CFGname = @CFGNAME)"
                                                , true
                                                , LS.DB.NewDBParameter("@CFGNAME", Request["cfgname"])
                                                  );
            }
    
           // Starts as an empty table so that dt.Rows.Count is a valid 0 whenever subdet fails the
           // pattern test or the call in the try block throws. In both cases the "no rows" branch
           // at the end is chosen.
           System.Data.DataTable dt = new System.Data.DataTable();
           try
           {
               // The name passed to ExecuteObject is built by joining "Web50hw" and subdet, so
               // subdet may hold only ASCII letters, digits and underscore. A null subdet becomes
               // "" and still matches, because the pattern allows zero characters; the bare name
               // "Web50hw" is then passed. Example: subdet=Processor gives "Web50hwProcessor",
               // while subdet=Disk-1 fails the test and dt stays empty.
               if (System.Text.RegularExpressions.Regex.IsMatch(Request["subdet"] ?? "", "^[A-Za-z0-9_]*$"))
               {
                   // The asset id is bound as @AssetID rather than joined into the name. Request
                   // lookups compare keys case-insensitively, so "assetid" here finds the
                   // "AssetID=" written into the sub-menu links.
                   dt = LS.DB.ExecuteObject("Web50hw" + Request["subdet"], true, LS.DB.NewDBParameter("@AssetID", Request["assetid"]));
               }
           }
           catch
           {
           }
           // Stays empty for every subdet except "shares". The nested permission table is written
           // only when this table has rows, so it can appear under the shares view alone.
           System.Data.DataTable dtShares = new System.Data.DataTable();

           // The comparison is exact and case-sensitive. "Shares" or "SHARES" in the query would
           // show the share list without its permission rows.
           if (Request["subdet"] == "shares")
           {
               try
               {
                   // Loaded by asset id with errors swallowed, like dt. Its Caption, Name and Path
                   // columns are matched against the same columns of dt rows. Its read, write,
                   // full access and deny columns are shown as yes or no images.
                   dtShares = LS.DB.ExecuteObject("Web50hwSharePermissions"
                                                  , true
                                                  , LS.DB.NewDBParameter("@AssetID", Request["assetid"])
                                                  );
               }
               catch
               {
               }
           }
            
            __w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        ");

            // Query suffix carried onto every sub-menu link and into the config menu, so win, vm,
            // showAzure and showAws survive navigation. Each value is URL-encoded. A missing value
            // encodes to null and joins as empty text. Example: with only win=1 present, the
            // suffix is "&win=1&vm=&showAzure=&fromhardwarepage=1&showAws=".
            string windowsXp = "&win=" + System.Web.HttpUtility.UrlEncode(Request["win"]) + "&vm=" + System.Web.HttpUtility.UrlEncode(Request["vm"]) + "&showAzure=" + System.Web.HttpUtility.UrlEncode(Request["showAzure"]) + "&fromhardwarepage=1&showAws=" + System.Web.HttpUtility.UrlEncode(Request["showAws"]);

            
            __w.Write("\r\n    \r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\" style=\"border-bottom: 1px solid #CCCCCC;\">\r\n                    <tr>\r\n                        <td>\r\n                           ");
            
            // Runs HardwareConfigMenu.aspx inside this request with the URL-encoded asset id,
            // maindet and the carried suffix. The child page's output is intended to land inside
            // the "compmenu" cell opened just before and closed just after.
            Server.Execute(LS.General.PathPrefix() + "HardwareConfigMenu.aspx?AssetID=" + System.Web.HttpUtility.UrlEncode(Request["assetid"]) + "&maindet=" + System.Web.HttpUtility.UrlEncode(Request["maindet"]) + windowsXp);
            
            __w.Write("\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"1\" class=\"lijntje\">\r\n                    ");

                    string maindet;
                    // Only an empty maindet defaults to "userinfo". A missing maindet stays null,
                    // and switching on a null string goes to the default case. The value " " sent
                    // by the hidden anchors further down also reaches the default case, which
                    // writes just a non-breaking space.
                    if (Request["maindet"] == "")
                    {
                        maindet = "userinfo";
                    }
                    else
                    {
                        maindet = Request["maindet"];
                    }

                    // Base URL shared by every sub-menu link. The asset id is URL-encoded but
                    // maindet is joined as received. Each link writes the HTML-encoded target,
                    // then a literal "&amp;cfgname=…&amp;subdet=…&amp;Title=…" fragment, then the
                    // HTML-encoded windowsXp suffix. Example: AssetID=12 with maindet=disk gives
                    // "hardware.aspx?AssetID=12&maindet=disk&cfgname=harddisk&subdet=Drives…".
                    string target = LS.General.PathPrefix() + "hardware.aspx?AssetID=" + System.Web.HttpUtility.UrlEncode(Request["assetid"]) + "&maindet=" + maindet;

                    // Each case writes one row of icon links for a group. In each link, subdet
                    // picks the "Web50hw" table loaded above, cfgname keys the scan-time lookup,
                    // long=1 selects the per-record layout, and Title is a caption passed along
                    // the query. The class attribute of each link comes from getSubclass, called
                    // with the link's own key.
                    switch (maindet)
                    {
                        case "userinfo":
            
            // The Last logon link carries no cfgname, so its view has no scan header and its "no
            // rows" notice is always "No information found". Users, Groups and Users in Groups all
            // pass cfgname.
            __w.Write("\r\n                    <tr>\r\n                        <td align=\"left\" valign=\"top\">  \r\n                            <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                                <tr>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/logoninfo.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;subdet=logoninfo&amp;Title=User info : Last logon");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            // getSubclass receives the same key used as the link's subdet (here "logoninfo").
            // Keeping the two in step matters when a link is added, since this value becomes the
            // anchor's class attribute.
            __w.Write(LS.General.getSubclass("logoninfo"));
            
            __w.Write("\">Last logon</a></td>\r\n                                    <td><span class=\"small\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/user.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=users&amp;subdet=users&amp;Title=User info : Defined users");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("users"));
            
            __w.Write("\">Users</a></span><a href=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("hardware.aspx?AssetID=");
            
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            
            // Text-less anchors that point back to hardware.aspx with maindet set to a space and
            // item=hardware. They show nothing. Because " " is not "", following one lands in the
            // default case. Unlike the visible links, they are built from PathPrefix and the
            // encoded asset id rather than from target.
            __w.Write("&amp;maindet= &amp;item=hardware\" class=\"");
            
            __w.Write(LS.General.getSubclass("hardware"));
            
            __w.Write("\"></a></td>\r\n                                    <td><span class=\"small\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/groups.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=groups&amp;subdet=groups&amp;Title=User info : Defined groups");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("groups"));
            
            __w.Write("\">Groups</a><a href=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("hardware.aspx?AssetID=");
            
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            
            // Same pattern as the previous hidden anchor, with maindet=installation. That value
            // has no case in the switch, so such a request also falls to the default case.
            __w.Write("&amp;maindet=installation&amp;item=hardware\" class=\"");
            
            __w.Write(LS.General.getSubclass("installation"));
            
            __w.Write("\"></a></td>\r\n                                    <td><span class=\"small\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/users.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=usersingroup&amp;subdet=useringroups&amp;Title=User info : Users in windows groups");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("useringroups"));
            
            __w.Write("\">Users in Groups</a><a href=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("hardware.aspx?AssetID=");
            
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            
            __w.Write("&amp;maindet=configuration&amp;item=hardware\" class=\"");
            
            __w.Write(LS.General.getSubclass("configuration"));
            
            __w.Write("\"></a></td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    ");
            break;
            
            // Device links. Printers omits long=1, so its records are shown in the tabular layout;
            // Mouse, Keyboard, Tape and Modem open the per-record layout.
            case "devices":
            
            __w.Write("\r\n                    <tr>\r\n                        <td align=\"left\" valign=\"top\">\r\n                            <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                                <tr>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/pointing.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            // Here cfgname ("pointing") and subdet ("Pointing") differ only in case. cfgname goes
            // to the scan-time query, while subdet names both the table ("Web50hwPointing") and
            // the heading icon.
            __w.Write("&amp;cfgname=pointing&amp;subdet=Pointing&amp;long=1&amp;title=Hardware : Pointing device");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Pointing"));
            
            __w.Write("\">Mouse</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/keyboard.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Keyboard&amp;subdet=Keyboard&amp;long=1&amp;title=Hardware : Keyboard");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Keyboard"));
            
            __w.Write("\">Keyboard</a></td>\r\n                                    <td><span class=\"small\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/printers.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Printers&amp;subdet=Printers&amp;title=Hardware : Printer");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Printers"));
            
            __w.Write("\">Printer</a></span></td>\r\n                                    <td><span class=\"small\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/tape.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Tape&amp;subdet=Tape&amp;long=1&amp;title=Hardware : Tape");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Tape"));
            
            __w.Write("\">Tape</a></span></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/modem.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=potsmodem&amp;subdet=Modem&amp;long=1&amp;title=Hardware : Modem");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Modem"));
            
            __w.Write("\">Modem</a></td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    ");
            break;
            
            // Disk links. cfgname and subdet need not match: Harddisk sends cfgname=harddisk with
            // subdet=Drives, so its data comes from "Web50hwDrives" and its heading icon is
            // Drives.png.
            case "disk":
            
            __w.Write("\r\n                    <tr>\r\n                        <td align=\"left\" valign=\"top\">\r\n                            <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                                <tr>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/drives.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=harddisk&amp;subdet=Drives&amp;Title=Windows : Harddisk");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Drives"));
            
            __w.Write("\">Harddisk</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Diskpartition&amp;subdet=Diskpartition&amp;long=1&amp;Title=Configuration : Disk partition");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Diskpartition"));
            
            __w.Write("\">Partitions</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/drives.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Volume&amp;subdet=Volume&amp;Title=Windows : Volumes");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Volume"));
            
            __w.Write("\">Volumes</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/ide.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=IDECONTROLLER&amp;subdet=IDE&amp;long=1&amp;title=Hardware : IDE");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("IDE"));
            
            __w.Write("\">IDE</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/drives.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            // Floppy is the one subdet that the per-record heading handles on its own: it shows
            // drives.png and the label "Diskdrive" instead of an icon and label built from the
            // subdet.
            __w.Write("&amp;cfgname=Floppy&amp;subdet=Floppy&amp;long=1&amp;title=Hardware : Diskdrive");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Floppy"));
            
            __w.Write("\">Diskdrive</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/cdrom.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Cdrom&amp;subdet=Cdrom&amp;long=1&amp;title=Hardware : CDrom");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Cdrom"));
            
            __w.Write("\">CDrom</a></td>\r\n                               </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    ");
            break;
            
            // Hardware links laid out over three rows. The third row holds TPM, Ports, an optional
            // USB Devices cell and six padding cells.
            case "hardware":
            
            __w.Write("\r\n                    <tr>\r\n                        <td align=\"left\" valign=\"top\">\r\n                            <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                                <tr>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/systemproduct.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=COMPSYSPROD&amp;subdet=SystemProduct&amp;long=1&amp;title=Hardware : System product");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("SystemProduct"));
            
            __w.Write("\">System product</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/processor.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Processor&amp;subdet=Processor&amp;long=1&amp;title=Hardware : Processor");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Processor"));
            
            __w.Write("\">Processor</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/baseboard.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Baseboard&amp;subdet=Baseboard&amp;long=1&amp;title=Hardware : Baseboard");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Baseboard"));
            
            __w.Write("\">Baseboard</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/scsi.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Scsi&amp;subdet=Scsi&amp;long=1&amp;title=Hardware : SCSI");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Scsi"));
            
            __w.Write("\">Scsi</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/pcmcia.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Pcmcia&amp;subdet=Pcmcia&amp;long=1&amp;title=Hardware : PCMCIA");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Pcmcia"));
            
            __w.Write("\">Pcmcia</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/PortableBattery.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=PortableBattery&amp;subdet=PortableBattery&amp;long=1&amp;title=Hardware : Portable battery");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("PortableBattery"));
            
            __w.Write("\">Port. battery</a></td>\r\n                                    <td><span class=\"small\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/serialport.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Serialport&amp;subdet=Serialport&amp;long=1&amp;title=Hardware : Serial port");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Serialport"));
            
            __w.Write("\">Serial port</a></span></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/bios.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Bios&amp;subdet=Bios&amp;long=1&amp;title=Hardware : Bios");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Bios"));
            
            __w.Write("\">Bios</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/memory.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Memory&amp;subdet=Memory&amp;long=1&amp;title=Hardware : Memory");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Memory"));
            
            __w.Write("\">Memory</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/chassis.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=SYSTEMENCLOSURE&amp;subdet=Chassis&amp;long=1&amp;title=Hardware : System chassis");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Chassis"));
            
            __w.Write("\">System chassis</a><span class=\"small\"></span></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/onboard.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=ONBOARDDEVICE&amp;subdet=Onboard&amp;long=1&amp;title=Hardware : Onboard");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Onboard"));
            
            __w.Write("\">Onboard</a><span class=\"small\"></span></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/sound.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Sound&amp;subdet=Sound&amp;long=1&amp;title=Hardware : Sound");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Sound"));
            
            __w.Write("\">Sound</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/usb.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=USBCONTROLLER&amp;subdet=Usb&amp;long=1&amp;title=Hardware : USB");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Usb"));
            
            __w.Write("\">Usb</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/infrared.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Infrared&amp;subdet=Infrared&amp;long=1&amp;title=Hardware : Infrared");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Infrared"));
            
            __w.Write("\">Infrared</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/battery.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Battery&amp;subdet=Battery&amp;long=1&amp;title=Hardware : Battery");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Battery"));
            
            __w.Write("\">Battery</a></td>\r\n                                    <td><span class=\"small\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/parallelport.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Parallelport&amp;subdet=Parallelport&amp;long=1&amp;title=Hardware : Parallel port");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Parallelport"));
            
            __w.Write("\">Par. port</a></span></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/bus.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Bus&amp;subdet=Bus&amp;title=Hardware : Bus");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Bus"));
            
            __w.Write("\">Bus</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=MemoryArray&amp;subdet=MemoryArray&amp;long=1&amp;title=Hardware : MemoryArray");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("MemoryArray"));
            
            __w.Write("\">Mem. Array</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/tpm.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            // TPM omits long=1 and uses subdet "tpm" with cfgname "TPM", so its data appears as a
            // table loaded from "Web50hwtpm".
            __w.Write("&amp;cfgname=TPM&amp;subdet=tpm&amp;Title=Hardware : Trusted platform modules");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("tpm"));
            
            __w.Write("\">Trusted platform modules</a></td>\r\n                                    <td><span class=\"small\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/portconnector.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Portconnector&amp;subdet=Portconnector&amp;title=Hardware : Port connector");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Portconnector"));
            
            __w.Write("\">Ports</a></span></td>\r\n                                    <td>");
            
            // USB Devices is linked only when the master reports IsVistaOrLater. The surrounding
            // <td> is written in both cases, so the third row keeps the same number of cells
            // whichever way this goes.
            if (Master.IsVistaOrLater)
            {
                
            __w.Write("<img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/usb.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=USBDevices&amp;subdet=USBDevices&amp;Title=Hardware : USB Devices");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("USBDevices"));
            
            __w.Write("\">USB Devices</a>");
            
            }
            
            // Closes the conditional cell and pads the third row with six empty cells, then closes
            // the inner table and the menu row.
            __w.Write("</td>\r\n                                    <td>&nbsp;</td>\r\n                                    <td>&nbsp;</td>\r\n                                    <td>&nbsp;</td>\r\n                                    <td>&nbsp;</td>\r\n                                    <td>&nbsp;</td>\r\n                                    <td>&nbsp;</td>\r\n                                </tr>\r\n\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    ");
            break;
            
            // Display links. The subdet DisplayDetail is renamed to "Display" before the data is
            // shown, so its heading text and default icon use "Display".
            case "display":
            
            __w.Write("\r\n                    <tr>\r\n                        <td align=\"left\" valign=\"top\">\r\n                            <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                                <tr>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/desktopmonitor.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=DESKTOPMON&amp;subdet=Desktopmonitor&amp;long=1&amp;Title=Configuration : Desktop monitor");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Desktopmonitor"));
            
            __w.Write("\">Monitor</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/display.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=DISPLAYCONF&amp;subdet=DisplayDetail&amp;long=1&amp;Title=Configuration : Display");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("DisplayDetail"));
            
            __w.Write("\">Display</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/video.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=VIDEOCONTROLLER&amp;subdet=Video&amp;long=1&amp;title=Hardware : Video");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Video"));
            
            __w.Write("\">Video card</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/displaycontroller.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=DISPLAYCONTRCONF&amp;subdet=Displaycontroller&amp;long=1&amp;Title=Configuration : Display controller");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Displaycontroller"));
            
            __w.Write("\">Display controller</a></td>\r\n                                    <td><span class=\"small\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/desktop.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Desktop&amp;subdet=Desktop&amp;long=1&amp;Title=Configuration : Desktop");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Desktop"));
            
            __w.Write("\">Desktop</a></td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    ");
            break;
            
            // Network links. NetworkDetail is renamed to "Network" in the same way as
            // DisplayDetail.
            case "network":
            
            __w.Write("\r\n                    <tr>\r\n                        <td align=\"left\" valign=\"top\">\r\n                            <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                                <tr>\r\n                                    <td><span class=\"small\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/network.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Network&amp;subdet=NetworkDetail&amp;title=Hardware : Network");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("NetworkDetail"));
            
            __w.Write("\">Network</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/networkclient.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=networkclient&amp;subdet=networkclient&amp;Title=Windows : Network client");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("networkclient"));
            
            __w.Write("\">Network client</a></td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    ");
            break;
            
            // Scanned file and registry links. Both use long=1, so each scanned item gets its own
            // numbered block.
            case "scanned":
            
            __w.Write("\r\n                    <tr>\r\n                        <td align=\"left\" valign=\"top\">\r\n                            <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                                <tr>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/file.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Files&amp;subdet=File&amp;long=1&amp;Title=Extra : Scanned files");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("File"));
            
            __w.Write("\">File info</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/registry.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=Registry&amp;subdet=Registry&amp;long=1&amp;Title=Extra : Scanned registry keys");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Registry"));
            
            __w.Write("\">Registry keys</a></td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    ");
            break;
            
            // Windows links. A second row with BitLocker detail links is added when showBitlocker
            // is true.
            case "windows":
            
            __w.Write("\r\n                    <tr>\r\n                        ");
            
                            // True only when partdet equals "bitlocker", ignoring case, and the
                            // current user is in the LicenseUsage role. The BitLocker links below
                            // set partdet=bitlocker, so following one of them both shades this row
                            // and shows the extra row for permitted users.
                            bool showBitlocker = Request["partdet"] != null && string.Compare(Request["partdet"], "bitlocker", StringComparison.InvariantCultureIgnoreCase) == 0 && LS.User.Current().IsInRole(LS.Enums.Permission.LicenseUsage);
            
            __w.Write("\r\n                        <td align=\"left\" valign=\"top\" ");
            
                                // The grey background marks the main Windows row as the parent of
                                // the BitLocker row written after it.
                                if (showBitlocker)
                                {
            
            __w.Write("style=\"background-color: #f7f7f7;\"");
            
                                }
            
            __w.Write(">\r\n                            <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                                <tr>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/os.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=OS&amp;subdet=OS&amp;long=1&amp;Title=Configuration : Operating system");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("OS"));
            
            __w.Write("\">OS </a></td>\r\n                                    <td><span class=\"small\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/processes.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=process&amp;subdet=processes&amp;Title=Windows : Processes");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("processes"));
            
            __w.Write("\">Processes</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/quickfix.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=quickfix&amp;subdet=quickfix&amp;Title=Windows : Quick fix");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("quickfix"));
            
            __w.Write("\">Quickfix</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/autorun.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=autorun&amp;subdet=autorun&amp;Title=Windows : Autorun");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("autorun"));
            
            __w.Write("\">Autorun</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/pagefile.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=pagefile&amp;subdet=pagefile&amp;long=1&amp;Title=Windows : Page file");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("pagefile"));
            
            __w.Write("\">Page file</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/recovery.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=OSRecovery&amp;subdet=Recovery&amp;long=1&amp;Title=Configuration : Recovery");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Recovery"));
            
            __w.Write("\">Recovery</a></td>\r\n                                    ");
            
                                    // Unlike USB Devices, the whole Performance Information cell
                                    // is left out when IsVistaOrLater is false, so that row then
                                    // has one cell fewer.
                                    if (Master.IsVistaOrLater)
                                    {
            
            __w.Write("\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/Performanceinfo.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            // subdet=Performanceinfo is excluded from both row layouts and, when rows exist, is
            // shown by the performance-index panel at the end of the method.
            __w.Write("&amp;cfgname=WINSAT&amp;subdet=Performanceinfo&amp;long=1&amp;Title=Configuration : Performance Information");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Performanceinfo"));
            
            __w.Write("\">Performance Information</a></td>\r\n                                    ");
            
                                    }
            
            __w.Write("\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/environment.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=environment&amp;subdet=environment&amp;Title=Configuration : Environment");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("environment"));
            
            __w.Write("\">Environment</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/componentcategory.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=COMAPPLICATION&amp;subdet=Com&amp;title=Installation : COM");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Com"));
            
            __w.Write("\">COM</a></td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/system.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=COMPSYSTEM &amp;subdet=System&amp;long=1&amp;Title=Configuration : System");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("System"));
            
            __w.Write("\">System</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/services.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=services&amp;subdet=services&amp;Title=Windows : Services");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("services"));
            
            __w.Write("\">Services</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/shares.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=shares&amp;subdet=shares&amp;Title=Windows : Shares");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("shares"));
            
            __w.Write("\">Shares</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/codecs.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=codec&amp;subdet=codecs&amp;title=Installation : Codecs");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("codecs"));
            
            __w.Write("\">Codecs</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/boot.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=BOOTCONFIG&amp;subdet=Boot&amp;long=1&amp;Title=Configuration : Boot");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("Boot"));
            
            __w.Write("\">Boot</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/shares.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=mappeddrives&amp;subdet=mappeddrives&amp;Title=Windows : User mapped drives");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("mappeddrives"));
            
            __w.Write("\">Mapped drives</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/encryptablevolumes.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            // The only BitLocker link shown to every user. Because it sets partdet=bitlocker,
            // following it turns on showBitlocker for users who hold the LicenseUsage role.
            __w.Write("&amp;cfgname=ENCRYPTABLEVOLUME&amp;subdet=encryptablevolumes&amp;partdet=bitlocker&amp;Title=Windows : BitLocker encryption");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("bitlocker"));
            
            __w.Write("\">BitLocker encryption</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/componentcategory.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=COMPONENTCAT\t&amp;subdet=componentcategory&amp;title=Installation : Component category");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("componentcategory"));
            
            __w.Write("\">Components</a></td>\r\n                                    <td>\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/componentcategory.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=DCOMAPP&amp;subdet=dcom&amp;title=Installation : DCOM");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("dcom"));
            
            __w.Write("\">DCOM</a></td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    ");
            
                            // Written only when showBitlocker is true. It sits below the Windows
                            // row with a top border and holds the Encryptable volumes and Recovery
                            // keys links.
                            if (showBitlocker)
                            {
            
            __w.Write("\r\n                        <tr>\r\n                            <td align=\"left\" valign=\"top\" style=\"border-top: solid 1px #ccc;\">\r\n                                <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                                    <tr>\r\n                                        <td>\r\n                                            <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/encryptablevolumes.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                                            <a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=ENCRYPTABLEVOLUME&amp;subdet=encryptablevolumes&amp;partdet=bitlocker&amp;Title=Windows : BitLocker encryptable volumes");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("encryptablevolumes"));
            
            __w.Write("\">Encryptable volumes</a>\r\n                                        </td>\r\n                                        <td>\r\n                                            <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/key2.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                                            <a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            // No cfgname is sent, so there is no scan header. subdet=recoverykeys passes the
            // pattern test and is queried like any other subdet. When that table has no rows,
            // rendering goes to Asset/Bitlocker.aspx instead of the "no rows" notice.
            __w.Write("&amp;subdet=recoverykeys&amp;partdet=bitlocker&amp;Title=Windows : BitLocker recovery keys");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("recoverykeys"));
            
            __w.Write("\">Recovery keys</a>\r\n                                        </td>\r\n                                    </tr>\r\n                                </table>\r\n                            </td>\r\n                        </tr>\r\n                    ");
            
                            }
            break;
            
            // Internet Explorer add-on links. All four omit long=1 and use the tabular layout.
            case "ie":
            
            __w.Write("\r\n                    <tr>\r\n                        <td align=\"left\" valign=\"top\">\r\n                            <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                                <tr>\r\n                                    <td><span class=\"small\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/activex.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=IEActiveX&amp;subdet=activex&amp;Title=Internet explorer : Active-X");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("activex"));
            
            __w.Write("\">ActiveX</a></td>\r\n                                    <td><span class=\"small\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/activex.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=IEBARS&amp;subdet=bars&amp;Title=Internet explorer : Browser Bars");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("bars"));
            
            __w.Write("\">Browser Bars</a></td>\r\n                                    <td><span class=\"small\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/activex.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=IEbho&amp;subdet=bho&amp;Title=Internet explorer : Browser helper objects");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("bho"));
            
            __w.Write("\">Browser Helper Objects</a></td>\r\n                                    <td><span class=\"small\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/activex.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(target));
            
            __w.Write("&amp;cfgname=IEEXT&amp;subdet=ieextensions&amp;Title=Internet explorer : Browser Extensions");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(windowsXp));
            
            __w.Write("\" class=\"");
            
            __w.Write(LS.General.getSubclass("ieextensions"));
            
            __w.Write("\">Browser Extensions</a></td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    ");
            break;
            
                                default:
            
            // Reached for any maindet without a case, including null (no maindet parameter), a
            // single space, and values such as "installation" or "configuration". The menu table
            // then holds only a non-breaking space.
            __w.Write("&nbsp;\r\n                    ");
            
                            break;
            }
            
            __w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");

            // Shown only when cfgname was supplied and the scan-time query returned at least one
            // row. Only the first row is read.
            if (DT_Scantime != null && DT_Scantime.Rows.Count > 0)
            {
            
            __w.Write("\r\n        <tr>\r\n            <td class=\"mhead\">\r\n                <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                    <tr>\r\n                        <td>Last scan at ");
            
            // Lasttime is converted with Convert.ToDateTime outside any try block, so a DBNull
            // value throws InvalidCastException and ends rendering. The text is formatted with the
            // current user's DateTimeFormat.
            __w.Write(Convert.ToDateTime(DT_Scantime.Rows[0]["Lasttime"]).ToString(LS.User.Current().DateTimeFormat));
            
            __w.Write(" took ");
            
                        // Scantime is wrapped separately, so a missing or non-numeric value writes
                        // a non-breaking space instead of the number, and the sentence continues
                        // with "seconds". "N2" gives two decimals with group separators; under an
                        // English culture, 1234.5 becomes "1,234.50".
                        try
                        {
            
            __w.Write(Convert.ToDouble(DT_Scantime.Rows[0]["Scantime"]).ToString("N2"));
            
            __w.Write("\r\n                            ");
            
                        }
                        catch
                        {
            
            __w.Write("\r\n      &nbsp;\r\n        ");
            
                        }
            
            __w.Write(" \r\n        seconds, ");
            
                        // Waitdays is compared as text. Only the exact string "-1" gives the red
                        // disabled message. Any other value, including other negative numbers or
                        // an empty DBNull, is written as "waittime is … days."
                        if (DT_Scantime.Rows[0]["Waitdays"].ToString() == "-1")
                        {
            
            __w.Write("<span class=\"rred\">item is disabled from scanning.</span>");
            
                        }
                        else
                        {
            
            __w.Write("waittime is ");
            
            __w.Write(DT_Scantime.Rows[0]["Waitdays"]);
            
            __w.Write(" days.");
            
                        }
            
            __w.Write("<br />\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
            
            }
            // Chooses among four outputs. Rows present and subdet other than Performanceinfo gives
            // a row layout. Otherwise subdet "recoverykeys" executes the BitLocker page. Otherwise
            // no rows gives a notice, and the remaining case (Performanceinfo with rows) gives the
            // performance panel.
            if (dt.Rows.Count > 0 && Request["subdet"] != "Performanceinfo")
            {
                cnt = 0;
                // details drives both the heading text and the default icon file name. Only
                // DisplayDetail and NetworkDetail are renamed; every other subdet is used as
                // received.
                string details = Request["subdet"];

                switch (details)
                {
                    case "DisplayDetail":
                        details = "Display";
                        break;

                    case "NetworkDetail":
                        details = "Network";
                        break;
                }
            
            __w.Write("\r\n\r\n        ");
            
                // Only the exact value "1" selects the per-record layout. A missing or different
                // long value gives the tabular layout with one row per record.
                if (Request["long"] == "1")
                {
            
            __w.Write("\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                    ");
            
                        // Each record gets a heading row followed by one row per non-empty field.
                        // The record number is appended only when there is more than one row.
                        // Example: three processor rows give "Processor 1", "Processor 2" and
                        // "Processor 3", while a single row gives "Processor " without a number.
                        foreach (System.Data.DataRow rw in dt.Rows)
                        {
                            cnt++;
            
            __w.Write("\r\n                    <tr>\r\n                        <td colspan=\"4\" class=\"mhead lijntje\">\r\n                            ");
            
                                // An icon query value overrides the heading icon. It is
                                // HTML-encoded and used as a file name under images/ with ".png"
                                // added.
                                if (!string.IsNullOrWhiteSpace(Request["icon"]))
                                {
            
            __w.Write("\r\n                                    <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["icon"]));
            
            __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(details));
            
            __w.Write(" ");

                                    if (dt.Rows.Count > 1)
                                    {
            __w.Write(cnt);
            
                                    }
                                }
                                else if (Request["subdet"].ToLowerInvariant() == "floppy")
                                {
            
            // The subdet is lower-cased before this comparison, so "Floppy" from the menu link
            // matches. It gets the drives icon and the fixed label "Diskdrive" instead of
            // "Floppy".
            __w.Write("\r\n                &nbsp;<img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/drives.png\" align=\"absbottom\" />&nbsp;Diskdrive ");

                                    if (dt.Rows.Count > 1)
                                    {
            __w.Write(cnt);
            
                                    }
                                }
                                else
                                {
            
            // Default heading. The icon is images/<details>.png, for example images/Processor.png
            // or, after renaming, images/Display.png.
            __w.Write("\r\n                &nbsp;<img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(details));
            
            __w.Write(".png\" align=\"absbottom\" />&nbsp;");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(details));
            
            __w.Write(" ");

                                    if (dt.Rows.Count > 1)
                                    {
            __w.Write(cnt);
            
                                    }
                                }
            
            __w.Write("</td>\r\n                    </tr>\r\n                    <tr>\r\n                        ");
            
                        // Reset for every record, so the stripe pattern restarts at the first
                        // field of each record.
                        cntcol = 1;
                        foreach (System.Data.DataColumn dc in dt.Columns)
                        {
                            // A column named notscanned, in any letter case, is never shown as a
                            // field in this layout.
                            if (LS.Strings.LCase(dc.Caption) != "notscanned")
                            {
            
            __w.Write("\r\n                    </tr>\r\n                    ");
            
                            // Fields whose text is empty are skipped; DBNull also converts to "".
                            // They do not advance cntcol, so the stripes alternate over shown
                            // fields only. This check also means the DateTime cast below never
                            // meets DBNull.
                            if (rw[dc.Caption].ToString() != "")
                            {
                                // Timestamp columns (lastseen, last scanned, last changed and
                                // their spacing variants) are never shown. continue moves to the
                                // next column without advancing cntcol.
                                switch (LS.Strings.LCase(dc.Caption))
                                {
                                    case "lastseen":
                                    case "last scanned":
                                    case "last changed":
                                    case "lastchanged":
                                    case "last seen":
                                    case "lastscanned":
                                        continue;
                                }
            
            __w.Write("<tr ");
            
                                // cntcol starts at 1, so the second, fourth and later
                                // even-numbered shown fields get the "ne" class.
                                if (cntcol % 2 == 0)
                                {
            
            __w.Write("class=\"ne\" ");
            
                                }
            
            __w.Write(">\r\n                                                                                   <td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" style=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\r\n                                                                                   <td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\"><b>");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(dc.Caption));
            
            __w.Write(":&nbsp;</b></td>\r\n                                                                                   <td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">");
            
                                                // The column's declared type is checked, not the
                                                // value. Date columns are cast directly and
                                                // formatted with the user's DateTimeFormat; every
                                                // other value is HTML-encoded.
                                                if (dc.DataType.ToString() == "System.DateTime")
                                                {
            
            __w.Write(((DateTime)rw[dc.Caption]).ToString(LS.User.Current().DateTimeFormat));
            
                                                }
                                                else
                                                {
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(rw[dc.Caption]));
            
                                                }
            
            __w.Write("</td>\r\n                                                                                   <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n                                                                               </tr>\r\n                    ");
            
                                cntcol++;
                            }
                            }
                        }
            
                        }
            
            __w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
            
                }
                else
                {
            
            __w.Write("\r\n        <tr>\r\n            <td>");
            
                        // In this layout cntcol counts rows rather than fields. Starting at 1
                        // leaves the first data row unshaded and shades the second, fourth, and so
                        // on.
                        cntcol = 1;
            
            __w.Write("\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                    <tr>\r\n                        <td width=\"10\" class=\"tblcell\">&nbsp;</td>\r\n\r\n                        ");
            
                        foreach (System.Data.DataColumn dc in dt.Columns)
                        {
                            // Assigned before the timestamp check, so even a skipped column
                            // updates it. After the loop it holds the caption of dt's last column,
                            // whatever that column is.
                            sLill = dc.Caption;
                            // The same six timestamp captions are skipped here and in the cell
                            // loop below. If either list changes, the other must change too, or
                            // the header and data cells fall out of line.
                            switch (LS.Strings.LCase(dc.Caption))
                            {
                                case "lastseen":
                                case "last scanned":
                                case "last changed":
                                case "lastchanged":
                                case "last seen":
                                case "lastscanned":
                                    continue;
                            }
            
            __w.Write("\r\n                        <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">");
            
            __w.Write(dc.Caption);
            
            __w.Write("</td>\r\n                        ");
            
                        }
            
            __w.Write("\r\n                        <td class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n                    </tr>\r\n\r\n                    ");
            
                    foreach (System.Data.DataRow rw in dt.Rows)
                    {
                        // The test uses sLill, not a value of the row. If dt's last column is
                        // named notscanned, every row is left out; otherwise every row is shown.
                        // After a share sub-table has been written, sLill holds the last caption
                        // of dtShares instead.
                        if (LS.Strings.LCase(sLill) != "notscanned")
                        {
            
            __w.Write("\r\n                    <tr ");
            
                            if (cntcol % 2 == 0)
                            {
            
            __w.Write("class=\"ne\"\r\n                        ");
            
                            }
            
            __w.Write(">\r\n                        <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n                            ");
            
                                // Same override as the per-record layout. Without an icon value,
                                // the cell falls back to images/<details>.png, and that path is
                                // written without PathPrefix.
                                if (!string.IsNullOrWhiteSpace(Request["icon"]))
                                {
            
            __w.Write("\r\n                                    <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["icon"]));
            
            __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\"/>\r\n                                ");
            
                                }
                                else
                                {
            
            __w.Write("\r\n                                    <img src=\"images/");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(details));
            
            __w.Write(".png\" />\r\n                                ");
            
                                }
                                // cntcol1 counts only the columns that are written. The first
                                // written cell gets "stippel" and the rest get "lef".
                                cntcol1 = 0;

            
            __w.Write("</td>\r\n                        ");
            
                                // cntcol2 counts every column, skipped ones included. The share
                                // sub-table is attached only when cntcol2 is 1, meaning dt's first
                                // column. If that first column is a timestamp column, continue
                                // skips it before the check and no sub-table is written.
                                cntcol2 = 0;
                                foreach (System.Data.DataColumn dc in dt.Columns)
                                {
                                    cntcol2++;
                                    switch (LS.Strings.LCase(dc.Caption))
                                    {
                                        case "lastseen":
                                        case "last scanned":
                                        case "last changed":
                                        case "lastchanged":
                                        case "last seen":
                                        case "lastscanned":
                                            continue;
                                    }
                                    cntcol1++;
            
            __w.Write("\r\n                        <td valign=\"top\" ");
            
                                        if (cntcol1 != 1)
                                        {
            
            __w.Write("class=\"lef\"\r\n                            ");
            
                                        }
                                        else
                                        {
            
            __w.Write("class=\"stippel\"\r\n                            ");
            
                                        }
            
            __w.Write(" style=\"white-space: nowrap\">");
            
                                    if (dc.DataType.ToString() == "System.DateTime")
                                    {
            
            // The same rule as in the long layout applies: date columns use the user's date format.
            // A DBNull date is written as an empty cell.
            __w.Write(rw[dc.Caption] == DBNull.Value ? "" : ((DateTime)rw[dc.Caption]).ToString(LS.User.Current().DateTimeFormat));
            
                                    }
                                    else
                                    {
                                        
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(rw[dc.Caption]));
            
                                    }

                                    // Only the shares view loads dtShares, so for other subdets
                                    // this block is skipped even in the first column.
                                    if (cntcol2 == 1 && dtShares.Rows.Count > 0)
                                    {
                                        bool found = false;

                                        // A share matches when its Caption, Name and Path texts
                                        // all equal the row's, compared case-sensitively, with
                                        // DBNull treated as "". dt must have all three columns,
                                        // because reading a missing column name from a DataRow
                                        // throws ArgumentException. The loop stops at the first
                                        // match; the rows themselves are written further down.
                                        foreach (DataRow dr in dtShares.Rows)
                                        {
                                            if (LS.Strings.LCase(sLill) != "notscanned" && dr["Caption"].ToString() == rw["Caption"].ToString() && dr["Name"].ToString() == rw["Name"].ToString() && dr["Path"].ToString() == rw["Path"].ToString())
                                            {
                                                found = true;
                                                break;
                                            }
                                        }

                                        if(found)
                                        {
            
            __w.Write("\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" style=\"margin-top: 5px;\">\r\n\r\n                                <tr>\r\n                                    <td width=\"10\" class=\"tblcell\">&nbsp;</td>\r\n\r\n                                    ");
            
                                            // Header for the sub-table. Caption, Name and Path are
                                            // left out because they repeat the parent row, and so
                                            // is last changed. Other timestamp captions are not in
                                            // this list.
                                            foreach (System.Data.DataColumn dcShare in dtShares.Columns)
                                            {
                                                // Overwrites the caption remembered from the dt
                                                // header loop. The next parent row's "notscanned"
                                                // test therefore looks at the last column of
                                                // dtShares.
                                                sLill = dcShare.Caption;

                                                switch (LS.Strings.LCase(dcShare.Caption))
                                                {
                                                    case "last changed":
                                                    case "lastchanged":
                                                    case "caption":
                                                    case "name":
                                                    case "path":
                                                        continue;
                                                }
            
            __w.Write("\r\n                                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">");
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(dcShare.Caption));
            
            __w.Write("</td>\r\n                                    ");
            
                                            }
            
            __w.Write("\r\n                                </tr>\r\n\r\n                                ");
            
                                        // Starts one above the parent row's counter, so the first
                                        // permission row's stripe is the opposite of its parent's.
                                        // Example: a parent row with cntcol 2 (shaded "ne") gives
                                        // cntShare 3, so its first permission row is white.
                                        int cntShare = cntcol + 1;

                                            foreach (System.Data.DataRow dr in dtShares.Rows)
                                            {
                                                // Same matching rule as the search above. Every
                                                // share row with the parent's Caption, Name and Path
                                                // gets its own line, so one share can list several
                                                // permission entries.
                                                if (LS.Strings.LCase(sLill) != "notscanned" && dr["Caption"].ToString() == rw["Caption"].ToString() && dr["Name"].ToString() == rw["Name"].ToString() && dr["Path"].ToString() == rw["Path"].ToString())
                                                {
            
            __w.Write("\r\n                                <tr ");
            
                                                    // Odd rows get an explicit white background instead
                                                    // of no class, so they stand out inside a shaded
                                                    // parent row.
                                                    if (cntShare % 2 == 0)
                                                    {
            
            __w.Write("class=\"ne\" ");

                                                    }
                                                    else
                                                    {
            
            __w.Write("style=\"background-color: white;\" ");

                                                    }
            
            __w.Write(">\r\n                                    <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n                                        <img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/user.png\" />\r\n                                        ");
            
                                                        // Counts the cells written in this permission row.
                                                        // The first gets "stippel" and the rest get "lef",
                                                        // matching the parent table's styling.
                                                        int cntcol3 = 0;

            
            __w.Write("</td>\r\n                                    ");
            
                                                    foreach (System.Data.DataColumn dcShare in dtShares.Columns)
                                                    {
                                                        // read, write, full access and deny, in any letter
                                                        // case, are shown as images. continue inside the
                                                        // switch moves the enclosing foreach to the next
                                                        // column, so these cells skip the generic text cell
                                                        // below.
                                                        switch (LS.Strings.LCase(dcShare.Caption))
                                                        {
                                                            case "read":
                                                            case "write":
                                                            case "full access":
                                                            case "deny":
                                                                {
                                                                    cntcol3++;

            
            __w.Write("\r\n                                    <td valign=\"top\" ");
            
                                                                    if (cntcol3 != 1){
            
            __w.Write("class=\"lef\"\r\n                                        ");
            
                                                                    }else{
            
            __w.Write("class=\"stippel\"\r\n                                        ");
            
                                                                    }
            
            __w.Write(" style=\"white-space: nowrap;\">");
            
                                                                    // Only the exact text "True" shows the yes image
                                                                    // s1.png. False, DBNull or any other value shows the
                                                                    // no image s2.png.
                                                                    if (dr[dcShare.Caption].ToString() == "True")
                                                                    {
            
            __w.Write("<img alt=\"yes\" title=\"yes\" style=\"margin: auto; display: block; padding-top: 3px;\" src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/s1.png\" />");
            
                                                                    }
                                                                    else
                                                                    {
            
            __w.Write("<img alt=\"no\" title=\"no\" style=\"margin: auto; display: block; padding-top: 3px;\" src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/s2.png\" />");
            
                                                                    }
            
            __w.Write("\r\n                                    </td>\r\n                                    ");

                                                                    continue;
                                                                }
                                                            // Same exclusions as the sub-table header, so the
                                                            // header cells and data cells stay aligned.
                                                            case "last changed":
                                                            case "lastchanged":
                                                            case "caption":
                                                            case "name":
                                                            case "path":
                                                                continue;
                                                        }
                                                        // Any other share column becomes a fixed 250px text
                                                        // cell. Dates are formatted with the user's
                                                        // DateTimeFormat and all other values are
                                                        // HTML-encoded.
                                                        cntcol3++;
            
            __w.Write("\r\n                                    <td valign=\"top\" ");
            
                                                    if (cntcol3 == 1)
                                                    {
            
            __w.Write("class=\"stippel\"\r\n                                        ");
            
                                                    }
                                                    else
                                                    {
            
            __w.Write("class=\"lef\"\r\n                                        ");
            
                                                    }
            
            __w.Write(" style=\"white-space: nowrap; width: 250px;\">");
            
                                                    if (dcShare.DataType.ToString() == "System.DateTime")
                                                    {
            
            __w.Write(((DateTime)dr[dcShare.Caption]).ToString(LS.User.Current().DateTimeFormat));
            
                                                    }
                                                    else
                                                    {
            
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr[dcShare.Caption]));
            
                                                    }
            
            __w.Write("</td>\r\n                                    ");

                                                    }
            
            __w.Write("\r\n                                </tr>\r\n                                ");

                                                    // Advanced only for written permission rows, so
                                                    // stripes alternate across matching shares alone.
                                                    cntShare++;
                                                }
                                            }
            
            __w.Write("\r\n                            </table>\r\n                            ");

                                        }
                                    }
            
            __w.Write("\r\n                        </td>\r\n                        ");
            
                                }
            
            __w.Write("\r\n                        <td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n                    </tr>\r\n                    ");
            
                        // Advanced once per written row, keeping the tabular stripes alternating
                        // and giving the next share sub-table its starting point.
                        cntcol++;
                        }
                    }
            
            __w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
            
                }
            } else if (Request["subdet"] == "recoverykeys")
            {
                // Reached only when subdet is "recoverykeys" and its table has no rows. Rendering
                // goes to Asset/Bitlocker.aspx in this request, passing Request["AssetID"], which
                // finds the same value as "assetid" because lookups ignore case.
                Server.Execute(LS.General.PathPrefix() + "Asset/Bitlocker.aspx?AssetID=" + Request["AssetID"]);
            }
            else if (dt.Rows.Count == 0 || Request["subdet"] != "Performanceinfo")
            {
            // By this point either dt has no rows or subdet is Performanceinfo. The test is
            // therefore true only when there are no rows, and Performanceinfo with rows falls
            // through to the final branch.
            __w.Write("<tr>\r\n            <td>");

                // "No information found" is shown when no wait-time table was loaded (no cfgname),
                // when it has no row, or when its Waitdays is zero or more. Only a negative value,
                // such as -1, gives the red disabled message.
                if (dtWaittime == null || (dtWaittime != null && dtWaittime.Rows.Count == 0) || (dtWaittime != null && dtWaittime.Rows.Count > 0 && Convert.ToInt32(dtWaittime.Rows[0]["waitdays"]) >= 0))
                {
        
            __w.Write("<br />\r\n                &nbsp;No information found<br />\r\n                <br />\r\n                ");
            
                }
                else
                {
            
            __w.Write("<br />\r\n                &nbsp;<span style=\"color: #FF0000\">Scanning of this item is disabled</span><br />\r\n                ");
            
                    // The "Edit scanned items" button appears only for users in the ScanSettings
                    // role. Everyone else sees just the disabled message.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.ScanSettings))
                    {
            
            __w.Write("<br />\r\n                &nbsp;<a class=\"btn\" href=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("Scanning/Itemwaittime/\" style=\"color: #000000\"><img src=\"");
            
            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/lastseen.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;Edit scanned items</a>\r\n                ");
            
                    }
                }
            
            __w.Write("\r\n\r\n            </td>\r\n        </tr>\r\n        ");
    
            }
            else
            {
                // Read from the first row, which exists because this branch needs rows. The value
                // is handled as text, both for the "0,0" test and for matching against each
                // component score.
                string wXlevel = dt.Rows[0]["WinSPRLevel"].ToString();
            
            __w.Write("\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n                    <tr>\r\n                        <td colspan=\"4\" class=\"mhead lijntje\">&nbsp;<img src=\"");
            
                        __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/");
            
                                // The heading icon is images/Performanceinfo.png, built from
                                // subdet. The heading text is the Title query value, HTML-encoded.
                                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["subdet"]));
            
            __w.Write(".png\" align=\"absbottom\" />&nbsp;");
            
                                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["Title"]));
            
            __w.Write(" \r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n                <div style=\"position: relative;\">\r\n                    ");
            
                // Compared as text, so the "not yet established" message appears only when the
                // level's string form is exactly "0,0". Any other text, such as "0", goes on to
                // the score table.
                if (wXlevel == "0,0")
                {
            
            __w.Write("\r\n                   Windows Experience Index has not yet been established.\r\n                ");
            
                }
                else
                {
            
            __w.Write("\r\n                    <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"float: left; background: url(\'");
            
                            __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/performanceBG2.png\') repeat-y;\">\r\n                        <tr>\r\n                            <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\"><strong>Component</strong></td>\r\n                            <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">What is rated</td>\r\n                            <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Score</td>\r\n                            <td align=\"center\" class=\"tblcell\" style=\"white-space: nowrap; width: 80px;\">Base score</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td><strong>Processor:</strong></td>\r\n                            <td>Calculations per second</td>\r\n                            <td align=\"center\" ");
            
                            // A score cell is shaded when its text equals the overall level,
                            // marking the component or components that share that value. The same
                            // comparison is repeated for memory, graphics, gaming graphics and
                            // disk.
                            if (dt.Rows[0]["CPUScore"].ToString() == wXlevel)
                            {
            
            __w.Write("style=\"background-color: #eeeeee;\" ");
            
                            }
            
            __w.Write(">");
            
                                __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["CPUScore"]));
            
            __w.Write("</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td><strong>Memory (RAM):</strong></td>\r\n                            <td>Memory operations per second</td>\r\n                            <td align=\"center\" ");
            
                            if (dt.Rows[0]["MemoryScore"].ToString() == wXlevel)
                            {
            
            __w.Write("style=\"background-color: #eeeeee;\" ");
            
                            }
            
            __w.Write(">");
            
                                __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["MemoryScore"]));
            
            __w.Write("</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td><strong>Graphics:</strong></td>\r\n                            <td>Desktop performance for Windows Aero</td>\r\n                            <td align=\"center\" ");
            
                            if (dt.Rows[0]["GraphicsScore"].ToString() == wXlevel)
                            {
            
            __w.Write("style=\"background-color: #eeeeee;\" ");
            
                            }
            
            __w.Write(">");
            
                                __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["GraphicsScore"]));
            
            __w.Write("</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td><strong>Gaming graphics:</strong></td>\r\n                            <td>3D business and gaming graphics performance</td>\r\n                            <td align=\"center\" ");
            
                            if (dt.Rows[0]["D3DScore"].ToString() == wXlevel)
                            {
            
            __w.Write("style=\"background-color: #eeeeee;\" ");
            
                            }
            
            __w.Write(">");
            
                                __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["D3DScore"]));
            
            __w.Write("</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td><strong>Primary hard disk:</strong></td>\r\n                            <td>Disk data transfer rate</td>\r\n                            <td align=\"center\" ");
            
                            if (dt.Rows[0]["DiskScore"].ToString() == wXlevel)
                            {
            
            __w.Write("style=\"background-color: #eeeeee;\" ");
            
                            }
            
            __w.Write(">");
            
                                __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["DiskScore"]));
            
            // The id performanceInfoTotal is the element that the head script moves when $.browser
            // reports msie above version 8. The inline top, left, width and height here are what
            // every other browser uses.
            __w.Write("</td>\r\n                        </tr>\r\n                    </table>\r\n                    <div id=\"performanceInfoTotal\" style=\"position: absolute; top: 21px; left: 415px; width: 87px; height: 95px; background-color: #eeeeee;\">\r\n                        <div style=\"margin: 0 auto; background: url(\'");
            
                                     __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/performanceBG.png\'); width: 50px; height: 66px; margin-top: 12px; border-radius: 10px; box-shadow: 4px 4px 5px #aaa;\"></div>\r\n                        <p style=\"color: white; font-size: 20px; margin-top: -45px; margin-left: ");
            
                                     // Chooses the left margin of the number over the badge.
                                     // Example: "5,9" (three characters) gives 31px, and "5" gives
                                     // 37px, so a single digit is pushed further right.
                                     __w.Write(System.Web.HttpUtility.HtmlEncode(wXlevel.Length > 1 ? "31" : "37"));
            
            __w.Write("px;\">");
            
                                     __w.Write(System.Web.HttpUtility.HtmlEncode(wXlevel));
            
            __w.Write("</p>\r\n                    </div>\r\n                    ");
            
                }
            
            __w.Write("\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        ");
            
            }

            __w.Write("\r\n    </table>\r\n\r\n");
        }
        
        /// <summary>
        /// Configures the page and attaches the two content templates. The names "assethead" and
        /// "assetdetail" are matched against placeholders of the same ids in asset.master. Renaming
        /// either side without the other breaks the pairing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.hardware_aspx __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Fixes the master page, and therefore the class the Master property casts to, before
            // the framework resolves the master.
            __ctrl.MasterPageFile = "~/asset.master";
            __ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are both turned off. The page posts nothing back and
            // takes all input from the query string through Request.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Runs the culture hook before the templates are attached. Number formats used later,
            // such as "N2" and the text of WinSPRLevel, follow whatever culture is in effect when
            // rendering happens.
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Order matters here. The base set-up runs first, then the control tree, then the
            // shared dependencies stored by the first constructor.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.hardware_aspx.__fileDependencies);
            // Turns on request validation for the collections read later. Every Request[...] read
            // in the render methods is then checked, and values that fail validation raise
            // HttpRequestValidationException instead of reaching the page.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant on every call rather than computing a value. Every instance
            // therefore reports the same hash.
            return 197447245;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Passes straight to Page.ProcessRequest, which runs the page life cycle.
            // FrameworkInitialize builds the tree, and rendering then calls the two render
            // delegates in the order the master page places their placeholders.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
