/*
 * Serves ~/fullcalendar/fullcalendar.js.aspx as a UTF-8 JavaScript response with view state and
 * event validation turned off. The constructor records the page's own file as its dependency once,
 * guarded by a static flag. The control-tree builder sets the response type, encoding and culture,
 * then hands output to a render delegate.
 */
namespace ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    public partial class fullcalendar_fullcalendar_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances; set after the first constructor stores the dependency list, so
        /// later instances skip that work.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped form of the one-entry dependency list built in the constructor.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public fullcalendar_fullcalendar_js_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/fullcalendar/fullcalendar.js.aspx";
            if ((global::ASP.fullcalendar_fullcalendar_js_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/fullcalendar/fullcalendar.js.aspx";
                global::ASP.fullcalendar_fullcalendar_js_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.fullcalendar_fullcalendar_js_aspx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast throws InvalidCastException if the context profile is not a
                // DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected override bool SupportAutoEvents {
            get {
                // Returning false means handlers such as Page_Load are not wired up by name.
                return false;
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.fullcalendar_fullcalendar_js_aspx @__ctrl) {
            // The text/javascript content type makes browsers treat the output as script rather
            // than HTML.
            @__ctrl.ContentType = "text/javascript";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Runs before the render delegate is attached, so the culture is in place before any
            // output.
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
    }
}
#pragma warning restore 1591
