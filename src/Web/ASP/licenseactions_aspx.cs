#pragma warning disable 1591

namespace ASP
{
    using LS;
    using System.Collections.Concurrent;
    using System.Web;
    using System.Web.Security;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Newtonsoft.Json;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.PageBuildProvider", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Web.UI.FileLevelControlBuilderAttribute(typeof(global::System.Web.UI.PageParserFilter))]
    public class licenseactions_aspx : global::licenseActions, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public licenseactions_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/licenseActions.aspx";
            if ((global::ASP.licenseactions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/licenseActions.aspx";
                dependencies[1] = "~/licenseActions.aspx.cs";
                global::ASP.licenseactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.licenseactions_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.licenseactions_aspx @__ctrl) {
            this.InitializeCulture();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.licenseactions_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 5381;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
