/*
 * Serves a stylesheet in answer to a page request. The constructor records the page's own file as
 * a dependency once, in static fields. FrameworkInitialize then sets up the response and points
 * rendering at __Render__control1, which writes the headers and the fixed CSS text. The only part
 * that changes between requests is the header block, and the customheader request value picks
 * which one is written.
 */
namespace ASP
{
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class css_client_master_css_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so every instance shares it; once it is true, later constructors reuse the
        /// dependency object built by the first one instead of rebuilding it.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public css_client_master_css_aspx() {
            this.AppRelativeVirtualPath = "~/css/Client.master.css.aspx";
            // The static dependency object must be set here, before FrameworkInitialize passes it
            // to AddWrappedFileDependencies during request processing.
            if ((@__initialized == false)) {
                string[] fileDependencies = new string[] {
                        "~/css/Client.master.css.aspx"};
                @__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                @__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops the base Page from wiring handlers such as Page_Load by name, so
        /// output comes only through the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(System.Web.UI.Control @__ctrl) {
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            // Once a render delegate is set, the page's output is whatever __Render__control1
            // writes rather than the output of child controls.
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 1 "..\..\Client.master.css.aspx"
            // Writes a byte order mark as the first character of the body, ahead of all CSS text.
            @__w.Write("\uFEFF");
            
            #line default
            #line hidden
            
            #line 1 "..\..\Client.master.css.aspx"
 // Expires is measured in minutes, so 10080 lets clients cache the sheet for 10080 / 60 / 24 = 7
 // days.
 System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css"); Response.Expires = 10080; 
            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n#Maincontent {margin-top: 71px;}\r\n#navLeft {top:78px;}\r\n#userdetailsdiv {top: 43px;}\r\n" +
                    ".navmenu .stippel {white-space: nowrap;}\r\n.lb-close img {display: none;}\r\n\r\n" +
                    "#userdetails \r\n{\r\n    margin-left: 5px; \r\n    margin-top: -5px; \r\n    float: left; \r\n" +
                    "    padding: 2px 7px; \r\n    background: #535353;\r\n    border-color: #333333;\r\n" +
                    "    text-shadow: none;         \r\n}\r\n#userdetails span \r\n{\r\n    color: #98BCDA;   \r\n}\r\n" +
                    ".notificationhistoryid \r\n{\r\n    display: none;   \r\n}\r\n\r\n");
            
            #line 38 "..\..\Client.master.css.aspx"
 // The Request indexer looks in the query string, form, cookies and server variables. Only the
 // exact string "1" selects the tall header rules; an absent value (null) or any other text falls
 // through to the else branch.
 if (Request["customheader"] == "1") {
            
            #line default
            #line hidden
            @__w.Write("\r\n    .grtop {height: 100px;} \r\n\r\n    #hdlogo \r\n    {\r\n        float: left;   \r\n    }\r\n" +
                    "        \r\n    #hdlogo img \r\n    {\r\n        max-height: 70px; \r\n        padding-left: 3px; \r\n" +
                    "        padding-top: 3px;   \r\n    }\r\n        \r\n    #hdtitle \r\n    {\r\n        font-size: 24px;\r\n" +
                    "        float: left;\r\n        margin-left: 10px;\r\n        margin-top: 20px;  \r\n    }\r\n");
            
            #line 57 "..\..\Client.master.css.aspx"
}
else{
            
            #line default
            #line hidden
            // Compact header: a 40px top bar plus hover and dropdown tweaks that the custom-header
            // branch does not emit.
            @__w.Write("\r\n    .grtop {height: 40px;} \r\n    #userdetails:hover \r\n    {\r\n        backgr" +
                    "ound: #575757;\r\n    }\r\n    .snoozeselect option {\r\n        margin-left: 3px" +
                    ";\r\n        padding: 0px;\r\n    }\r\n    #emailservererrorsdiv span {\r\n        mi" +
                    "n-width: 400px;\r\n    }\r\n");
            
            #line 76 "..\..\Client.master.css.aspx"
 } 
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 369184611;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
