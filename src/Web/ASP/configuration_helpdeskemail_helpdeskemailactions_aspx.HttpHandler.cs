/*
 * Defines a request handler that extends the HelpdeskEmailActions page class. On initialization it
 * adds control-tree construction and file-dependency registration, and it leaves request
 * processing to the base page.
 */
namespace ASP
{
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;


    public partial class @configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, System.Web.IHttpHandler {

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first so that the control tree is built on an already
            // initialized page. The file dependencies are registered after that.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            base.AddWrappedFileDependencies(@__fileDependencies);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1892528738;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Adds no behaviour of its own, so all request handling is done by the base page.
            base.ProcessRequest(context);
        }
    }
}
