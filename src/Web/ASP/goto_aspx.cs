/*
 * Defines the page handler for goto.aspx on top of Gotopage. The constructor records the page's
 * virtual path and, once per application domain, a two-file dependency list. FrameworkInitialize
 * then sets up the response and attaches that list. No render delegate or child controls are added
 * here.
 */
namespace ASP {
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    public class goto_aspx : global::Gotopage, System.Web.IHttpHandler {
        
        private static bool __intialized;
        
        private static object __fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public goto_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/goto.aspx";
            if ((global::ASP.goto_aspx.__intialized == false)) {
                // Both the markup file and its code-behind file are listed, and the static flag
                // makes later instances reuse the stored list.
                dependencies = new string[2];
                dependencies[0] = "~/goto.aspx";
                dependencies[1] = "~/goto.aspx.cs";
                global::ASP.goto_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.goto_aspx.__intialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.goto_aspx __ctrl) {
            // Responses are sent as UTF-8, and view state and event validation are turned off for
            // this page before culture initialization runs.
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.goto_aspx.__fileDependencies);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 5381;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
