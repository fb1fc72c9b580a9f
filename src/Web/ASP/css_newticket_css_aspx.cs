/*
 * Serves the new-ticket stylesheet. The constructor registers the page's own file as a dependency
 * once, in static fields. FrameworkInitialize configures a UTF-8 response without view state or
 * event validation and hands rendering to __Render__control1. That method writes a byte order
 * mark, sets a text/css header with a one-week expiry and streams fixed CSS. Only one spot varies
 * at run time, the delete-icon URL, which is prefixed with LS.General.PathPrefix().
 */
namespace ASP
{
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class css_newticket_css_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Flag shared by all instances; the first constructor sets it after storing the dependency
        /// list.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        /// <summary>
        /// Runs on every instantiation, but only the first one builds the dependency list.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public css_newticket_css_aspx() {
            // Set before the static check so every instance carries its path, not just the first.
            this.AppRelativeVirtualPath = "~/css/NewTicket.css.aspx";
            if ((@__initialized == false)) {
                string[] fileDependencies = new string[] {
                        "~/css/NewTicket.css.aspx"};
                // Built from the single-entry array above and kept in a static, so later instances
                // reuse it in FrameworkInitialize.
                @__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Throws an InvalidCastException when the context's profile is non-null and not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Turns off automatic binding of Page event handlers by method name for this page.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Throws an InvalidCastException when the context's application object is non-null and not
        /// a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(System.Web.UI.Control @__ctrl) {
            // These settings and the render delegate are applied once per instance, because
            // FrameworkInitialize runs on each page object.
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            // After this, rendering emits only what __Render__control1 writes.
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Output order is the byte order mark, the response headers, then the CSS, with one
        /// run-time value spliced into a background rule.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 1 "..\..\NewTicket.css.aspx"
            // A byte order mark written as the very first character, before any CSS.
            @__w.Write("\uFEFF");
            
            #line default
            #line hidden
            
            #line 1 "..\..\NewTicket.css.aspx"
 // Expires counts minutes: 10080 minutes is 168 hours, or 7 days, of client caching.
 System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css"); Response.Expires = 10080; 
            
            #line default
            #line hidden
            // The text stops inside url(" for the delete-button rule used by the delete links of
            // assets, subscribers, CC clients and assigned items. The prefix write that follows
            // completes that URL.
            @__w.Write("\r\n\r\n#newticketfrm > table\r\n{\r\n    width: 922px;   \r\n    margin-left: 25px;\r\n    border-spacing:1em;\r\n}\r\n    \r\n#newtickettable2 td \r\n{\r\n    width: auto;   \r\n}\r\n    \r\n#newticketfrm table td  label \r\n{\r\n    font-weight: bold;\r\n    white-space: pre;\r\n}\r\n    \r\n" +
                    ".progress { position:relative; width:400px; border-radius: 3px;opacity: 1;height: 50px;}\r\n" +
                    ".waitmessage{ font-weight: bold;font-size: 21px;}\r\n" +
                    ".bar { position: absolute;bottom: 0px;background-color: #B4F5B4; width:0%; height:20px; border-radius: 3px;opacity: 1; }\r\n" +
                    ".barbg {position: absolute;bottom: 0px; background-color: #ffffff; width:100%; height:20px; border-radius: 3px;opacity: 1; }\r\n" +
                    ".percent {color: black ;position:absolute; display:inline-block; top:34px; left:48%;opacity: 1; }\r\n    \r\n" +
                    "#selectedclientassets li\r\n{\r\n    cursor: pointer;   \r\n}\r\n" +
                    ".delclientasset, .subscriberitem td:first-child a, #selectedccclients td:first-child a, .delclientasset, .delassigned\r\n{\r\n    background: url(\"");
            
            #line default
            #line hidden
            
            #line 55 "..\..\NewTicket.css.aspx"
                     // The prefix is written as it is, ahead of "images/delete.png", with no slash
                     // inserted between them. With a prefix of "/app/" the rule would read
                     // url("/app/images/delete.png").
                     @__w.Write(LS.General.PathPrefix()); 
            
            #line default
            #line hidden
            // Closes the URL and emits the rest of the sheet. The delete icon is 10px by 10px, and
            // text-indent -9999px pushes the link text out of view so only the image shows.
            @__w.Write("images/delete.png\") no-repeat scroll 0 0 rgba(0, 0, 0, 0);\r\n    display: block;\r\n " +
                    "   height: 10px;\r\n    margin-left: 5px;\r\n    margin-right: 2px;\r\n    margin" +
                    "-top: 3px;\r\n    overflow: hidden;\r\n    text-indent: -9999px;\r\n    width: 10px;" +
                    "\r\n    float: left;\r\n}\r\n.customfield strong \r\n{\r\n    white-space: nowrap; " +
                    "  \r\n}\r\n    \r\n#newticketfrm \r\n{\r\n    margin-left: 39px;\r\n    min-width: 99" +
                    "0px; \r\n    margin-top: 10px;\r\n    background-color: #ffffff;\r\n    float: left" +
                    ";\r\n}\r\n#hdcontent \r\n{\r\n    background-color: #ffffff;\r\n    margin-left: inher" +
                    "it;\r\n}\r\n#fastactionsbar \r\n{\r\n    height: 1px;\r\n}\r\n    \r\n.knop {\r\n    backgr" +
                    "ound: none repeat scroll 0 0 #0571A6;\r\n    border-color: #045A8B;\r\n    border-r" +
                    "adius: 3px 3px 3px 3px;\r\n    border-style: solid;\r\n    border-width: 1px;\r\n    " +
                    "color: #FFFFFF !important;\r\n    cursor: pointer;\r\n    font-size: 12px;\r\n    lin" +
                    "e-height: 1.35;\r\n    overflow: visible;\r\n    padding: 0 4px;\r\n    vertical-alig" +
                    "n: top;\r\n    width: auto;\r\n    box-shadow: 1px 1px 3px rgb(116, 116, 116);\r\n    pa" +
                    "dding: 4px 13px;\r\n}\r\n    \r\n.MultiFile-wrap\r\n{\r\n        display: block;\r\n     " +
                    "   width: 0px;\r\n        height: 0px;\r\n}\r\n#newticktext \r\n{\r\n    font-weight: b" +
                    "old; \r\n    height: 100%; \r\n    width: 45px; \r\n    font-size: 12px; \r\n    positio" +
                    "n: fixed; \r\n    left: 10px;\r\n    padding: 3px;\r\n    border-radius: 2px;\r\n}\r\n#ne" +
                    "wticktext .newtickchar \r\n{\r\n    float: left;\r\n    margin-left: 20px;\r\n}\r\n.Mul" +
                    "tiFile-label * \r\n{ \r\n}\r\n.MultiFile-label \r\n{\r\n    min-width: 300px;\r\n    marg" +
                    "in-right: 15px;\r\n    margin-top: 5px;\r\n}\r\n.MultiFile-label span\r\n{\r\n    overflow" +
                    ": hidden;\r\n    text-overflow: ellipsis;\r\n    white-space: nowrap;\r\n    word-wrap" +
                    ": break-word;\r\n}\r\n#file_wrap_list \r\n{\r\n    margin-top: 5px;  \r\n    width: 340px" +
                    ";\r\n}\r\n\r\n#newtickettable2 tr tr td:nth-child(1)\r\n{\r\n    min-width: 80px;\r\n}\r\n\r\n#ne" +
                    "wticketfrm input[type=\'text\']:focus, #newticketfrm textarea:focus, #newticketfrm" +
                    " input[type=\'text\']:hover, #newticketfrm textarea:hover\r\n{\r\n    border: 1px solid" +
                    " #C7E2F1;\r\n    border-top: 1px solid #5794BF;  \r\n}\r\n\r\n    \r\n.nowrap {\r\n    white" +
                    "-space: nowrap;\r\n}\r\n    \r\n#ttype option {\r\n    padding-right: 30px;\r\n}\r\n    \r" +
                    "\n#ttype \r\n{\r\n    min-width: 300px;\r\n    width: 300px;\r\n}\r\n    \r\n#insertemplate" +
                    "span a\r\n{\r\n    display: block;\r\n    float: left;\r\n    background: #F2F2F2; \r\n   " +
                    " padding-top: 5px;\r\n\tcolor:black;\r\n}\r\n    \r\n#selectedccclients li \r\n{\r\n    cur" +
                    "sor: pointer;   \r\n}\r\n    \r\n.newtickettable a {\r\n    color: #000000;\r\n}\r\n    " +
                    "\r\n.fixed {\r\n    position: fixed;\r\n    left:66px;\r\n    width: 919px; \r\n    z-in" +
                    "dex: 89;\r\n}\r\n    \r\n#ui-datepicker-div\r\n{\r\n    z-index : 100 !important;\r\n}\r\n\r\n#" +
                    "selectedsubscribers, #selectedccclients, #selectedclientassets \r\n{\r\n    max-heig" +
                    "ht: 110px;\r\n    overflow-y: auto;\r\n}");
        }
        
        /// <summary>
        /// base.FrameworkInitialize runs first; then the render setup is built and the dependency
        /// list stored by the constructor is attached.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1252864441;
        }
        
        /// <summary>
        /// Simply delegates to Page.ProcessRequest; no request handling is added here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
