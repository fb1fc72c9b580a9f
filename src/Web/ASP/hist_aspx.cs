/*
 * Renders the change history of one asset as an HTML table inside the asset.master layout. Setup
 * in FrameworkInitialize picks the master page and fills two content slots. "assethead" gets only
 * a line break. "assetdetail" gets a render delegate, so every data read happens while the page
 * renders rather than during load or events. That renderer takes AssetID from the request and
 * fetches the list of history rows. It writes an hour header each time the byhour value changes,
 * then fetches and prints extra detail for each row by its trackercode, based on the row's
 * lower-cased item kind. The list of files the page depends on is built once, by the first
 * instance constructed, and reused by every later instance.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Linq;
    using System.Data;
    using LS;
    using System.IO;
    using System.Linq;
    
    
    /// <summary>
    /// Implements IReadOnlySessionState, which derives from IRequiresSessionState, so the page gets
    /// session data with read-only access and does not take the exclusive per-session lock that
    /// writable pages hold.
    /// </summary>
    public class hist_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState {
        /// <summary>
        /// Static flag shared by all instances in the application domain. It turns true only after
        /// __fileDependencies has been filled, so later constructors skip rebuilding the list.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped form of the five paths listed in the constructor. FrameworkInitialize
        /// registers it on every instance, so each request's page carries the same dependency set
        /// without rebuilding it.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public hist_aspx() {
            // Set on every instance, before the static check, so each page object knows its own
            // app-relative path even when the dependency list is already built.
            this.AppRelativeVirtualPath = "~/hist.aspx";
            if ((global::ASP.hist_aspx.__initialized == false)) {
                string[] dependencies;
                // The array size and the five index assignments below must change together; adding
                // a sixth file means raising the size as well as adding dependencies[5].
                dependencies = new string[5];
                dependencies[0] = "~/hist.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                // The wrapped list is stored before the flag is set. A true flag therefore always
                // means the list is present for FrameworkInitialize to add.
                global::ASP.hist_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.hist_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Casts the context's profile to DefaultProfile; the cast throws if Context.Profile holds
        /// some other profile type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false turns off automatic binding of handlers such as Page_Load by name. Any
        /// handler added here would need explicit wiring, and this page's work runs from the render
        /// delegate instead.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Casts the running HttpApplication to global_asax; the cast throws if the application
        /// object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            // The "assethead" slot receives nothing but a line break, so this page adds no header
            // markup of its own to the master's head area.
            System.Web.UI.IParserAccessor _parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            _parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            // The container for "assetdetail" gets no child controls; its whole output comes from
            // __RenderContent2 when it renders. Because of this, the permission check and all
            // queries run in the render phase.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Streams the detail table straight to the writer. For each history row it may write an
        /// hour header row, then one row with an icon, a kind-specific description, " - " and the
        /// formatted lastchanged value. Every history row uses the columns byhour, item, action,
        /// lastchanged and trackercode. Kind-specific lookups use trackercode and print only their
        /// first result row.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n ");
            // Runs before any query or table markup, so whatever it does on a missing Read
            // permission happens before data is read; only leading whitespace has been written by
            // then.
            global::LS.User.Current().CheckRoleRedirect(Enums.Permission.Read);
            // Passes Request["AssetID"] as @comp without conversion. The HttpRequest indexer
            // returns null when no query string, form, cookie or server variable has that name.
            // The loop below relies on the returned table's order, since grouping depends on it.
            DataTable dtL = DB.ExecuteObject("web50comphistory", true, DB.NewDBParameter("@comp", Request["AssetID"]));
            // One DataTable object reused across rows; branches that look up detail replace it
            // with a fresh result, and branches that do not never read it.
            DataTable detail = new DataTable();
            DateTime dateprev;
            // Sentinel set fifty years back so that the first row's byhour cannot equal it. This
            // forces a header before the first row; for example a first row at 10:00 today differs
            // from the sentinel and gets a header.
            dateprev = DateTime.Now.AddYears(-50);
            __w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n  ");
            // Headers only merge adjacent rows with equal byhour. Rows at 10:00, 10:00, 11:00 give
            // two headers, but 10:00, 11:00, 10:00 give three, so the query's ordering decides the
            // grouping.
            foreach (DataRow dr in dtL.Rows) {
                // The unboxing cast requires byhour to be a DateTime value; comparison is exact to
                // the tick, so two values differing by a second start separate groups.
                if ((dateprev != ((DateTime)(dr["byhour"])))) {
                    __w.Write("\r\n  <tr>\r\n    <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;" +
                            "margin-bottom:2px;\">\r\n      <tr>\r\n        <td><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/history10.png\" width=\"10\" height=\"10\" vspace=\"2\"  align=\"absbottom\"/> ");
                    // Guards the header date text. Each Write runs in turn, so output from earlier
                    // statements stays if a later one throws; the icon is always present. For a
                    // byhour of 14:00, "HH" yields "14" and the header ends in "14h".
                    try {
                        __w.Write(((DateTime)(dr["byhour"])).ToString(global::LS.User.Current().DateFormat));
                        __w.Write(" ");
                        __w.Write(((DateTime)(dr["byhour"])).ToString("HH"));
                        __w.Write("h");
                    }
                    catch {
                    }
                    
                    // Closes the header's inner table and row outside the try, so the markup stays
                    // balanced even when the date text failed.
                    __w.Write("</td>\r\n      </tr>\r\n    </table></td>\r\n  </tr>\r\n  ");
                }
                
                // Opens the row for this history entry; it is written for every row, whichever
                // branch follows.
                __w.Write("\r\n  <tr>\r\n    <td>   \r\n      ");
                // Reset removes both the columns and the rows of the table left from the previous
                // row, and Clear then empties any remaining rows. Branches that query replace
                // detail with a new table anyway.
                detail.Reset();
                detail.Clear();
                // Lower-casing with the invariant culture makes the kind match independent of case
                // and of the server culture. "Software" and "SOFTWARE" both take the software
                // branch; unrecognised kinds reach the final else.
                string historyItem = dr["item"].ToString().ToLowerInvariant();
                // "firstseen" needs no lookup; it prints fixed text and is still followed by the
                // separator and timestamp below.
                if (((historyItem == "firstseen"))) {
                    __w.Write("\r\n              <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/history.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /> First added\r\n              ");
                }
                else {
                    if (((historyItem == "software"))) {
                        // Joins the history entry to its software name and publisher through
                        // softid. The query is limited to this row's trackercode, passed as a
                        // parameter.
                        detail = DB.ExecuteDataset("SELECT tblSoftwareHist.AssetID, tblSoftwareHist.softwareVersion, tblSoftwareHist.Installdate" +
                                ", tblSoftwareHist.Action,tblSoftwareuni.softwarename, tblSoftwareuni.SoftwarePublisher FROM tblSoftwareH" +
                                "ist INNER JOIN         tblSoftwareuni ON tblSoftwareHist.softid = tblSoftwareuni.SoftID WHERE(tblSof" +
                                "twareHist.Trackercode = @trackercode)", true, DB.NewDBParameter("@trackercode", dr["trackercode"]));
                        // With no matching detail rows nothing is written for this entry except
                        // the trailing " - " and timestamp. With several rows only Rows[0] is
                        // shown; this holds in every lookup branch below.
                        if ((detail.Rows.Count > 0)) {
                            __w.Write("\r\n                  <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/software.png\" hspace=\"2\"  align=\"absbottom\" title=\"software\"/>\r\n                  ");
                            // Action text "1" selects the add icon; any other value, including
                            // DBNull whose ToString is empty, selects the delete icon. All the
                            // lookup branches below follow the same rule.
                            if ((detail.Rows[0]["action"].ToString() == "1")) {
                                __w.Write("\r\n                    <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/add.png\" />\r\n                  ");
                            }
                            else {
                                __w.Write("\r\n                    <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/delete.png\" />\r\n                  ");
                            }
                            ;
                            // Values from the lookup are HTML-encoded before writing, so markup
                            // characters in names show as text.
                            __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["Softwarename"].ToString()));
                            __w.Write("\r\n                  ");
                            // Version and publisher are each appended only when non-empty. A name
                            // "App", an empty version and a publisher "Vendor" print "App -
                            // Vendor".
                            if ((detail.Rows[0]["softwareversion"].ToString() != "")) {
                                __w.Write("\r\n                        - ");
                                __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["softwareversion"].ToString()));
                                __w.Write("\r\n                  ");
                            }
                            ;
                            if ((detail.Rows[0]["softwarepublisher"].ToString() != "")) {
                                __w.Write("\r\n                        - ");
                                __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["softwarepublisher"].ToString()));
                                __w.Write("\r\n                  ");
                            }
                            ;
                            // An empty installdate skips the install text. If the DateTime cast or
                            // format throws, the catch hides it, and " - Installed on " has
                            // already been written before the date statement runs.
                            if ((detail.Rows[0]["installdate"].ToString() != "")) {
                                try {
                                    __w.Write("\r\n                            - Installed on ");
                                    __w.Write(((DateTime)(detail.Rows[0]["installdate"])).ToString(global::LS.User.Current().DateFormat));
                                    __w.Write(" \r\n                        ");
                                }
                                catch {
                                }
                                
                            }
                            
                        }
                        
                    }
                    else {
                        if (((historyItem == "usersingroup"))) {
                            // Looks up the user-in-group change by trackercode; the branch prints
                            // domainname, username and groupname from the first row.
                            detail = DB.ExecuteDataset("select * from tblusersingrouphist where trackercode=@trackercode", true, DB.NewDBParameter("@trackercode", dr["trackercode"]));
                            if ((detail.Rows.Count > 0)) {
                                __w.Write("\r\n                  <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/useringroups.png\" hspace=\"2\"  align=\"absbottom\" title=\"users in groups\"/>\r\n                  ");
                                if ((detail.Rows[0]["action"].ToString() == "1")) {
                                    __w.Write("\r\n                    <img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/add.png\" />\r\n                  ");
                                }
                                else {
                                    __w.Write("\r\n                    <img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/delete.png\" />\r\n                  ");
                                }
                                ;
                                __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["domainname"].ToString()));
                                __w.Write("\\");
                                __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["username"].ToString()));
                                __w.Write(" from group ");
                                __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["groupname"].ToString()));
                                __w.Write("\r\n              ");
                            }
                            
                        }
                        else {
                            if (((historyItem == "quickfixengineering"))) {
                                // Joins the update history entry to its description and HotFixID
                                // through QFEID, limited to this trackercode.
                                detail = DB.ExecuteDataset("Select tblQuickFixEngineeringhist.AssetID,   tblQuickFixEngineeringuni.Description, t" +
                                        "blQuickFixEngineeringuni.HotFixID,   tblQuickFixEngineeringhist.Action From tblQuickFixE" +
                                        "ngineeringhist Inner Join   tblQuickFixEngineeringuni On tblQuickFixEngineeringhist.QFEI" +
                                        "D =     tblQuickFixEngineeringuni.QFEID Where tblQuickFixEngineeringhist.Trackercod" +
                                        "e = @trackercode", true, DB.NewDBParameter("@trackercode", dr["trackercode"]));
                                if ((detail.Rows.Count > 0)) {
                                    __w.Write("\r\n                  <img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/quickfix.png\" hspace=\"2\"  align=\"absbottom\" title=\"Updates\"/>\r\n                  ");
                                    if ((detail.Rows[0]["action"].ToString() == "1")) {
                                        __w.Write("\r\n                    <img src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/add.png\" />\r\n                  ");
                                    }
                                    else {
                                        __w.Write("\r\n                    <img src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/delete.png\" />\r\n                  ");
                                    }
                                    ;
                                    __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["description"].ToString()));
                                    __w.Write("\r\n                  ");
                                    // The hotfix id is written after the description only when
                                    // Strings.InStr returns -1 for description and hotfix id; any
                                    // other return value leaves it out.
                                    if ((Strings.InStr(detail.Rows[0]["description"].ToString(), detail.Rows[0]["hotfixid"].ToString()) == -1)) {
                                        __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["hotfixid"].ToString()));
                                        __w.Write("\r\n                  ");
                                    }
                                    
                                }
                                
                            }
                            else {
                                if (((historyItem == "ieactivex"))) {
                                    // Active-X entries print only the codebase column of the first
                                    // matching row.
                                    detail = DB.ExecuteDataset("select * from tblieactivexhist where trackercode=@trackercode", true, DB.NewDBParameter("@trackercode", dr["trackercode"]));
                                    if ((detail.Rows.Count > 0)) {
                                        __w.Write("\r\n                  <img src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/ieextensions.png\" hspace=\"2\"  align=\"absbottom\" title=\"Active-x controls\"/>\r\n                  ");
                                        if ((detail.Rows[0]["action"].ToString() == "1")) {
                                            __w.Write("\r\n                    <img src=\"");
                                            __w.Write(LS.General.PathPrefix());
                                            __w.Write("images/add.png\" />\r\n                  ");
                                        }
                                        else {
                                            __w.Write("\r\n                    <img src=\"");
                                            __w.Write(LS.General.PathPrefix());
                                            __w.Write("images/delete.png\" />\r\n                  ");
                                        }
                                        ;
                                        __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["codebase"].ToString()));
                                        __w.Write("\r\n              ");
                                    }
                                    
                                }
                                else {
                                    if (((historyItem == "ieextensions"))) {
                                        // IE extension entries print the control column followed
                                        // by Buttontext, separated by a space.
                                        detail = DB.ExecuteDataset("select * from tblIEExtensionshist where trackercode=@trackercode", true, DB.NewDBParameter("@trackercode", dr["trackercode"]));
                                        if ((detail.Rows.Count > 0)) {
                                            __w.Write("\r\n                <img src=\"");
                                            __w.Write(LS.General.PathPrefix());
                                            __w.Write("images/ieextensions.png\" hspace=\"2\"  align=\"absbottom\" title=\"IE Extensions\"/>\r\n                ");
                                            if ((detail.Rows[0]["action"].ToString() == "1")) {
                                                __w.Write("\r\n                    <img src=\"");
                                                __w.Write(LS.General.PathPrefix());
                                                __w.Write("images/add.png\" />\r\n                ");
                                            }
                                            else {
                                                __w.Write("\r\n                    <img src=\"");
                                                __w.Write(LS.General.PathPrefix());
                                                __w.Write("images/delete.png\" />\r\n                ");
                                            }
                                            ;
                                            __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["control"].ToString()));
                                            __w.Write(" ");
                                            __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["Buttontext"].ToString()));
                                            __w.Write("\r\n              ");
                                        }
                                        
                                    }
                                    else {
                                        if (((historyItem == "autorun"))) {
                                            // Joins autorun history to its caption and command
                                            // through AutorunUNI, and prints the two separated by
                                            // a space.
                                            detail = DB.ExecuteDataset("SELECT tblAutorunhist.AssetID, tblAutorunhist.Lastchanged, tblAutorunhist.Acti" +
                                                    "on,tblAutorunUni.Caption,tblAutorunUni.Command FROM tblAutorunhist JOIN tblAut" +
                                                    "orunUni ON tblAutorunhist.AutorunUNI = tblAutorunUni.AutorunUNI WHERE  (tblAu" +
                                                    "torunhist.Trackercode = @trackercode)", true, DB.NewDBParameter("@trackercode", dr["trackercode"]));
                                            if ((detail.Rows.Count > 0)) {
                                                __w.Write("\r\n                <img src=\"");
                                                __w.Write(LS.General.PathPrefix());
                                                __w.Write("images/autorun.png\" hspace=\"2\"  align=\"absbottom\" title=\"Autorun\"/>\r\n                  ");
                                                if ((detail.Rows[0]["action"].ToString() == "1")) {
                                                    __w.Write("\r\n                    <img src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("images/add.png\" />\r\n                  ");
                                                }
                                                else {
                                                    __w.Write("\r\n                    <img src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("images/delete.png\" />\r\n                  ");
                                                }
                                                ;
                                                __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["caption"].ToString()));
                                                __w.Write(" ");
                                                __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["Command"].ToString()));
                                                __w.Write("\r\n              ");
                                            }
                                            
                                        }
                                        else {
                                            if (((historyItem == "shares"))) {
                                                // Joins share history to its details through
                                                // ShareUniqueID; the branch prints name then path.
                                                detail = DB.ExecuteDataset("SELECT      tblSharesHist.AssetID, tblSharesHist.Lastchanged, tblShares" +
                                                        "Hist.Action, tblSharesUni.Caption, tblSharesUni.Name,tblSharesUni.Path, tblS" +
                                                        "haresUni.Type FROM tblSharesHist INNER JOIN tblSharesUni ON tblSharesHist.S" +
                                                        "hareUniqueID = tblSharesUni.ShareUniqueID WHERE (tblSharesHist.Trackercode =" +
                                                        " @trackercode)", true, DB.NewDBParameter("@trackercode", dr["trackercode"]));
                                                if ((detail.Rows.Count > 0)) {
                                                    __w.Write("\r\n                  <img src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("images/shares.png\" hspace=\"2\"  align=\"absbottom\" title=\"Shares\"/>\r\n                  ");
                                                    if ((detail.Rows[0]["action"].ToString() == "1")) {
                                                        __w.Write("\r\n                    <img src=\"");
                                                        __w.Write(LS.General.PathPrefix());
                                                        __w.Write("images/add.png\" />\r\n                  ");
                                                    }
                                                    else {
                                                        __w.Write("\r\n                    <img src=\"");
                                                        __w.Write(LS.General.PathPrefix());
                                                        __w.Write("images/delete.png\" />\r\n                  ");
                                                    }
                                                    ;
                                                    __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["name"].ToString()));
                                                    __w.Write(" ");
                                                    __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["path"].ToString()));
                                                    __w.Write("\r\n              ");
                                                }
                                                
                                            }
                                            else {
                                                if (((historyItem == "groups"))) {
                                                    // The group name is selected under the alias
                                                    // Username, and the branch below reads it by that
                                                    // alias.
                                                    detail = DB.ExecuteDataset("SELECT tblGroupUni.Name AS Username, tblGroupsHist.Lastchanged, tblGro" +
                                                            "upsHist.Action FROM tblGroupsHist JOIN tblGroupUni ON tblGroupsHist.GroupI" +
                                                            "D = tblGroupUni.GroupID WHERE (tblGroupsHist.Trackercode = @trackercode)", true, DB.NewDBParameter("@trackercode", dr["trackercode"]));
                                                    if ((detail.Rows.Count > 0)) {
                                                        __w.Write("\r\n                  <img src=\"");
                                                        __w.Write(LS.General.PathPrefix());
                                                        __w.Write("images/groups.png\" hspace=\"2\"  align=\"absbottom\" title=\"Groups\"/>\r\n                  ");
                                                        if ((detail.Rows[0]["action"].ToString() == "1")) {
                                                            __w.Write("\r\n                    <img src=\"");
                                                            __w.Write(LS.General.PathPrefix());
                                                            __w.Write("images/add.png\" />\r\n                  ");
                                                        }
                                                        else {
                                                            __w.Write("\r\n                    <img src=\"");
                                                            __w.Write(LS.General.PathPrefix());
                                                            __w.Write("images/delete.png\" />\r\n                  ");
                                                        }
                                                        ;
                                                        __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["Username"].ToString()));
                                                        __w.Write("\r\n              ");
                                                    }
                                                    
                                                }
                                                else {
                                                    if (((historyItem == "monitor"))) {
                                                        // Monitor entries print monitormodel then
                                                        // monitormanufacturer from the first row.
                                                        detail = DB.ExecuteDataset("select * from tblmonitorhist where trackercode=@trackercode", true, DB.NewDBParameter("@trackercode", dr["trackercode"]));
                                                        if ((detail.Rows.Count > 0)) {
                                                            __w.Write("\r\n                  <img src=\"");
                                                            __w.Write(LS.General.PathPrefix());
                                                            __w.Write("images/monitor.png\" hspace=\"2\"  align=\"absbottom\" title=\"Monitor\"/>\r\n                  ");
                                                            if ((detail.Rows[0]["action"].ToString() == "1")) {
                                                                __w.Write("\r\n                    <img src=\"");
                                                                __w.Write(LS.General.PathPrefix());
                                                                __w.Write("images/add.png\" />\r\n                  ");
                                                            }
                                                            else {
                                                                __w.Write("\r\n                    <img src=\"");
                                                                __w.Write(LS.General.PathPrefix());
                                                                __w.Write("images/delete.png\" />\r\n                  ");
                                                            }
                                                            ;
                                                            __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["monitormodel"].ToString()));
                                                            __w.Write(" ");
                                                            __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["monitormanufacturer"].ToString()));
                                                            __w.Write("\r\n              ");
                                                        }
                                                        
                                                    }
                                                    else {
                                                        if (((historyItem == "idecontroller"))) {
                                                            // IDE controller entries print only the caption
                                                            // column.
                                                            detail = DB.ExecuteDataset("select * from tblidecontrollerhist where trackercode=@trackercode", true, DB.NewDBParameter("@trackercode", dr["trackercode"]));
                                                            if ((detail.Rows.Count > 0)) {
                                                                __w.Write("\r\n                  <img src=\"");
                                                                __w.Write(LS.General.PathPrefix());
                                                                __w.Write("images/ide.png\" hspace=\"2\"  align=\"absbottom\" title=\"IDE Controller\"/>\r\n                  ");
                                                                if ((detail.Rows[0]["action"].ToString() == "1")) {
                                                                    __w.Write("\r\n                    <img src=\"");
                                                                    __w.Write(LS.General.PathPrefix());
                                                                    __w.Write("images/add.png\" />\r\n                  ");
                                                                }
                                                                else {
                                                                    __w.Write("\r\n                    <img src=\"");
                                                                    __w.Write(LS.General.PathPrefix());
                                                                    __w.Write("images/delete.png\" />\r\n                  ");
                                                                }
                                                                ;
                                                                __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["caption"].ToString()));
                                                                __w.Write("\r\n              ");
                                                            }
                                                            
                                                        }
                                                        else {
                                                            if (((historyItem == "physicalmemory"))) {
                                                                // Memory module entries print DeviceLocator followed
                                                                // by a size in whole megabytes.
                                                                detail = DB.ExecuteDataset("select * from tblphysicalmemoryhist where trackercode=@trackercode", true, DB.NewDBParameter("@trackercode", dr["trackercode"]));
                                                                if ((detail.Rows.Count > 0)) {
                                                                    __w.Write("\r\n              <img src=\"");
                                                                    __w.Write(LS.General.PathPrefix());
                                                                    __w.Write("images/memory.png\" hspace=\"2\"  align=\"absbottom\" title=\"Memory\"/>\r\n                  ");
                                                                    if ((detail.Rows[0]["action"].ToString() == "1")) {
                                                                        __w.Write("\r\n                    <img src=\"");
                                                                        __w.Write(LS.General.PathPrefix());
                                                                        __w.Write("images/add.png\" />\r\n                  ");
                                                                    }
                                                                    else {
                                                                        __w.Write("\r\n                    <img src=\"");
                                                                        __w.Write(LS.General.PathPrefix());
                                                                        __w.Write("images/delete.png\" />\r\n                  ");
                                                                    }
                                                                    ;
                                                                    __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["DeviceLocator"].ToString()));
                                                                    __w.Write(" ");
                                                                    try {
                                                                        // The cast requires Capacity to be stored as a
                                                                        // double. 8589934592 bytes divided twice by 1024
                                                                        // gives 8192, and 1000000000 gives 953.67, truncated
                                                                        // to 953. If the cast throws, the catch drops both
                                                                        // the number and " MB".
                                                                        __w.Write(Math.Truncate(((double)(detail.Rows[0]["Capacity"])) / 1024d / 1024d));
                                                                        __w.Write(" MB");
                                                                    }
                                                                    catch {
                                                                    }
                                                                    
                                                                }
                                                                
                                                            }
                                                            else {
                                                                if (((historyItem == "physicalmemoryarray"))) {
                                                                    // Memory array entries print the device count and,
                                                                    // when present, the maximum capacity.
                                                                    detail = DB.ExecuteDataset("select * from tblphysicalmemoryarrayhist where trackercode=@trackercode", true, DB.NewDBParameter("@trackercode", dr["trackercode"]));
                                                                    if ((detail.Rows.Count > 0)) {
                                                                        __w.Write("\r\n                  <img src=\"");
                                                                        __w.Write(LS.General.PathPrefix());
                                                                        __w.Write("images/memory.png\" hspace=\"2\"  align=\"absbottom\" title=\"Memory array\"/>\r\n                  ");
                                                                        if ((detail.Rows[0]["action"].ToString() == "1")) {
                                                                            __w.Write("\r\n                    <img src=\"");
                                                                            __w.Write(LS.General.PathPrefix());
                                                                            __w.Write("images/add.png\" />\r\n                  ");
                                                                        }
                                                                        else {
                                                                            __w.Write("\r\n                  <img src=\"");
                                                                            __w.Write(LS.General.PathPrefix());
                                                                            __w.Write("images/delete.png\" />\r\n                  ");
                                                                        }
                                                                        ;
                                                                        __w.Write("\r\n                  Devices: ");
                                                                        __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["Memorydevices"].ToString()));
                                                                        __w.Write(" ");
                                                                        try {
                                                                            // A DBNull MaxCapacity skips the capacity text.
                                                                            // Otherwise the value must unbox as decimal:
                                                                            // 17179869184 divided twice by 1024 prints "16384",
                                                                            // then " MB". A failing cast is caught, and "-
                                                                            // MaxCapacity: " is already written by then.
                                                                            if ((detail.Rows[0]["MaxCapacity"] != System.DBNull.Value)) {
                                                                                __w.Write("- MaxCapacity: ");
                                                                                __w.Write(Math.Truncate((decimal)detail.Rows[0]["MaxCapacity"] / new decimal(1024) / new decimal(1024)));
                                                                                __w.Write(" MB");
                                                                            }
                                                                            
                                                                        }
                                                                        catch {
                                                                        }
                                                                        
                                                                    }
                                                                    
                                                                }
                                                                else {
                                                                    if (((historyItem == "iebho"))) {
                                                                        // Browser helper object entries print only the
                                                                        // control column.
                                                                        detail = DB.ExecuteDataset("select * from tblIEbhohist where trackercode=@trackercode", true, DB.NewDBParameter("@trackercode", dr["trackercode"]));
                                                                        if ((detail.Rows.Count > 0)) {
                                                                            __w.Write("\r\n              <img src=\"");
                                                                            __w.Write(LS.General.PathPrefix());
                                                                            __w.Write("images/activex.png\" hspace=\"2\"  align=\"absbottom\" title=\"BHO\"/>\r\n              ");
                                                                            if ((detail.Rows[0]["action"].ToString() == "1")) {
                                                                                __w.Write("\r\n                <img src=\"");
                                                                                __w.Write(LS.General.PathPrefix());
                                                                                __w.Write("images/add.png\" />\r\n              ");
                                                                            }
                                                                            else {
                                                                                __w.Write("\r\n                <img src=\"");
                                                                                __w.Write(LS.General.PathPrefix());
                                                                                __w.Write("images/delete.png\" />\r\n              ");
                                                                            }
                                                                            ;
                                                                            __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["control"].ToString()));
                                                                            __w.Write("\r\n              ");
                                                                        }
                                                                        
                                                                    }
                                                                    else {
                                                                        if (((historyItem == "iebars"))) {
                                                                            // IE bar entries print only the control column.
                                                                            detail = DB.ExecuteDataset("select * from tblIEbarshist where trackercode=@trackercode", true, DB.NewDBParameter("@trackercode", dr["trackercode"]));
                                                                            if ((detail.Rows.Count > 0)) {
                                                                                __w.Write("\r\n                  <img src=\"");
                                                                                __w.Write(LS.General.PathPrefix());
                                                                                __w.Write("images/activex.png\" hspace=\"2\"  align=\"absbottom\" title=\"IEBAR\"/>\r\n                  ");
                                                                                if ((detail.Rows[0]["action"].ToString() == "1")) {
                                                                                    __w.Write("\r\n                    <img src=\"");
                                                                                    __w.Write(LS.General.PathPrefix());
                                                                                    __w.Write("images/add.png\" /> \r\n                  ");
                                                                                }
                                                                                else {
                                                                                    __w.Write("\r\n                    <img src=\"");
                                                                                    __w.Write(LS.General.PathPrefix());
                                                                                    __w.Write("images/delete.png\" />\r\n                  ");
                                                                                }
                                                                                ;
                                                                                __w.Write(HttpUtility.HtmlEncode(detail.Rows[0]["control"].ToString()));
                                                                                __w.Write("\r\n                ");
                                                                            }
                                                                            
                                                                        }
                                                                        else {
                                                                            // Processor entries need no lookup. The add or
                                                                            // delete choice reads action from the history row
                                                                            // itself, and the icon is followed by "Added" or
                                                                            // "Removed".
                                                                            if (((historyItem == "processor"))) {
                                                                                __w.Write("\r\n              <img src=\"");
                                                                                __w.Write(LS.General.PathPrefix());
                                                                                __w.Write("images/processor.png\" hspace=\"2\"  align=\"absbottom\" title=\"Processor\"/>\r\n              ");
                                                                                if ((dr["action"].ToString() == "1")) {
                                                                                    __w.Write("\r\n                <img src=\"");
                                                                                    __w.Write(LS.General.PathPrefix());
                                                                                    __w.Write("images/add.png\" /> Added\r\n              ");
                                                                                }
                                                                                else {
                                                                                    __w.Write("\r\n                <img src=\"");
                                                                                    __w.Write(LS.General.PathPrefix());
                                                                                    __w.Write("images/delete.png\" /> Removed\r\n              ");
                                                                                }
                                                                                ;
                                                                                // Writes the item kind lower-cased, so this always
                                                                                // prints "processor".
                                                                                __w.Write(HttpUtility.HtmlEncode(dr["item"].ToString().ToLowerInvariant()));
                                                                                __w.Write(" ");
                                                                                // HtmlEncode of the raw lastchanged object uses its
                                                                                // default string form. The timestamp written after
                                                                                // the separator below uses the user's
                                                                                // DateTimeFormat.
                                                                                __w.Write(HttpUtility.HtmlEncode(dr["lastchanged"]));
                                                                                __w.Write("\r\n           ");
                                                                            }
                                                                            else {
                                                                                // Fallback for any kind not matched above, including
                                                                                // an empty one. It reads action from the history
                                                                                // row, prints item with its original casing, and
                                                                                // prints lastchanged in default form.
                                                                                if ((dr["action"].ToString() == "1")) {
                                                                                    __w.Write("\r\n                <img src=\"");
                                                                                    __w.Write(LS.General.PathPrefix());
                                                                                    __w.Write("images/add.png\" />\r\n              ");
                                                                                }
                                                                                else {
                                                                                    __w.Write("\r\n                <img src=\"");
                                                                                    __w.Write(LS.General.PathPrefix());
                                                                                    __w.Write("images/delete.png\" />\r\n              ");
                                                                                }
                                                                                ;
                                                                                __w.Write(HttpUtility.HtmlEncode(dr["item"]));
                                                                                __w.Write(" ");
                                                                                __w.Write(HttpUtility.HtmlEncode(dr["lastchanged"]));
                                                                                __w.Write("\r\n              ");
                                                                            }
                                                                            
                                                                        }
                                                                        
                                                                    }
                                                                    
                                                                }
                                                                
                                                            }
                                                            
                                                        }
                                                        
                                                    }
                                                    
                                                }
                                                
                                            }
                                            
                                        }
                                        
                                    }
                                    
                                }
                                
                            }
                            
                        }
                        
                    }
                    
                }
                // Written for every history row, whichever branch ran and even when a lookup found
                // nothing.
                __w.Write(" - ");
                // Uses DateTimeFormat, while the hour header uses DateFormat. This cast is not
                // inside a try, so lastchanged must unbox as DateTime here.
                __w.Write(HttpUtility.HtmlEncode(((DateTime)(dr["lastchanged"])).ToString(global::LS.User.Current().DateTimeFormat)));
                __w.Write("</td>\r\n  </tr>\r\n  ");
                // Updated only after the row is written, so the next row is compared with this
                // one. Equal adjacent byhour values then share one header.
                dateprev = ((DateTime)(dr["byhour"]));
            }
            
            // With no history rows the output is just an empty table element.
            __w.Write("\r\n</table>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(ASP.hist_aspx __ctrl) {
            // FrameworkInitialize runs before PreInit, and the master page can only be chosen up
            // to that point.
            __ctrl.MasterPageFile = "~/asset.master";
            __ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are off; the page only displays data and keeps no
            // posted-back control state.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Culture is set before the content templates are attached, so later formatting on
            // this request uses it.
            this.InitializeCulture();
            // Template names must match the content placeholder IDs in asset.master; a name with
            // no matching placeholder is not rendered into it.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent1));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent2));
            System.Web.UI.IParserAccessor _parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Whitespace between the page's content blocks, kept as literal controls.
            _parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            _parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base setup runs first, then the control tree is built, and only then are the
            // file dependencies attached to this instance.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.hist_aspx.__fileDependencies);
            // Marks the request collections for validation, so the later read of
            // Request["AssetID"] in the renderer is checked. A value that fails raises
            // HttpRequestValidationException at that read.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // A fixed value, the same for every instance of this page type.
            return 981051905;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the request straight to the base Page pipeline, which runs initialization,
            // events and the render that calls __RenderContent2.
            base.ProcessRequest(context);
        }
    }
}
