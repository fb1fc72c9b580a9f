/*
 * Serves the main layout stylesheet as an ASP.NET page whose render step writes CSS text. It
 * follows the same setup as the help desk stylesheet page. The first instance stores a dependency
 * on its own virtual path in static fields. FrameworkInitialize then applies the page settings and
 * installs __Render__control1, which sets a text/css type and a seven-day cache lifetime. Unlike
 * that page, this CSS has no per-request branches; its only computed part is an image URL prefixed
 * by LS.General.PathPrefix().
 */
namespace ASP {
    using System;
    using System.Web.Profile;
    
    
    public class css_main_master_css_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// A static flag shared across instances, so only the first construction builds the
        /// dependency list.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// The stored dependency list that FrameworkInitialize attaches on every request.
        /// </summary>
        private static object __fileDependencies;
        
        public css_main_master_css_aspx() {
            this.AppRelativeVirtualPath = "~/css/main.master.css.aspx";
            if ((__initialized == false)) {
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/css/main.master.css.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }
        
        protected DefaultProfile Profile {
            get {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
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
        
        private void __BuildControlTree(css_main_master_css_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Apart from the path prefix the output is fixed, so every request that gets the same
        /// prefix receives identical CSS.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // U+FEFF is the byte order mark character. Under the UTF-8 response encoding, each
            // write of it produces the bytes EF BB BF ahead of the CSS.
            __w.Write("\uFEFF");
            __w.Write("\uFEFF\r\n");
            
#line 1 "css/main.master.css.aspx"
 System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css");
	// 10080 minutes / 1440 = 7, a seven-day client cache lifetime.
	Response.Expires = 10080;

            
            #line default
            #line hidden
__w.Write("\r\n\r\n\r\n.grtop {height: 71px;}\r\n.grtop {height: 71px;}\r\n#Maincontent {margin-top: 71px;}\r\n#navLeft {top:78px;}\r\n#userdetailsdiv {top: 43px;}\r\n.navmenu .stippel {white-space: nowrap;}\r\n.lb-close img {display: none;}\r\n#userdetails \r\n{\r\n    margin-left: 5px; \r\n    margin-top: -5px; \r\n    float: left; \r\n    padding: 2px 7px; \r\n    background: #535353;\r\n    border-color: #333333;\r\n    text-shadow: none;\r\n}\r\n        \r\n#userdetails span \r\n{\r\n    color: #98BCDA;   \r\n}\r\n        \r\n#userdetails:hover \r\n{\r\n    background: #575757;\r\n}   \r\n.notificationhistoryid \r\n{\r\n    display: none;   \r\n}\r\n#mainlsmenu li\r\n{\r\n    float: left;\r\n}\r\n.snoozeselect option {\r\n    margin-left: 3px;\r\n    padding: 0px;\r\n}\r\n.notificationtitle {\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n    white-space: nowrap;\r\n    width: 395px;\r\n    word-break: break-all;\r\n    float: left;\r\n}\r\n        \r\n.kbmenudot {\r\n    float: left;\r\n    position: absolute;\r\n    top: -5px;\r\n    font-size: 6px;\r\n    width: 7px;\r\n    height: 7px;\r\n    border-radius: 5px;\r\n}\r\n        \r\n#serverlogstbl, #serveroptionstbl, #scanningtargetstbl, #assetradartbl, #assetradarlogtbl, #Emailalertstbl {\r\n    display: none;\r\n    left: -999px;\r\n    position: fixed;\r\n    background: url(\"");
            
#line 85 "css/main.master.css.aspx"
 // The prefix is written directly before images/transparantgr.png inside url("..."), forming the
 // background image path shared by the server log, option, scanning, asset and alert tables.
 __w.Write(LS.General.PathPrefix()); 
            
            #line default
            #line hidden
__w.Write("images/transparantgr.png\") repeat scroll left top;\r\n    border: 0 none;\r\n    padding-left: 3px;\r\n}\r\n.serverlogstblright, .Emailalertstblright\r\n{\r\n    padding: 5px 5px 5px 0px;\r\n    border-top-right-radius: 5px;\r\n    border-bottom-right-radius: 5px;\r\n}\r\n.serverlogstblleft, .Emailalertstblleft {\r\n    padding: 5px 0px 5px 5px;\r\n    border-top-left-radius: 5px;\r\n    border-bottom-left-radius: 5px;\r\n}\r\n.serveroptionsmenuitem, .serverlogmenuitem, .scanningtargetsmenuitem, .assetradarmenuitem, .assetradarlogmenuitem, .Emailalertsmenuitem {\r\n    position: relative;\r\n}\r\n#emailservererrorsdiv span {\r\n    min-width: 400px;\r\n}\r\n#assetprospectortbl > table, #assetprospectorlogtbl > table, #scanningtargetstbl > table {\r\n    float: left;\r\n}");
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Same order as the help desk page: base setup first, then the control tree with its
        /// render delegate, then the stored dependencies.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
        }
        
        /// <summary>
        /// A fixed constant for this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 369184611;
        }
        
        /// <summary>
        /// Passes the call straight to Page.ProcessRequest, which leads to __Render__control1.
        /// </summary>
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
