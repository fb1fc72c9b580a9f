/*
 * Renders the "New ticket" dashboard widget. Each render first checks site access, and redirects a
 * user who has neither read access nor agent status. For everyone else it writes a script that
 * sets the widget's title in the top-level window, followed by a single button linking to the
 * helpdesk new-ticket page. The constructor builds the file-dependency list once into static
 * fields shared by all instances. FrameworkInitialize then applies that list to each instance,
 * sets response options and installs the render method that produces all of the output.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;

namespace ASP {
    /// <summary>
    /// Handles requests for the widget page directly and declares read-only session access, so
    /// session values can be read during the request but it takes no session write lock.
    /// </summary>
    public class widgets_newticket_aspx : LS.BaseControl, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

        /// <summary>
        /// Becomes true after the first constructor call, so later instances reuse the cached
        /// dependency list instead of building it again.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the wrapped dependency list built once from this page's own virtual path; every
        /// instance adds it in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_newticket_aspx() {
            string[] dependencies;
            base.AppRelativeVirtualPath = "~/Widgets/NewTicket.aspx";
            if ((global::ASP.widgets_newticket_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/Widgets/NewTicket.aspx";
                global::ASP.widgets_newticket_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.widgets_newticket_aspx.@__initialized = true;
            }
        }

        protected new System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)Context.Profile;
            }
        }

        protected new global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.widgets_newticket_aspx @__ctrl) {
            // View state and event validation are switched off for this widget; the output is
            // written entirely by the render method installed below.
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            LS.General.CheckWebsiteAccess();
            // Both tests must fail for the redirect: a user with ReadAccess, or any agent, sees
            // the widget.
            if (!LS.User.Current().IsInRole(LS.Enums.Permission.ReadAccess) && !LS.User.Current().IsAgent()) {
                // Response.Redirect with only a URL ends the response, so none of the HTML written
                // below reaches a user who is redirected here.
                base.Response.Redirect(LS.General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + LS.Models.WebUser.GetPermissionDescription(LS.Enums.Permission.ReadAccess) + "%20or%20Agent%20Permissions");
            }
            @__w.Write("\r\n<script type=\"text/javascript\">\r\n\r\n    $(document).ready(function () {\r\n        $(\'#WTitle");
            // TabControlID is appended to the element id so that the script changes only this
            // widget instance's title element, which it looks up in window.top.document.
            @__w.Write(TabControlID);
            @__w.Write("\', window.top.document).text(\'");
            // Js encoding is used here because the translated text ends up inside a single-quoted
            // JavaScript string; the label further down uses Html encoding instead.
            @__w.Write(LS.Tr.Do("New ticket", LS.Tr.TranslationEncoding.Js));
            @__w.Write("\');\r\n    });\r\n    \r\n</script>\r\n<div class=\"dragbox-content\">\r\n    <div id=\"defnewtick\">\r\n        <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/NewTicket.aspx?tid=-5\" class=\"btn\" style=\"width: 94%;\"><span style=\"float: left; margin-left: 18px; margin-top: 5px;\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/starnew.png\" width=\"48\" height=\"48\"/></span><span style=\"font-size: 16px; float: left; padding-bottom: 5px; margin-left: 5px; margin-top: 10px;\">");
            @__w.Write(LS.Tr.Do("New ticket", LS.Tr.TranslationEncoding.Html));
            @__w.Write("</span></a>\r\n    </div>\r\n</div>");
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base setup runs first; the control tree, this page's dependencies and request
            // input validation are then applied in that order.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.widgets_newticket_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -957128423;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
