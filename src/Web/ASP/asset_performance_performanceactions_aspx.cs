/*
 * Serves PerformanceActions.aspx as a page with no markup of its own. The constructor registers
 * the page and its code file as dependencies once per process, and FrameworkInitialize sets the
 * culture, attaches that list and turns on request validation, leaving all response content to the
 * Asset_Performance_PerformanceActions base class.
 */
namespace ASP {
    using System;
    using System.Web;
    
    
    public class asset_performance_performanceactions_aspx : global::Asset_Performance_PerformanceActions, System.Web.IHttpHandler {
        [System.Diagnostics.DebuggerNonUserCode()]
        public asset_performance_performanceactions_aspx() {
            this.AppRelativeVirtualPath = "~/Asset/Performance/PerformanceActions.aspx";
            // Built by the first instance only; later ones reuse the static list.
            if ((global::ASP.asset_performance_performanceactions_aspx.@__initialized == false)) {
                System.String[] dependencies;
                dependencies = new System.String[2];
                dependencies[0] = "~/Asset/Performance/PerformanceActions.aspx";
                dependencies[1] = "~/Asset/Performance/PerformanceActions.aspx.cs";
                global::ASP.asset_performance_performanceactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.asset_performance_performanceactions_aspx.@__initialized = true;
            }
        }
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.asset_performance_performanceactions_aspx @__ctrl) {
            // Neither child controls nor a render delegate are added, so nothing is written beyond
            // what the base class produces.
            this.InitializeCulture();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Validation is enabled after the dependencies are attached and covers request values
            // read later.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 5381;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
