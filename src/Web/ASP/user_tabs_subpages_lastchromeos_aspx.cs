/*
 * Renders the Chrome OS devices panel of the user page as literal HTML: when the LastChromeOs
 * table has rows, a header bar with the row count comes first, then a six-column table. The
 * constructor stores the page's file dependencies once in static fields. FrameworkInitialize then
 * installs __Render__control1 as the render delegate, attaches those dependencies and turns on
 * request validation, and the page later calls that delegate to write its output. Without feature
 * access, one row holding the feature error page replaces the device rows.
 */
#pragma warning disable 1591

namespace ASP {
    
    /// <summary>user_tabs_subpages_lastchromeos_aspx</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public partial class user_tabs_subpages_lastchromeos_aspx : global::User_LastChromeOs, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance of this page type; the first constructor call
        /// sets it to true so the dependency list is built only once.
        /// </summary>
        static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list for the .aspx file and its code file; the first
        /// constructor fills it and FrameworkInitialize attaches it to each instance.
        /// </summary>
        static object @__fileDependencies;
        
        /// <summary>
        ///Auto-generated method. Do not modify the contents of this method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public user_tabs_subpages_lastchromeos_aspx() {
            this.@AppRelativeVirtualPath = "~/User/Tabs/SubPages/LastChromeOs.aspx";
            if ((global::ASP.user_tabs_subpages_lastchromeos_aspx.@__initialized == false)) {
                global::System.String[] dependencies = new global::System.String[2];
                dependencies[0] = "~/User/Tabs/SubPages/LastChromeOs.aspx";
                dependencies[1] = "~/User/Tabs/SubPages/LastChromeOs.aspx.cs";
                // Both paths are wrapped together here; FrameworkInitialize reads this stored
                // value, and it can do so because the constructor always runs first.
                global::ASP.user_tabs_subpages_lastchromeos_aspx.@__fileDependencies = this.@GetWrappedFileDependencies(dependencies);
                global::ASP.user_tabs_subpages_lastchromeos_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        ///Auto-generated method. Do not modify the contents of this method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.user_tabs_subpages_lastchromeos_aspx @__ctrl) {
            // InitializeCulture is invoked here, inside FrameworkInitialize, so culture is set
            // before any of the page's events run.
            this.InitializeCulture();
            // The delegate replaces child-control rendering, so the page's output comes only from
            // __Render__control1.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole panel straight to the writer; nothing at all is written when
        /// LastChromeOs has no rows.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            if ((LastChromeOs.Rows.Count > 0)) {
                @__w.Write("\r\n    <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/ChromeOs16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;\r\n        Chrome OS computers logged onto <span style=\"font-weight: normal;\">" +
                        "- ");
                // The count is the total number of rows in the table, written as a number.
                @__w.Write(LastChromeOs.Rows.Count);
                @__w.Write(" items found (only last 50 displayed)</span></div>\r\n    <div>\r\n        <table width=" +
                        "\"100%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\" >\r\n            <tr>\r\n                <" +
                        "td valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n                <td valign=\"middle\" class=" +
                        "\"tblcell\" style=\"white-space: nowrap;\">Computer</td>\r\n                <td valign=\"middle" +
                        "\" class=\"tblcell\" style=\"white-space: nowrap;\">OS</td>\r\n                <td valign=\"middle\"" +
                        " class=\"tblcell\" style=\"white-space: nowrap;\">Status</td>\r\n                <td valign=\"middl" +
                        "e\" class=\"tblcell\" style=\"white-space: nowrap;\">Description</td>\r\n                <td widt" +
                        "h=\"100%\" align=\"right\" valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n            </tr>\r\n      " +
                        "      ");
                // Without feature access, no device rows are written; the FeatureError page is
                // executed inside a single cell whose colspan of 6 spans all six header columns.
                if ((License.HasAccessToFeatures() == false)) {
                    @__w.Write("\r\n                <tr>\r\n                    <td colspan=\"6\">\r\n                        ");
                    // The feature query value is the integer value of the ChromeOsDevices enum
                    // member, and assetpage=1 is passed as it stands.
                    this.Server.Execute((LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)(global::LS.Root.FeatureGate.BaseFeatures.ChromeOsDevices))));
                    @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                        \r\n            ");
                }
                else {
                    int counter = 0;
                    foreach (System.Data.DataRow device in LastChromeOs.Rows) {
                        @__w.Write("\r\n                    <tr ");
                        // counter is incremented before the test, so the first row (counter 1)
                        // gets class ne, the second (2) gets none and the third (3) gets ne again,
                        // which alternates the row styling.
                        if (((((counter = counter + 1)) % 2) != 0)) {
                            @__w.Write("class=\"ne\"");
                        }
                        @__w.Write(">\r\n                        <td class=\"lef\" style=\"white-space: nowrap;\">\r\n                      " +
                                "      <img src=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("images/ChromeOs10.png\" alt=\"\" width=\"10\" height=\"10\" hspace=\"1\" align=\"absbottom\" /" +
                                ">\r\n                        </td>\r\n                        <td class=\"lef\" style" +
                                "=\"white-space: nowrap;\">\r\n                            <a href=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("asset.aspx?AssetID=");
                        // AssetID appears in both the href and the rel attribute, and each copy is
                        // HTML-encoded because it sits inside a quoted attribute.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(device["AssetID"]));
                        @__w.Write("\" class=\"popup\" rel=\"");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(device["AssetID"]));
                        @__w.Write("\"> ");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(device["AssetName"]));
                        @__w.Write("</a>\r\n                        </td>\r\n                        <td class=\"lef\" sty" +
                                "le=\"white-space: nowrap;\">\r\n                            ");
                        // A DBNull value converts to an empty string, so a missing OS version
                        // leaves the cell empty instead of writing a link.
                        if (((string.IsNullOrEmpty(device["OsVersion"].ToString()) == false) 
                                    == true)) {
                            @__w.Write("\r\n                                <a href=\"");
                            @__w.Write(global::LS.General.PathPrefix());
                            // The version is written three times: in the report title, as the
                            // @version parameter and as the link text.
                            @__w.Write("Report/report.aspx?det=web50getbychromeososversion&title=All%20Chrome%20OS%20assets%20w" +
                                    "ith%20OS%20version%20");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(device["OsVersion"]));
                            @__w.Write("&@version=");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(device["OsVersion"]));
                            @__w.Write("\">");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(device["OsVersion"]));
                            @__w.Write("</a>\r\n                            ");
                        }
                        @__w.Write("\r\n                        </td>\r\n                        <td class=\"lef\" style" +
                                "=\"white-space: nowrap;\">\r\n                            ");
                        // Follows the same pattern as the OS version cell, with the status passed
                        // as the @status parameter of the status report.
                        if (((string.IsNullOrEmpty(device["Status"].ToString()) == false) 
                                    == true)) {
                            @__w.Write("\r\n                                <a href=\"");
                            @__w.Write(global::LS.General.PathPrefix());
                            @__w.Write("Report/report.aspx?det=web50getbychromeosstatus&title=All%20Chrome%20OS%20assets%20with" +
                                    "%20the%20status%20");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(device["Status"]));
                            @__w.Write("&@status=");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(device["Status"]));
                            @__w.Write("\">");
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(device["Status"]));
                            @__w.Write("</a>\r\n                            ");
                        }
                        @__w.Write("\r\n                        </td>\r\n                        <td class=\"lef\" style=" +
                                "\"white-space: nowrap;\">\r\n                            ");
                        // Description is written as plain encoded text with no link, even when it
                        // is empty.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(device["Description"]));
                        @__w.Write("\r\n                        </td>\r\n                        <td class=\"lef\" width" +
                                "=\"100%\"> </td>\r\n                    </tr>\r\n                ");
                    }
                }
                // The closing tags come after both branches, so the table is closed whether device
                // rows or the feature error row were written.
                @__w.Write("\r\n        </table>\r\n    </div>\r\n    <br class=\"clear\"/>\r\n");
            }
        }
        
        /// <summary>
        ///Auto-generated method. Do not modify the contents of this method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void @FrameworkInitialize() {
            // Order matters: base initialization runs first, then the render delegate is attached,
            // then the shared dependencies are added, and last, request validation is enabled so
            // that later reads of request collections are checked.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.@AddWrappedFileDependencies(global::ASP.user_tabs_subpages_lastchromeos_aspx.@__fileDependencies);
            this.@Request.ValidateInput();
        }
        
        /// <summary>
        ///Auto-generated method. Do not modify the contents of this method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int @GetTypeHashCode() {
            // Returns a fixed value that is the same for every instance of this page type.
            return -1159153322;
        }
        
        /// <summary>
        ///Auto-generated method. Do not modify the contents of this method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void @ProcessRequest(global::System.Web.HttpContext context) {
            // Delegates to the base page, which runs the page lifecycle that ends by calling the
            // render delegate.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
