/*
 * Serves the helpdesk actions page as an ASP.NET HTTP handler, building its control tree at
 * initialization and handing each request unchanged to the base page.
 */
namespace ASP {
    
    
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            __BuildControlTree(this);
            base.AddWrappedFileDependencies(__fileDependencies);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant, so every instance reports the same type hash.
            return -1830814352;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
