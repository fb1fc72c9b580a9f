/*
 * Embeds a custom asset page. Using asset.master, it puts a script and style block into the
 * assethead region and an iframe into the assetdetail region. The iframe loads CustomAssetPage/
 * under the path prefix with the current AssetID as its query value. The head script keeps the
 * iframe's height tied to the browser window, and the AssetID from the request is the only request
 * data used.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using LS;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class customassetpage_aspx : global::CustomAssetPage, global::System.Web.IHttpHandler {
        
        #region Fields and Constructors
        
        /// <summary>
        /// The first constructor call sets this flag, and every later instance reuses the stored
        /// dependency list.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public customassetpage_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/CustomAssetPage.aspx";
            if ((global::ASP.customassetpage_aspx.@__initialized == false)) {
                dependencies = new string[6];
                dependencies[0] = "~/CustomAssetPage.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                // Unlike on the other asset pages, the code-behind source is listed last among the
                // six entries.
                dependencies[5] = "~/CustomAssetPage.aspx.cs";
                global::ASP.customassetpage_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.customassetpage_aspx.@__initialized = true;
            }
        }
        #endregion
        
        #region Control Tree Construction
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control1(global::System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            // On every window resize, the iframe height is set to the window height minus 157
            // pixels, so a 900 px window gives 743 px. Triggering resize once on document ready
            // applies the size at load, replacing the CSS height of 100%.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n " +
                        "           $(window).trigger(\'resize\');\r\n        });\r\n        $(window).resize(f" +
                        "unction () {\r\n            $(\'#CustomPageIframe\').css({ \'height\': (parseInt($(wind" +
                        "ow).height()) - 157) + \'px\' });\r\n        });\r\n    </script>\r\n    <style type=\"tex" +
                        "t/css\">\r\n        #CustomPageIframe {\r\n            width: 100%;\r\n            height:" +
                        " 100%;\r\n            border: none;\r\n            padding: 0px;\r\n            margin: 0" +
                        "px;\r\n        }\r\n    </style>\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control4(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control4));
        }
        
        private void @__Render__control4(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <iframe id=\"CustomPageIframe\" src=\"");
@__w.Write(LS.General.PathPrefix());
            @__w.Write("CustomAssetPage/?AssetID=");
// AssetID is HTML-encoded, so quotes and angle brackets are written as entities inside the src
// attribute. An absent AssetID leaves the query value empty.
@__w.Write(System.Web.HttpUtility.HtmlEncode(Request["AssetID"])); 
            @__w.Write("\">\r\n    </iframe>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(customassetpage_aspx @__ctrl) {
            // The title is blanked, and no view state or event validation setting is made here, so
            // those keep whatever the base page sets.
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/asset.master";
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control4)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        #endregion

        #region Attributes
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void @FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.customassetpage_aspx.@__fileDependencies);
            // Marks the request collections for validation, so the AssetID read during rendering
            // is checked when first accessed.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 327313244;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        #endregion
    }
}
