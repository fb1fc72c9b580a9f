/*
 * Page class for TicketTransferActions, with no master page, templates or markup of its own. The
 * constructor stores its two-file dependency list once per application domain. FrameworkInitialize
 * sets the encoding, turns off view state and event validation, initializes the culture, attaches
 * the dependencies and enables request validation. ProcessRequest then runs the page lifecycle,
 * and the only work in that lifecycle is the permission check in the base class's Page_Load.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    using System.Web.Profile;
    using System.Web.SessionState;

    public class configuration_tickettransfer_tickettransferactions_aspx : global::configuration_TicketTransfer_TicketTransferActions, System.Web.IHttpHandler {
        /// <summary>
        /// Static flag shared by all instances; once set, later constructors skip rebuilding the
        /// dependency list.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_tickettransfer_tickettransferactions_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/TicketTransfer/TicketTransferActions.aspx";
            if ((global::ASP.configuration_tickettransfer_tickettransferactions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/TicketTransfer/TicketTransferActions.aspx";
                dependencies[1] = "~/configuration/TicketTransfer/TicketTransferActions.aspx.cs";
                global::ASP.configuration_tickettransfer_tickettransferactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_tickettransfer_tickettransferactions_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.configuration_tickettransfer_tickettransferactions_aspx @__ctrl) {
            // No controls or content templates are added here, so this page writes no markup of
            // its own.
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_tickettransfer_tickettransferactions_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 5381;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Runs the standard Page lifecycle, which includes the base Page_Load permission
            // check.
            base.ProcessRequest(context);
        }
    }
}
