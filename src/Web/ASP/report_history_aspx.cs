/*
 * Renders the Report/history.aspx page: a paged list of change-history rows grouped by asset,
 * inside the Reports.master layout. The constructor records the page's six source files once per
 * AppDomain in static fields. FrameworkInitialize then builds the control tree and attaches those
 * dependencies; the tree wires a head block of CSS and script and a main block whose output
 * __RenderContent2 produces at render time. That method reads start, reclength, DsHistory,
 * oldcomputer, pos and dt, which are inherited from history, and walks DsHistory row by row. It
 * writes an asset header whenever assetid changes, and for fourteen of the sixteen named item
 * kinds it runs one parameterised query by trackercode to describe the change, so those inherited
 * members must be populated before rendering starts.
 */
#pragma warning disable 1591

namespace ASP
{
    using LS;
    using System;
    using System.Configuration;
    using System.Data;
    using System.IO;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Page class for the history report: it takes the paging and data members it renders from
    /// history and also serves as the IHttpHandler for the request. Besides its constructor, tree
    /// builders and render method, it overrides only FrameworkInitialize, GetTypeHashCode and
    /// ProcessRequest.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class report_history_aspx : global::history, System.Web.IHttpHandler {
        /// <summary>
        /// Set by the first constructed instance so that later instances reuse __fileDependencies
        /// instead of rebuilding it; being static, it is shared by every request in the AppDomain.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list from GetWrappedFileDependencies. FrameworkInitialize
        /// passes it to AddWrappedFileDependencies on every instance, so it has to be filled before
        /// the first FrameworkInitialize, which the constructor does because construction precedes
        /// request processing.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Sets the app-relative path on each instance, then, only while __initialized is still
        /// false, builds the dependency list and publishes it through the two static fields. The
        /// six entries cover the page markup, both master pages with their code-behind, and the
        /// page's own code-behind.
        /// </summary>
        public report_history_aspx() {
            // Assigned on every instance, not just the first, so relative paths in each page
            // instance resolve against ~/Report/.
            this.AppRelativeVirtualPath = "~/Report/history.aspx";
            // Check-then-set on __initialized: the flag is set only after __fileDependencies is
            // assigned, so later instances that skip this block find the list already present.
            if ((ASP.report_history_aspx.__initialized == false)) {
                string[] fileDependencies = new string[6];
                fileDependencies[0] = "~/Report/history.aspx";
                fileDependencies[1] = "~/main.master";
                fileDependencies[2] = "~/main.master.cs";
                fileDependencies[3] = "~/Report/Reports.master";
                fileDependencies[4] = "~/Report/Reports.master.cs";
                fileDependencies[5] = "~/Report/history.aspx.cs";
                // GetWrappedFileDependencies turns the virtual paths into the object that
                // AddWrappedFileDependencies takes later; only that wrapped result is stored, not
                // the string array.
                ASP.report_history_aspx.__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                ASP.report_history_aspx.__initialized = true;
            }
        }
        /// <summary>
        /// Builds the HeadContent template as a single LiteralControl holding the title, pagination
        /// CSS and resize script, so nothing in the head block varies per request.
        /// </summary>
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The .disabled rule uses visibility:hidden, so a pager link that __RenderContent2
            // marks disabled keeps its space but is not shown. The script sets #historytable to
            // the window width minus 170px on every resize and triggers one resize on document
            // ready, matching the 170px left margin on the pager div and table; a 1200px window
            // gives a 1030px table. It relies on jQuery's $.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<title>Windows Configuration History</title>\r\n<style type=\"text/css\">\r\n\r\n    /" +
                        "* Two button pagination - previous / next */\r\n\r\n    .enabled {\r\n\t    height: 14px;" +
                        "\r\n\t    cursor: pointer;\r\n\t    *cursor: hand;\r\n\t    color: #111 !important;\r\n    }\r\n\r\n" +
                        "\r\n    .paginate:hover {\r\n\t    text-decoration: none !important;\r\n    }\r\n    .paginate" +
                        " {\r\n\t    outline: none;\r\n    }\r\n\r\n    .disabled {\r\n\t    color: #666 !important;\r\n\t" +
                        "    cursor: pointer;\r\n\t    *cursor: hand;\r\n\t    color: #b3b3b3 !important;\r\n        " +
                        "visibility: hidden;  \r\n        color: #999999!important;\r\n    }\r\n\r\n    .previous " +
                        "{\r\n\t    padding-left: 23px;\r\n    }\r\n    .next {\r\n\t    padding-right: 23px;\r\n\t" +
                        "    margin-left: 10px;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(docume" +
                        "nt).ready(function () {\r\n        $(window).trigger(\'resize\');\r\n    });\r\n    $(window" +
                        ").resize(function () {\r\n        $(\'#historytable\').css(\'width\', (parseInt($(windo" +
                        "w).width()) - 170) + \'px\');\r\n    });\r\n</script>\r\n"));
        }
        
        /// <summary>
        /// Builds the MainContent template by registering __RenderContent2 as the container's
        /// render delegate, so the report markup is written during the Render phase instead of as
        /// child controls, and everything the method reads must be set by then.
        /// </summary>
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        /// <summary>
        /// Writes the pager, then one table row per DsHistory row. An asset header row is inserted
        /// whenever assetid changes, each row's item value picks a branch that writes an icon, an
        /// add or delete marker and details, and every row ends with its lastchanged time formatted
        /// with the DateTimeFormat of LS.User.Current().
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<div id=\"reptitle\">\r\n    <span id=\"titletext\">Windows Configuration History</span>\r\n" +
                    "</div>\r\n<br/>\r\n<br />\r\n<div style=\"padding:10px 4px; margin-left: 170px; clear:both;" +
                    "\"><a class=\"paginate btn ");
            // Previous is enabled only when a whole page fits before the current start: with
            // reclength 50, start 0 gives disabled and start 50 gives enabled.
            __w.Write(System.Web.HttpUtility.HtmlEncode(((start >= reclength) ? "enabled" : "disabled")));
            __w.Write("\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Report/history.aspx?start=");
            // The href is written even for a disabled link; with start 0 and reclength 50 it
            // points at start=-50, but the disabled class keeps the link hidden.
            __w.Write((start - reclength));
            __w.Write("\" style=\"margin:0 10px\"><img width=\"12\" height=\"12\" style=\"margin-left: -1px; mar" +
                    "gin-right: 5px;float: left\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/images/back_enabled.png\"><span>Previous</span></a>Showing history <strong>");
            // Displayed positions are one-based, and the upper bound comes from the actual row
            // count: start 100 with 50 rows in DsHistory reads Showing history 101 to 150, and
            // with 23 rows it reads 101 to 123.
            __w.Write((start + 1));
            __w.Write("</strong> to <strong>");
            __w.Write((DsHistory.Rows.Count + start));
            __w.Write("</strong> <a class=\"paginate btn ");
            // Next is enabled when DsHistory returned exactly reclength rows, taking a full page
            // as the sign that more may follow; a last page of 23 rows with reclength 50 disables
            // it.
            __w.Write(System.Web.HttpUtility.HtmlEncode(((DsHistory.Rows.Count == reclength) ? "enabled" : "disabled")));
            __w.Write("\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Report/history.aspx?start=");
            // Next advances by one page: start 100 and reclength 50 link to start=150.
            __w.Write((start + reclength));
            __w.Write("\" style=\"margin:0 10px\"><img width=\"12\" height=\"12\" style=\"margin-right: -1px;" +
                    " margin-left: 5px;float:right\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/images/forward_enabled.png\"><span>Next</span></a> </div>\r\n <table id=\"historyt" +
                    "able\" border=\"0\" cellpadding=\"1\" cellspacing=\"1\" style=\"margin-left: 170px; width: a" +
                    "uto;\">\r\n   ");
            // Rows must arrive with each asset's rows consecutive, because a header is written
            // each time assetid differs from the previous row's; interleaved assets would produce
            // repeated headers. Whatever oldcomputer holds before the loop decides whether the
            // very first row gets a header.
            foreach (System.Data.DataRow row in DsHistory.Rows) {
                // Convert.ToInt32 throws on a DBNull assetid and nothing here catches it, so every
                // row needs an assetid for the page to render.
                if ((oldcomputer != System.Convert.ToInt32(row["assetid"]))) {
                    __w.Write("\r\n   <tr>\r\n     <td colspan=\"2\"><table width=\"100%\" border=\"0\" cellspacing=\"0" +
                            "\" cellpadding=\"1\" class=\"compmenu\" style=\"border-top:1px solid #CCCCCC;border-" +
                            "bottom:1px solid #CCCCCC;margin-bottom:4px;margin-top:4px;\">\r\n       <tr>\r\n    " +
                            "     <td><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    // compimage from the row supplies the header icon's file name under the
                    // images/ folder, HTML-encoded.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["compimage"]));
                    __w.Write("\"  />&nbsp;<span class=\"bigt\"><a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("asset.aspx?assetid=");
                    // The asset link repeats assetid in the asset.aspx query string and in the rel
                    // attribute, next to the clicklink and popup classes.
                    __w.Write(row["assetid"]);
                    __w.Write("\" class=\"clicklink popup\" rel=\"");
                    __w.Write(row["assetid"]);
                    __w.Write("\">");
                    // An empty fqdn falls back to Assetname; because DBNull.ToString() returns an
                    // empty string, a NULL fqdn falls back as well.
                    if ((row["fqdn"].ToString() != "")) {
                        // pos receives the result of LS.Strings.InStr for "." in fqdn, and the
                        // code treats -1 as the case where no dot was found.
                        pos = LS.Strings.InStr(row["fqdn"].ToString(), ".");
                        if ((pos != -1)) {
                            // With a dot, the name is written in two separately encoded parts:
                            // LS.Strings.Left(fqdn, pos) as normal link text and
                            // LS.Strings.Mid(fqdn, pos) in a small grey font.
                            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Left(row["fqdn"].ToString(), pos)));
                            __w.Write("<font color=\"#999999\" size=\"1\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Mid(row["fqdn"].ToString(), pos)));
                            __w.Write("</font>\r\n                    ");
                        }
                        else {
                            // Without a dot the whole fqdn is written as one string in the normal
                            // link style.
                            __w.Write(System.Web.HttpUtility.HtmlEncode(row["fqdn"]));
                        }
                    }
                    else {
                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["Assetname"]));
                    }
                    __w.Write("</a></span></td>\r\n       </tr>\r\n     </table></td>\r\n   </tr>\r\n   ");
                }
                
                // Each history row becomes a two-cell row: a 10px spacer cell and a detail cell
                // that the item branch fills and the lastchanged stamp closes.
                __w.Write("\r\n   <tr>\r\n     <td width=\"10\">&nbsp;</td>\r\n     <td>");
                // dt.Clear() runs before the branch chain on every row, and each query branch then
                // replaces dt through page.dt, so the details a branch writes come only from its
                // own query's result.
                dt.Clear();
                // Lowercasing with the invariant culture makes the comparisons below independent
                // of the stored casing; a value outside the listed names reaches the final else
                // and is written as stored, not lowercased.
                string item = row["item"].ToString().ToLowerInvariant();
                // firstseen needs no query; it writes a fixed icon and the words First seen.
                if ((item == "firstseen")) {
                    __w.Write("\r\n                <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/history.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbotto" +
                            "m\" /> First seen \r\n            ");
                }
                else {
                    // Software rows join tblSoftwareHist to tblSoftwareuni on softid and filter by
                    // the row's trackercode. Every branch from here down to iebars has the same
                    // shape: one parameterised query per history row, nothing written when it
                    // returns no rows, otherwise an icon, an add or delete marker and fields from
                    // dt.Rows[0] only.
                    if ((item == "software")) {
                        // page is just this, so assigning page.dt and reading dt afterwards touch
                        // the same member.
                        ASP.report_history_aspx page = this;
                        string sql = "SELECT tblSoftwareHist.AssetID, tblSoftwareHist.softwareVersion, tblSoftwareHist.In" +
                            "stalldate, tblSoftwareHist.Action,tblSoftwareuni.softwarename, tblSoftwareuni.S" +
                            "oftwarePublisher FROM tblSoftwareHist JOIN         tblSoftwareuni ON tblSoftware" +
                            "Hist.softid = tblSoftwareuni.SoftID WHERE(tblSoftwareHist.Trackercode = @tracker" +
                            "code)";
                        System.Data.IDbDataParameter[] parameters = new System.Data.IDbDataParameter[1];
                        // The row's trackercode is passed as the value of @trackercode, keeping it
                        // out of the SQL text itself.
                        parameters[0] = LS.DB.NewDBParameter("@trackercode", row["trackercode"]);
                        // This call happens once for every row that reaches a query branch, so a
                        // page of reclength rows can make up to reclength database calls across
                        // all branches.
                        page.dt = LS.DB.ExecuteDataset(sql, parameters);
                        // With no matching rows the detail cell holds only the separator and
                        // timestamp written after the chain.
                        if ((dt.Rows.Count > 0)) {
                            __w.Write("\r\n                <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/software.png\" hspace=\"2\"  align=\"absbottom\" title=\"software\"/>\r" +
                                    "\n               ");
                            // action is compared as a string: "1" shows add.png, and any other
                            // value, including an empty or NULL action, shows delete.png.
                            if ((dt.Rows[0]["action"].ToString() == "1")) {
                                __w.Write("\r\n                    <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/add.png\" />\r\n               ");
                            }
                            else {
                                __w.Write("\r\n                   <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/delete.png\" />\r\n                ");
                            }
                            
                            __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["Softwarename"].ToString()));
                            __w.Write("\r\n                ");
                            // Version and publisher are each appended with a dash separator only
                            // when non-empty, so an entry with neither shows just the software
                            // name.
                            if ((dt.Rows[0]["softwareversion"].ToString() != "")) {
                                __w.Write("\r\n                   - ");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["softwareversion"].ToString()));
                                __w.Write("\r\n                ");
                            }
                            
                            if ((dt.Rows[0]["softwarepublisher"].ToString() != "")) {
                                __w.Write("\r\n                   - ");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["softwarepublisher"].ToString()));
                                __w.Write("\r\n              ");
                            }
                            
                            // The empty check also covers a NULL installdate, since
                            // DBNull.ToString() is empty. The cast to DateTime sits in a try with
                            // an empty catch; because the Installed on text is written before the
                            // cast, a value that is not a DateTime leaves that text with no date
                            // after it.
                            if ((dt.Rows[0]["installdate"].ToString() != "")) {
                                try {
                                    __w.Write("\r\n                   - Installed on ");
                                    System.Web.UI.HtmlTextWriter writer = __w;
                                    writer.Write(((System.DateTime)(dt.Rows[0]["installdate"])).ToString(LS.User.Current().DateTimeFormat));
                                }
                                catch {
                                }
                            }
                            
                        }
                        
                    }
                    else {
                        // usersingroup reads tblusersingrouphist by trackercode and writes
                        // domainname, a literal backslash, username, then from group and
                        // groupname, each value encoded on its own.
                        if ((item == "usersingroup")) {
                            ASP.report_history_aspx page = this;
                            string sql = "select * from tblusersingrouphist where trackercode=@trackercode";
                            System.Data.IDbDataParameter[] parameters = new System.Data.IDbDataParameter[1];
                            parameters[0] = LS.DB.NewDBParameter("@trackercode", row["trackercode"]);
                            page.dt = LS.DB.ExecuteDataset(sql, parameters);
                            if ((dt.Rows.Count > 0)) {
                                __w.Write("\r\n                <img src=\"");
                                __w.Write(LS.General.PathPrefix());
                                __w.Write("images/useringroups.png\" hspace=\"2\"  align=\"absbottom\" title=\"users in gr" +
                                        "oups\"/>\r\n                  ");
                                if ((dt.Rows[0]["action"].ToString() == "1")) {
                                    __w.Write("\r\n                    <img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/add.png\" />\r\n                  ");
                                }
                                else {
                                    __w.Write("\r\n                    <img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/delete.png\" />\r\n                  ");
                                }
                                
                                __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["domainname"].ToString()));
                                __w.Write("\\");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["username"].ToString()));
                                __w.Write(" from group ");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["groupname"].ToString()));
                                __w.Write("\r\n                ");
                            }
                            
                        }
                        else {
                            // quickfixengineering joins its hist table to its uni table on QFEID
                            // to get Description and HotFixID along with the action.
                            if ((item == "quickfixengineering")) {
                                ASP.report_history_aspx page = this;
                                string sql = "Select tblQuickFixEngineeringhist.AssetID,   tblQuickFixEngineeringuni.Descrip" +
                                    "tion, tblQuickFixEngineeringuni.HotFixID,   tblQuickFixEngineeringhist.Action" +
                                    " From tblQuickFixEngineeringhist Inner Join   tblQuickFixEngineeringuni On tb" +
                                    "lQuickFixEngineeringhist.QFEID =     tblQuickFixEngineeringuni.QFEID Wher" +
                                    "e tblQuickFixEngineeringhist.Trackercode = @trackercode";
                                System.Data.IDbDataParameter[] parameters = new System.Data.IDbDataParameter[1];
                                parameters[0] = LS.DB.NewDBParameter("@trackercode", row["trackercode"]);
                                page.dt = LS.DB.ExecuteDataset(sql, parameters);
                                if ((dt.Rows.Count > 0)) {
                                    __w.Write("\r\n                    <img src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/quickfix.png\" hspace=\"2\"  align=\"absbottom\" title=\"Updates\"/>" +
                                            "\r\n                    ");
                                    if ((dt.Rows[0]["action"].ToString() == "1")) {
                                        __w.Write("\r\n                        <img src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/add.png\" />\r\n                    ");
                                    }
                                    else {
                                        __w.Write("\r\n                        <img src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/delete.png\" />\r\n                    ");
                                    }
                                    
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["description"].ToString()));
                                    __w.Write("\r\n                    ");
                                    // HotFixID is appended only when LS.Strings.InStr does not
                                    // find it inside the description, so an identifier the
                                    // description already mentions is not repeated; when written,
                                    // it follows the description with only whitespace between
                                    // them.
                                    if ((LS.Strings.InStr(dt.Rows[0]["description"].ToString(), dt.Rows[0]["hotfixid"].ToString()) == -1)) {
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["hotfixid"].ToString()));
                                        __w.Write("\r\n                    ");
                                    }
                                    
                                }
                                
                            }
                            else {
                                // ieactivex writes only the codebase column from tblieactivexhist,
                                // under the ieextensions.png icon with an Active-x controls title.
                                if ((item == "ieactivex")) {
                                    ASP.report_history_aspx page = this;
                                    string sql = "select * from tblieactivexhist where trackercode=@trackercode";
                                    System.Data.IDbDataParameter[] parameters = new System.Data.IDbDataParameter[1];
                                    parameters[0] = LS.DB.NewDBParameter("@trackercode", row["trackercode"]);
                                    page.dt = LS.DB.ExecuteDataset(sql, parameters);
                                    if ((dt.Rows.Count > 0)) {
                                        __w.Write("\r\n                <img src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/ieextensions.png\" hspace=\"2\"  align=\"absbottom\" title=\"Active" +
                                                "-x controls\"/>\r\n              ");
                                        if ((dt.Rows[0]["action"].ToString() == "1")) {
                                            __w.Write("\r\n                <img src=\"");
                                            __w.Write(LS.General.PathPrefix());
                                            __w.Write("images/add.png\" />\r\n              ");
                                        }
                                        else {
                                            __w.Write("\r\n                <img src=\"");
                                            __w.Write(LS.General.PathPrefix());
                                            __w.Write("images/delete.png\" />\r\n              ");
                                        }
                                        
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["codebase"].ToString()));
                                        __w.Write("\r\n            ");
                                    }
                                    
                                }
                                else {
                                    // ieextensions writes control and Buttontext separated by a
                                    // single space, each encoded on its own.
                                    if ((item == "ieextensions")) {
                                        ASP.report_history_aspx page = this;
                                        string sql = "select * from tblIEExtensionshist where trackercode=@trackercode";
                                        System.Data.IDbDataParameter[] parameters = new System.Data.IDbDataParameter[1];
                                        parameters[0] = LS.DB.NewDBParameter("@trackercode", row["trackercode"]);
                                        page.dt = LS.DB.ExecuteDataset(sql, parameters);
                                        if ((dt.Rows.Count > 0)) {
                                            __w.Write("\r\n                    <img src=\"");
                                            __w.Write(LS.General.PathPrefix());
                                            __w.Write("images/ieextensions.png\" hspace=\"2\"  align=\"absbottom\" title=\"IE Ext" +
                                                    "ensions\"/>\r\n                    ");
                                            if ((dt.Rows[0]["action"].ToString() == "1")) {
                                                __w.Write("\r\n                        <img src=\"");
                                                __w.Write(LS.General.PathPrefix());
                                                __w.Write("images/add.png\" />\r\n                    ");
                                            }
                                            else {
                                                __w.Write("\r\n                        <img src=\"");
                                                __w.Write(LS.General.PathPrefix());
                                                __w.Write("images/delete.png\" />\r\n                    ");
                                            }
                                            
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["control"].ToString()));
                                            __w.Write(" ");
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["Buttontext"].ToString()));
                                            __w.Write("\r\n                ");
                                        }
                                        
                                    }
                                    else {
                                        // autorun joins tblAutorunhist to tblAutorunUni on
                                        // AutorunUNI and writes the caption followed by the
                                        // command; Lastchanged is selected but not shown by this
                                        // branch.
                                        if ((item == "autorun")) {
                                            ASP.report_history_aspx page = this;
                                            string sql = "SELECT tblAutorunhist.AssetID, tblAutorunhist.Lastchanged, tblAutorunhist.Acti" +
                                                "on,tblAutorunUni.Caption,tblAutorunUni.Command FROM tblAutorunhist INNER JOIN t" +
                                                "blAutorunUni ON tblAutorunhist.AutorunUNI = tblAutorunUni.AutorunUNI WHERE  (t" +
                                                "blAutorunhist.Trackercode = @trackercode)";
                                            System.Data.IDbDataParameter[] parameters = new System.Data.IDbDataParameter[1];
                                            parameters[0] = LS.DB.NewDBParameter("@trackercode", row["trackercode"]);
                                            page.dt = LS.DB.ExecuteDataset(sql, parameters);
                                            if ((dt.Rows.Count > 0)) {
                                                __w.Write("\r\n                    <img src=\"");
                                                __w.Write(LS.General.PathPrefix());
                                                __w.Write("images/autorun.png\" hspace=\"2\"  align=\"absbottom\" title=\"Autorun\"" +
                                                        "/>\r\n                    ");
                                                if ((dt.Rows[0]["action"].ToString() == "1")) {
                                                    __w.Write("\r\n                        <img src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("images/add.png\" />\r\n                    ");
                                                }
                                                else {
                                                    __w.Write("\r\n                        <img src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("images/delete.png\" />\r\n                    ");
                                                }
                                                
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["caption"].ToString()));
                                                __w.Write(" ");
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["Command"].ToString()));
                                                __w.Write("\r\n                ");
                                            }
                                            
                                        }
                                        else {
                                            // shares joins on ShareUniqueID; of the selected
                                            // columns, only name and path are written, separated
                                            // by a space.
                                            if ((item == "shares")) {
                                                ASP.report_history_aspx page = this;
                                                string sql = @"SELECT      tblSharesHist.AssetID, tblSharesHist.Lastchanged, tblSharesHist.Action, tblSharesUni.Caption, tblSharesUni.Name,tblSharesUni.Path, tblSharesUni.Type FROM tblSharesHist INNER JOIN tblSharesUni ON tblSharesHist.ShareUniqueID = tblSharesUni.ShareUniqueID WHERE (tblSharesHist.Trackercode = @trackercode)";
                                                System.Data.IDbDataParameter[] parameters = new System.Data.IDbDataParameter[1];
                                                parameters[0] = LS.DB.NewDBParameter("@trackercode", row["trackercode"]);
                                                page.dt = LS.DB.ExecuteDataset(sql, parameters);
                                                if ((dt.Rows.Count > 0)) {
                                                    __w.Write("\r\n                    <img src=\"");
                                                    __w.Write(LS.General.PathPrefix());
                                                    __w.Write("images/shares.png\" hspace=\"2\"  align=\"absbottom\" title=\"Shares\"/>" +
                                                            "\r\n                    ");
                                                    if ((dt.Rows[0]["action"].ToString() == "1")) {
                                                        __w.Write("\r\n                        <img src=\"");
                                                        __w.Write(LS.General.PathPrefix());
                                                        __w.Write("images/add.png\" />\r\n                    ");
                                                    }
                                                    else {
                                                        __w.Write("\r\n                        <img src=\"");
                                                        __w.Write(LS.General.PathPrefix());
                                                        __w.Write("images/delete.png\" />\r\n                    ");
                                                    }
                                                    
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["name"].ToString()));
                                                    __w.Write(" ");
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["path"].ToString()));
                                                    __w.Write("\r\n                ");
                                                }
                                                
                                            }
                                            else {
                                                // groups aliases tblGroupUni.Name as Username, which
                                                // is why this branch reads dt.Rows[0]["Username"] to
                                                // show the group's name.
                                                if ((item == "groups")) {
                                                    ASP.report_history_aspx page = this;
                                                    string sql = "SELECT tblGroupUni.Name AS Username, tblGroupsHist.Lastchanged, tblGroupsHist.A" +
                                                        "ction FROM tblGroupsHist INNER JOIN tblGroupUni ON tblGroupsHist.GroupID = tblG" +
                                                        "roupUni.GroupID WHERE (tblGroupsHist.Trackercode = @trackercode)";
                                                    System.Data.IDbDataParameter[] parameters = new System.Data.IDbDataParameter[1];
                                                    parameters[0] = LS.DB.NewDBParameter("@trackercode", row["trackercode"]);
                                                    page.dt = LS.DB.ExecuteDataset(sql, parameters);
                                                    if ((dt.Rows.Count > 0)) {
                                                        __w.Write("\r\n                    <img src=\"");
                                                        __w.Write(LS.General.PathPrefix());
                                                        __w.Write("images/groups.png\" hspace=\"2\"  align=\"absbottom\" title=\"Groups\"/>\r" +
                                                                "\n                    ");
                                                        if ((dt.Rows[0]["action"].ToString() == "1")) {
                                                            __w.Write("\r\n                        <img src=\"");
                                                            __w.Write(LS.General.PathPrefix());
                                                            __w.Write("images/add.png\" />\r\n                    ");
                                                        }
                                                        else {
                                                            __w.Write("\r\n                        <img src=\"");
                                                            __w.Write(LS.General.PathPrefix());
                                                            __w.Write("images/delete.png\" />\r\n                    ");
                                                        }
                                                        
                                                        __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["Username"].ToString()));
                                                        __w.Write("\r\n                ");
                                                    }
                                                    
                                                }
                                                else {
                                                    // monitor writes monitormodel and then
                                                    // monitormanufacturer from tblmonitorhist, separated
                                                    // by a space.
                                                    if ((item == "monitor")) {
                                                        ASP.report_history_aspx page = this;
                                                        string sql = "select * from tblmonitorhist where trackercode=@trackercode";
                                                        System.Data.IDbDataParameter[] parameters = new System.Data.IDbDataParameter[1];
                                                        parameters[0] = LS.DB.NewDBParameter("@trackercode", row["trackercode"]);
                                                        page.dt = LS.DB.ExecuteDataset(sql, parameters);
                                                        if ((dt.Rows.Count > 0)) {
                                                            __w.Write("\r\n                    <img src=\"");
                                                            __w.Write(LS.General.PathPrefix());
                                                            __w.Write("images/monitor.png\" hspace=\"2\"  align=\"absbottom\" title=\"Monitor\"/>" +
                                                                    "\r\n                    ");
                                                            if ((dt.Rows[0]["action"].ToString() == "1")) {
                                                                __w.Write("\r\n                        <img src=\"");
                                                                __w.Write(LS.General.PathPrefix());
                                                                __w.Write("images/add.png\" />\r\n                    ");
                                                            }
                                                            else {
                                                                __w.Write("\r\n                        <img src=\"");
                                                                __w.Write(LS.General.PathPrefix());
                                                                __w.Write("images/delete.png\" />\r\n                    ");
                                                            }
                                                            
                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["monitormodel"].ToString()));
                                                            __w.Write(" ");
                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["monitormanufacturer"].ToString()));
                                                            __w.Write("\r\n                ");
                                                        }
                                                        
                                                    }
                                                    else {
                                                        // idecontroller writes only the caption column from
                                                        // tblidecontrollerhist.
                                                        if ((item == "idecontroller")) {
                                                            ASP.report_history_aspx page = this;
                                                            string sql = "select * from tblidecontrollerhist where trackercode=@trackercode";
                                                            System.Data.IDbDataParameter[] parameters = new System.Data.IDbDataParameter[1];
                                                            parameters[0] = LS.DB.NewDBParameter("@trackercode", row["trackercode"]);
                                                            page.dt = LS.DB.ExecuteDataset(sql, parameters);
                                                            if ((dt.Rows.Count > 0)) {
                                                                __w.Write("\r\n                    <img src=\"");
                                                                __w.Write(LS.General.PathPrefix());
                                                                __w.Write("images/ide.png\" hspace=\"2\"  align=\"absbottom\" title=\"IDE Controller\"" +
                                                                        "/>\r\n                    ");
                                                                if ((dt.Rows[0]["action"].ToString() == "1")) {
                                                                    __w.Write("\r\n                    <img src=\"");
                                                                    __w.Write(LS.General.PathPrefix());
                                                                    __w.Write("images/add.png\" />\r\n                    ");
                                                                }
                                                                else {
                                                                    __w.Write("\r\n                    <img src=\"");
                                                                    __w.Write(LS.General.PathPrefix());
                                                                    __w.Write("images/delete.png\" />\r\n                    ");
                                                                }
                                                                
                                                                __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["caption"].ToString()));
                                                                __w.Write("\r\n                 ");
                                                            }
                                                            
                                                        }
                                                        else {
                                                            // physicalmemory writes Devicelocator and then, when
                                                            // Capacity converts, the capacity in whole
                                                            // megabytes.
                                                            if ((item == "physicalmemory")) {
                                                                ASP.report_history_aspx page = this;
                                                                string sql = "select * from tblphysicalmemoryhist where trackercode=@trackercode";
                                                                System.Data.IDbDataParameter[] parameters = new System.Data.IDbDataParameter[1];
                                                                parameters[0] = LS.DB.NewDBParameter("@trackercode", row["trackercode"]);
                                                                page.dt = LS.DB.ExecuteDataset(sql, parameters);
                                                                if ((dt.Rows.Count > 0)) {
                                                                    __w.Write("\r\n                    <img src=\"");
                                                                    __w.Write(LS.General.PathPrefix());
                                                                    __w.Write("images/memory.png\" hspace=\"2\"  align=\"absbottom\" title=\"Memory\"" +
                                                                            "/>\r\n                    ");
                                                                    if ((dt.Rows[0]["action"].ToString() == "1")) {
                                                                        __w.Write("\r\n                        <img src=\"");
                                                                        __w.Write(LS.General.PathPrefix());
                                                                        __w.Write("images/add.png\" />\r\n                    ");
                                                                    }
                                                                    else {
                                                                        __w.Write("\r\n                        <img src=\"");
                                                                        __w.Write(LS.General.PathPrefix());
                                                                        __w.Write("images/delete.png\" />\r\n                    ");
                                                                    }
                                                                    
                                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["Devicelocator"].ToString()));
                                                                    __w.Write(" ");
                                                                    try {
                                                                        // Capacity is divided by 1024 twice and truncated:
                                                                        // 8589934592 becomes 8192 MB and 1610612736 becomes
                                                                        // 1536 MB. Convert.ToSingle throws on DBNull or a
                                                                        // non-numeric value, and the empty catch then drops
                                                                        // both the number and the MB suffix.
                                                                        __w.Write(Math.Truncate((System.Convert.ToSingle(dt.Rows[0]["Capacity"]) / 1024 / 1024)));
                                                                        __w.Write(" MB");
                                                                    }
                                                                    catch {
                                                                    }
                                                                    
                                                                }
                                                                
                                                            }
                                                            else {
                                                                // physicalmemoryarray writes the Memorydevices count
                                                                // and MaxCapacity with the same megabyte conversion
                                                                // as physicalmemory.
                                                                if ((item == "physicalmemoryarray")) {
                                                                    ASP.report_history_aspx page = this;
                                                                    string sql = "select * from tblphysicalmemoryarrayhist where trackercode=@trackercode";
                                                                    System.Data.IDbDataParameter[] parameters = new System.Data.IDbDataParameter[1];
                                                                    parameters[0] = LS.DB.NewDBParameter("@trackercode", row["trackercode"]);
                                                                    page.dt = LS.DB.ExecuteDataset(sql, parameters);
                                                                    if ((dt.Rows.Count > 0)) {
                                                                        __w.Write("\r\n                <img src=\"");
                                                                        __w.Write(LS.General.PathPrefix());
                                                                        __w.Write("images/memory.png\" hspace=\"2\"  align=\"absbottom\" title=\"Memory array\"/>" +
                                                                                "\r\n                ");
                                                                        if ((dt.Rows[0]["action"].ToString() == "1")) {
                                                                            __w.Write("\r\n                    <img src=\"");
                                                                            __w.Write(LS.General.PathPrefix());
                                                                            __w.Write("images/add.png\" />\r\n                ");
                                                                        }
                                                                        else {
                                                                            __w.Write("\r\n                <img src=\"");
                                                                            __w.Write(LS.General.PathPrefix());
                                                                            __w.Write("images/delete.png\" />\r\n                ");
                                                                        }
                                                                        
                                                                        __w.Write("\r\n                Devices: ");
                                                                        __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["Memorydevices"].ToString()));
                                                                        __w.Write(" - ");
                                                                        try {
                                                                            __w.Write("MaxCapacity: ");
                                                                            // Here the MaxCapacity label is written inside the
                                                                            // try before the conversion, so a failed conversion
                                                                            // leaves the label without a number or MB suffix.
                                                                            __w.Write(Math.Truncate((System.Convert.ToSingle(dt.Rows[0]["MaxCapacity"]) / 1024 / 1024)));
                                                                            __w.Write(" MB");
                                                                        }
                                                                        catch {
                                                                        }
                                                                        
                                                                    }
                                                                    
                                                                }
                                                                else {
                                                                    // iebho and iebars both use activex.png and write
                                                                    // only the control column; they differ in source
                                                                    // table and title.
                                                                    if ((item == "iebho")) {
                                                                        ASP.report_history_aspx page = this;
                                                                        string sql = "select * from tblIEbhohist where trackercode=@trackercode";
                                                                        System.Data.IDbDataParameter[] parameters = new System.Data.IDbDataParameter[1];
                                                                        parameters[0] = LS.DB.NewDBParameter("@trackercode", row["trackercode"]);
                                                                        page.dt = LS.DB.ExecuteDataset(sql, parameters);
                                                                        if ((dt.Rows.Count > 0)) {
                                                                            __w.Write("\r\n                    <img src=\"");
                                                                            __w.Write(LS.General.PathPrefix());
                                                                            __w.Write("images/activex.png\" hspace=\"2\"  align=\"absbottom\" title=\"BHO\"/>\r" +
                                                                                    "\n                    ");
                                                                            if ((dt.Rows[0]["action"].ToString() == "1")) {
                                                                                __w.Write("\r\n                        <img src=\"");
                                                                                __w.Write(LS.General.PathPrefix());
                                                                                __w.Write("images/add.png\" />\r\n                    ");
                                                                            }
                                                                            else {
                                                                                __w.Write("\r\n                        <img src=\"");
                                                                                __w.Write(LS.General.PathPrefix());
                                                                                __w.Write("images/delete.png\" />\r\n                    ");
                                                                            }
                                                                            
                                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["control"].ToString()));
                                                                            __w.Write("\r\n                ");
                                                                        }
                                                                        
                                                                    }
                                                                    else {
                                                                        // iebars reads tblIEbarshist by trackercode and
                                                                        // follows the iebho layout with an IEBAR title.
                                                                        if ((item == "iebars")) {
                                                                            ASP.report_history_aspx page = this;
                                                                            string sql = "select * from tblIEbarshist where trackercode=@trackercode";
                                                                            System.Data.IDbDataParameter[] parameters = new System.Data.IDbDataParameter[1];
                                                                            parameters[0] = LS.DB.NewDBParameter("@trackercode", row["trackercode"]);
                                                                            page.dt = LS.DB.ExecuteDataset(sql, parameters);
                                                                            if ((dt.Rows.Count > 0)) {
                                                                                __w.Write("\r\n                    <img src=\"");
                                                                                __w.Write(LS.General.PathPrefix());
                                                                                __w.Write("images/activex.png\" hspace=\"2\"  align=\"absbottom\" title=\"IEBAR\"/>" +
                                                                                        "\r\n                    ");
                                                                                if ((dt.Rows[0]["action"].ToString() == "1")) {
                                                                                    __w.Write("\r\n                    <img src=\"");
                                                                                    __w.Write(LS.General.PathPrefix());
                                                                                    __w.Write("images/add.png\" />\r\n                    ");
                                                                                }
                                                                                else {
                                                                                    __w.Write("\r\n                    <img src=\"");
                                                                                    __w.Write(LS.General.PathPrefix());
                                                                                    __w.Write("images/delete.png\" />\r\n                    ");
                                                                                }
                                                                                
                                                                                __w.Write(System.Web.HttpUtility.HtmlEncode(dt.Rows[0]["control"].ToString()));
                                                                                __w.Write("\r\n                ");
                                                                            }
                                                                            
                                                                        }
                                                                        else {
                                                                            // processor runs no query: its add or remove marker
                                                                            // comes from the history row's own action column,
                                                                            // followed by the word Added or Removed and then the
                                                                            // lowercased item name, which in this branch is
                                                                            // always processor.
                                                                            if ((item == "processor")) {
                                                                                __w.Write("\r\n                <img src=\"");
                                                                                __w.Write(LS.General.PathPrefix());
                                                                                __w.Write("images/processor.png\" hspace=\"2\"  align=\"absbottom\" title=\"Processor\"/>" +
                                                                                        "\r\n                ");
                                                                                if ((row["action"].ToString() == "1")) {
                                                                                    __w.Write("\r\n                    <img src=\"");
                                                                                    __w.Write(LS.General.PathPrefix());
                                                                                    __w.Write("images/add.png\" /> Added\r\n                ");
                                                                                }
                                                                                else {
                                                                                    __w.Write("\r\n                    <img src=\"");
                                                                                    __w.Write(LS.General.PathPrefix());
                                                                                    __w.Write("images/delete.png\" /> Removed\r\n                ");
                                                                                }
                                                                                
                                                                                __w.Write(System.Web.HttpUtility.HtmlEncode(row["item"].ToString().ToLowerInvariant()));
                                                                                __w.Write("\r\n            ");
                                                                            }
                                                                            else {
                                                                                // Any other item value, including an empty one, is
                                                                                // written HTML-encoded in its stored casing with no
                                                                                // icon or marker.
                                                                                __w.Write(System.Web.HttpUtility.HtmlEncode(row["item"]));
                                                                                __w.Write("\r\n             ");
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
                // These lines run after every branch, including branches that wrote nothing.
                // lastchanged is cast to DateTime outside any try, so a NULL or non-date value
                // throws out of this method.
                __w.Write(" - ");
                // The format comes from LS.User.Current().DateTimeFormat, fetched again for each
                // row.
                __w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)(row["lastchanged"])).ToString(LS.User.Current().DateTimeFormat)));
                __w.Write("</td>\r\n    </tr>\r\n   ");
                oldhour = ((System.DateTime)(row["byhour"]));
                // oldcomputer is updated after the row is written, so the next row compares
                // against this row's assetid; the last value stays in the member after the loop.
                oldcomputer = System.Convert.ToInt32(row["assetid"]);
            }
            // The table is closed once after the loop; an empty DsHistory still yields the pager
            // and an empty table.
            __w.Write("\r\n </table>\r\n");
        }
        
        /// <summary>
        /// Configures page settings and maps both content placeholders to their builder methods;
        /// FrameworkInitialize calls it once per instance with the instance itself.
        /// </summary>
        private void __BuildControlTree(ASP.report_history_aspx __ctrl) {
            // Setting MasterPageFile during tree construction places it before PreInit, the latest
            // point at which ASP.NET accepts it; the HeadContent and MainContent names below must
            // match ContentPlaceHolder IDs in that master.
            __ctrl.MasterPageFile = "~/Report/Reports.master";
            __ctrl.ResponseEncoding = "utf-8";
            // With view state and event validation off, the page keeps no posted state of its own;
            // the pager links carry their position as a start query-string value.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // InitializeCulture is called while the tree is built, ahead of adding the content
            // templates.
            this.InitializeCulture();
            // Wrapping each builder in a CompiledTemplateBuilder defers it: the builder method
            // runs only when the master page instantiates the matching placeholder.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // These LiteralControls hold the whitespace that sits outside the two content blocks.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// base.FrameworkInitialize runs first, then the tree is built and the shared dependencies
        /// are attached. Request.ValidateInput switches on request validation, which ASP.NET
        /// applies when Form, QueryString or Cookies are first read, so later reads can throw
        /// HttpRequestValidationException for input that looks like markup.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.report_history_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a constant rather than computing a hash at run time.
        /// </summary>
        public override int GetTypeHashCode() {
            return -862814307;
        }
        
        /// <summary>
        /// Forwards to the Page implementation, which runs the whole lifecycle, including
        /// FrameworkInitialize and, at render time, the __RenderContent2 delegate.
        /// </summary>
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
