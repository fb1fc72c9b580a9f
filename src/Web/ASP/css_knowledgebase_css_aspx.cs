/*
 * Serves the knowledge base stylesheet in answer to a page request. The constructor records the
 * page's own file as a dependency once, in static fields. FrameworkInitialize sets UTF-8 output,
 * turns off view state and event validation, and installs __Render__control1 as the renderer. That
 * method sends a text/css header with a one-week expiry and then streams fixed CSS, which is the
 * same on every request apart from three image URLs. Each of those URLs is prefixed at render time
 * with the value of LS.General.PathPrefix(). Unlike the client and new-ticket sheets, this one
 * writes no byte order mark before the CSS.
 */
namespace ASP
{
    
    /// <summary>
    /// Page subclass that inherits its request handling; it adds only dependency setup at
    /// construction, response configuration and a custom render method.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class css_knowledgebase_css_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so the check below does its work once rather than per request; each later
        /// instance skips straight past it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built once in the constructor and handed to
        /// AddWrappedFileDependencies on each FrameworkInitialize call.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public css_knowledgebase_css_aspx() {
            // Set on every instance, before the static check, so each page object knows which file
            // it represents, not just the first one created.
            this.AppRelativeVirtualPath = "~/css/Knowledgebase.css.aspx";
            if ((@__initialized == false)) {
                // The list holds only this page's own file, so that single file is the only
                // tracked dependency.
                string[] fileDependencies = new string[] {
                        "~/css/Knowledgebase.css.aspx"};
                @__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the context's profile; if the context holds a non-null profile of another type,
        /// the cast throws an InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// False disables name-based wiring of Page events, so no Page_Load-style methods run for
        /// this sheet.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Same cast pattern for the application object, typed as global_asax; a non-null object of
        /// another type makes the cast throw.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Called once per instance from FrameworkInitialize, so every setting here is in place
        /// before rendering starts. View state and event validation are turned off because the
        /// response is plain CSS with no controls to post back.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(System.Web.UI.Control @__ctrl) {
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            // Replaces normal child-control rendering: the response body becomes exactly what
            // __Render__control1 writes.
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the header first and then the CSS in a fixed order. Because the rules are emitted
        /// as literal text, their cascade order in the browser matches the order of these Write
        /// calls.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 1 "..\..\Knowledgebase.css.aspx"
 // Expires counts minutes: 10080 minutes is 10080 / 1440 = 7 days of client caching.
 System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css"); Response.Expires = 10080; 
            
            #line default
            #line hidden
            // The literal ends in the middle of a declaration at url(", so the next Write must
            // follow directly for the .kbPost background URL to be well formed.
            @__w.Write("\r\n\r\na {\r\n    border:none;\r\n    outline:none;\r\n}   \r\nhtml, body, #minwidth\r\n{\r\n    height: 100%;   \r\n}\r\n" +
                    "            \r\n#hdcontent \r\n{\r\n    margin-top: 102px;\r\n}\r\n\r\n#MainContent_hdmenubar \r\n{\r\n    height: 25px;\r\n}\r\n\r\n" +
                    "#fastactionsbar \r\n{\r\n    height: 35px; \r\n    width: 100%; \r\n    box-shadow: -1px 1px 3px 0 #CCCCCC;\r\n" +
                    "    position: fixed;\r\n    left: 0px;\r\n    z-index: 90;\r\n    background-color: #FFFFFF;\r\n" +
                    "    border-bottom: 1px solid #CCCCCC;\r\n}\r\n#underactionsbar \r\n{\r\n    height: 2px;\r\n    margin-bottom: 4px;\r\n" +
                    "    width: 100%;\r\n}\r\n#kbcategoriesleft tr td div \r\n{\r\n    padding: 5px; \r\n}\r\n.menubar {\r\n" +
                    "    position: fixed;\r\n    z-index: 90;\r\n    height: 41px;\r\n    left: 0px;\r\n}\r\na.disabled {\r\n" +
                    "    color: grey;             \r\n}\r\na.disabled:hover {\r\n    color: grey;\r\n    text-decoration: none;\r\n" +
                    "    cursor: auto;\r\n}\r\n/* css for timepicker */\r\n.ui-timepicker-div .ui-widget-header { margin-bottom: 8px; }\r\n" +
                    ".ui-timepicker-div dl { text-align: left; }\r\n.ui-timepicker-div dl dt { height: 25px; margin-bottom: -25px; }\r\n" +
                    ".ui-timepicker-div dl dd { margin: 0 10px 10px 65px; }\r\n.ui-timepicker-div td { font-size: 90%; }\r\n" +
                    ".ui-tpicker-grid-label { background: none; border: none; margin: 0; padding: 0; }\r\n\r\n" +
                    ".ui-timepicker-rtl{ direction: rtl; }\r\n.ui-timepicker-rtl dl { text-align: right; }\r\n" +
                    "#configtable #kbsearchbtnleft:hover \r\n{\r\n    color: #333;\r\n    text-decoration: none;\r\n}\r\n" +
                    ".ui-timepicker-rtl dl dd { margin: 0 65px 10px 10px; }\r\n#hdMenuLeft dt\r\n{\r\n    font-weight: bold;\r\n" +
                    "    margin-left: 10px;\r\n    margin-top: 3px;\r\n    margin-bottom: 2px;\r\n    cursor: pointer;\r\n}\r\n" +
                    "#hdMenuLeft dd\r\n{\r\n    margin-left: 5px;\r\n    margin-bottom: 15px;\r\n" +
                    "    -webkit-user-select: none; /* Chrome/Safari */        \r\n    -moz-user-select: none; /* Firefox */\r\n" +
                    "    -ms-user-select: none; /* IE10+ */\r\n}\r\n#hdMenuLeft dd ul \r\n{\r\n    padding: 0px;\r\n    list-style: none;   \r\n}\r\n" +
                    "#hdMenuLeft dd label {\r\n    display: block;\r\n    margin-bottom: 5px;\r\n    font-weight: bold;\r\n}\r\n" +
                    "#hdMenuLeft dd input {\r\n    width: 25px;\r\n    height: 13px;\r\n    padding: 0;\r\n    margin:0;\r\n" +
                    "    vertical-align: bottom;\r\n    top: -1px;\r\n    *overflow: hidden;\r\n}\r\n        \r\n" +
                    "#kbCategories {\r\n    float: left;\r\n    width: 100%;\r\n    background: none no-repeat scroll 0 center #F4F4F4;\r\n" +
                    "    -moz-border-radius: 7px;\r\n    border-radius: 7px;\r\n    font-size: 12px;\r\n    text-align: left;\r\n" +
                    "    color: #333333;\r\n    font-family: Arial,Helvetica,sans-serif;\r\n    font-style: normal;\r\n" +
                    "    font-variant: normal;\r\n    margin-top: 10px;\r\n    padding-bottom: 25px;\r\n}\r\n\r\n" +
                    "#kbCategoriesWrapper {\r\n    background-color: white;\r\n    margin: 5px 10px 10px 10px;\r\n" +
                    "    -moz-border-radius: 4px;\r\n    border-radius: 4px;\r\n    float: left;\r\n    padding-bottom: 15px;\r\n}\r\n    \r\n" +
                    ".kbCategoriesItem {\r\n    width: 370px;\r\n    float: left;\r\n    border-radius: 5px 5px 5px 5px;\r\n" +
                    "    box-shadow: 5px 5px 10px #DDDDDD;\r\n    background: none repeat scroll 0 0 #FFFFFF;\r\n" +
                    "    margin-right: 15px;\r\n    margin-top: 10px;\r\n    padding-bottom: 7px;\r\n    _width: 370px;\r\n}\r\n    \r\n" +
                    ".kbCategoriesItem a {\r\n    text-decoration: none;\r\n    margin: 5px;\r\n}\r\n    \r\n" +
                    ".kbCategoriesTitle {\r\n    border-bottom: 1px solid #F2F2F2;\r\n    color: #ffffff;\r\n    font-size: 14px;\r\n" +
                    "    margin: 0px 0px 10px 0px;\r\n    min-width: 300px;\r\n    padding-bottom: 5px;\r\n    padding-top: 5px;\r\n}\r\n    \r\n" +
                    ".kbCategoriesTitle a span:first-child {\r\n    font-weight: bold;\r\n}\r\n        \r\n" +
                    ".kbCategoriesItem table tr td a:hover {\r\n    text-decoration: underline;\r\n}\r\n        \r\n" +
                    ".kbPost, .kbPostB  \r\n{\r\n    overflow: hidden;\r\n    position: relative;\r\n    float: left;\r\n" +
                    "    padding-top: 3px;\r\n    width: 325px;\r\n    cursor: pointer;\r\n}\r\n        \r\n" +
                    ".kbPost {\r\n    background: url(\"");
            
            #line default
            #line hidden
            
            #line 299 "..\..\Knowledgebase.css.aspx"
                     // Whatever LS.General.PathPrefix() returns is written as it is, directly
                     // before "images/file.gif", with no separator added here. For example, a
                     // prefix of "/app/" would give url("/app/images/file.gif").
                     @__w.Write(LS.General.PathPrefix()); 
            
            #line default
            #line hidden
            // Closes the .kbPost URL and opens the one for .kbCategoriesItem .kbPost, which uses
            // the same image with a 17px vertical offset instead of 12px.
            @__w.Write("images/file.gif\") no-repeat scroll 8px 12px transparent;\r\n    padding-left: 25" +
                    "px;\r\n    margin-left: 10px;\r\n    padding-bottom: 10px;\r\n}\r\n\r\n.kbCategoriesIte" +
                    "m .kbPost {\r\n    background: url(\"");
            
            #line default
            #line hidden
            
            #line 306 "..\..\Knowledgebase.css.aspx"
                   // Second use of the same prefix; all three image URLs in this sheet depend on
                   // it in the same way.
                   @__w.Write(LS.General.PathPrefix()); 
            
            #line default
            #line hidden
            // Ends the nested rule's URL and starts .kbPostB, whose larger icon also needs the
            // prefix.
            @__w.Write("images/file.gif\") no-repeat scroll 8px 17px transparent;\r\n}\r\n        \r\n.kbPostB\r\n{\r\n    background: url(\"");
            
            #line default
            #line hidden
            
            #line 314 "..\..\Knowledgebase.css.aspx"
             // Third prefixed URL, for the bigger file icon used by .kbPostB.
             @__w.Write(LS.General.PathPrefix()); 
            
            #line default
            #line hidden
            // Remainder of the sheet. The combined .kbPostB, .kbPost rule comes again here after
            // the earlier rules for those classes. Its padding-top of 10px therefore overrides the
            // 3px set earlier, along with its border and margins.
            @__w.Write("images/fileBigger.gif\") no-repeat scroll 10px 15px transparent;\r\n    background-position-x: 11px;\r\n" +
                    "    background-position-y: 13px;\r\n    padding-left: 40px;\r\n    background-color: #ffffff;\r\n}\r\n        \r\n" +
                    ".kbPostB, .kbPost \r\n{\r\n    border: solid 1px #ddd;\r\n    border-radius: 3px;\r\n\r\n    overflow: hidden;\r\n" +
                    "    padding-top: 10px;\r\n    margin-right: 15px;\r\n    margin-bottom: 15px;\r\n}\r\n        \r\n" +
                    ".kbPostB p \r\n{\r\n    color: grey;\r\n    *float: left;\r\n    *margin-left: 25px;\r\n}\r\n        \r\n" +
                    ".kbPost a, .kbPostB a {\r\n    /*ie7*/\r\n    *margin-left: 25px;\r\n    *margin-top: 5px;\r\n    *float: left;\r\n}\r\n        \r\n" +
                    "#kbtitle a:hover \r\n{\r\n    text-decoration: none;   \r\n}\r\n        \r\n" +
                    ".kblink \r\n{\r\n    white-space: pre-wrap; /* css-3 */    \r\n    white-space: -moz-pre-wrap; /* Mozilla, since 1999 */\r\n" +
                    "    white-space: -pre-wrap; /* Opera 4-6 */    \r\n    white-space: -o-pre-wrap; /* Opera 7 */    \r\n" +
                    "    word-wrap: break-word; /* Internet Explorer 5.5+ */ \r\n    white-space: normal;\r\n    display: block;\r\n}\r\n        \r\n" +
                    "#kbcategoriesleft tr \r\n{\r\n    cursor: pointer;   \r\n}\r\n        \r\n" +
                    "#kbcategoriesleft tr:hover\r\n{\r\n    background-color: #F5F5F5;   \r\n}\r\n        \r\n" +
                    "#kbcategoriesleft tr.active\r\n{\r\n    background-color: #777;   \r\n    color: white;\r\n    font-weight: bold;\r\n}\r\n        \r\n" +
                    ".catlink\r\n{\r\n    color: #ffffff!important;\r\n}\r\n.catlink:hover \r\n{\r\n    color: #eee!important;   \r\n}\r\n        \r\n" +
                    "#kbheader \r\n{\r\n    line-height: 25px;\r\n    padding:5px 15px;\r\n    margin: -1px -1px 0px -1px;\r\n" +
                    "    border: solid 1px #ccc;\r\n    border-top: none;\r\n    background-color: #f7f7f7;\r\n}\r\n" +
                    "#kbcontainer \r\n{\r\n    background-color: #ffffff;\r\n    border: solid 1px #ccc;\r\n    border-radius: 2px;\r\n\r\n}\r\n" +
                    ".datasplitter \r\n{\r\n    width: 935px;\r\n    border: 0;\r\n    height: 1px;\r\n" +
                    "    background-image: -webkit-linear-gradient(left, rgba(0,60,180,0.15), rgba(0,60,180,0.15), rgba(0,60,180,0.05));\r\n" +
                    "    background-image: -moz-linear-gradient(left, rgba(0,60,180,0.15), rgba(0,60,180,0.15), rgba(0,60,180,00.05));\r\n" +
                    "    background-image: -ms-linear-gradient(left, rgba(0,60,180,0.15), rgba(0,60,180,0.15), rgba(0,60,180,0.05));\r\n" +
                    "    background-image: -o-linear-gradient(left, rgba(0,60,180,0.15), rgba(0,60,180,0.15), rgba(0,60,180,0.05));\r\n" +
                    "    float: left;       \r\n}\r\n.kbPostB:hover, .kbPost:hover\r\n{\r\n    box-shadow: 2px 2px 2px #ccc;\r\n}\r\n" +
                    "#ticketfiles div \r\n{\r\n    background-color: #edf2f5;\r\n    border: 1px solid #b1c6f5;\r\n    border-radius: 3px;\r\n" +
                    "    color: #000000;\r\n    float: left;\r\n    font-family: Arial,Helvetica,sans-serif;\r\n    font-size: 12px;\r\n" +
                    "    height: 20px;\r\n    margin-bottom: 4px;\r\n    margin-left: 6px;\r\n    margin-top: 4px;\r\n" +
                    "    padding: 2px 4px 0 3px;\r\n    box-shadow: 1px 1px 1px #dfdfdf;\r\n}");
        }
        
        /// <summary>
        /// Page calls this during request setup. The render setup is built first and the static
        /// dependency list attached second, and both rely on the constructor having already run.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a constant, so every instance of this page reports the same type hash.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 369184611;
        }
        
        /// <summary>
        /// Forwards to Page.ProcessRequest, which runs FrameworkInitialize and then the page life
        /// cycle that ends in rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
