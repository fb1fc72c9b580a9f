/*
 * Renders the user page's Direct Reports list from the Underlings table that
 * User_Underlings.Page_Load fills: a header bar with the count, then one dt entry per row inside a
 * scrollable dl. Each entry links to that user's page and carries popup data, except the built-in
 * admin row, which is shown as plain text. Setup follows the same pattern as the Chrome OS sub
 * page: file dependencies are stored once in static fields, and FrameworkInitialize attaches the
 * render delegate and enables request validation.
 */
#pragma warning disable 1591

namespace ASP {
    
    /// <summary>user_tabs_subpages_underlings_aspx</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public partial class user_tabs_subpages_underlings_aspx : global::User_Underlings, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances; the first constructor sets it after storing the dependency
        /// list.
        /// </summary>
        static bool @__initialized;
        
        static object @__fileDependencies;
        
        /// <summary>
        ///Auto-generated method. Do not modify the contents of this method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public user_tabs_subpages_underlings_aspx() {
            this.@AppRelativeVirtualPath = "~/User/Tabs/SubPages/Underlings.aspx";
            if ((global::ASP.user_tabs_subpages_underlings_aspx.@__initialized == false)) {
                global::System.String[] dependencies = new global::System.String[2];
                dependencies[0] = "~/User/Tabs/SubPages/Underlings.aspx";
                dependencies[1] = "~/User/Tabs/SubPages/Underlings.aspx.cs";
                global::ASP.user_tabs_subpages_underlings_aspx.@__fileDependencies = this.@GetWrappedFileDependencies(dependencies);
                global::ASP.user_tabs_subpages_underlings_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        ///Auto-generated method. Do not modify the contents of this method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.user_tabs_subpages_underlings_aspx @__ctrl) {
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes nothing when Underlings is null, which happens when the request lacked userdomain
        /// or username, and also writes nothing when the table is empty.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            if ((Underlings != null && Underlings.Rows.Count > 0)) {
                @__w.Write("\r\n    <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/user-white.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;\r\n      " +
                        "  Direct Reports <span style=\"font-weight: normal;\">(");
                // The row count is HTML-encoded as text inside the parentheses.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(Underlings.Rows.Count));
                @__w.Write(")</span>\r\n    </div>\r\n    <div style=\"margin-bottom: -17px;\">\r\n        <dl style=\"max" +
                        "-height: 155px; overflow-y: auto; margin: 0;margin-bottom:4px;max-height: none\\9\">\r\n       " +
                        "     ");
                // Rows are read by index, and i starts at 0, so rows 0, 2 and 4 (the first, third
                // and fifth) get class ne.
                for (int i = 0; (i < Underlings.Rows.Count); i = (i + 1)) {
                    @__w.Write("\r\n                <dt ");
                    if (((i % 2) == 0)) {
                        @__w.Write("class=\"ne\"");
                    }
                    @__w.Write(" style=\"padding: 3px;\">\r\n                    <img alt=\"\" src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/users.png\" align=\"absbottom\" style=\"margin-left: 5px;\"/>&nbsp;\r\n              " +
                            "      ");
                    // The Built-in Admin label is used only when the domain is exactly .. and the
                    // username is exactly Unauthenticated; any other combination gets a link.
                    if (((Underlings.Rows[i]["Userdomain"].ToString() != "..")
                                || (Underlings.Rows[i]["Username"].ToString() != "Unauthenticated"))) {
                        // rel holds u, the domain and the username, separated by ||, with each
                        // value URL-encoded and then HTML-encoded.
                        @__w.Write("\r\n                        <a class=\"popup userpopup\" rel=\"u||");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::System.Web.HttpUtility.UrlEncode(Underlings.Rows[i]["Userdomain"].ToString())));
                        @__w.Write("||");
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::System.Web.HttpUtility.UrlEncode(Underlings.Rows[i]["Username"].ToString())));
                        @__w.Write("\" href=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("user.aspx?username=");
                        // The username is URL-encoded for the query string and then HTML-encoded
                        // for the attribute; the & separator is written as &amp; because it also
                        // sits inside the attribute.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(global::System.Web.HttpUtility.UrlEncode(Underlings.Rows[i]["Username"].ToString())));
                        @__w.Write("&amp;userdomain=");
                        @__w.Write(global::System.Web.HttpUtility.UrlEncode(Underlings.Rows[i]["Userdomain"].ToString()));
                        @__w.Write("\">\r\n                            ");
                        // The link text is the display name, not the username.
                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(Underlings.Rows[i]["Displayname"]));
                        @__w.Write("\r\n                        </a>\r\n                    ");
                    }
                    else {
                        @__w.Write("\r\n                        <span>Built-in Admin</span>\r\n                    ");
                    }
                    @__w.Write("\r\n                </dt>\r\n            ");
                }
                @__w.Write("\r\n        </dl>\r\n        <br />\r\n    </div>\r\n");
            }
        }
        
        /// <summary>
        ///Auto-generated method. Do not modify the contents of this method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void @FrameworkInitialize() {
            // Validation is enabled here, before User_Underlings.Page_Load reads userdomain and
            // username from the request, so those reads are validated.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.@AddWrappedFileDependencies(global::ASP.user_tabs_subpages_underlings_aspx.@__fileDependencies);
            this.@Request.ValidateInput();
        }
        
        /// <summary>
        ///Auto-generated method. Do not modify the contents of this method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int @GetTypeHashCode() {
            // Returns a fixed value that is the same for every instance of this page type.
            return -950543551;
        }
        
        /// <summary>
        ///Auto-generated method. Do not modify the contents of this method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void @ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
