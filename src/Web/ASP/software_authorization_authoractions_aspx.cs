/*
 * Backs AuthorActions.aspx with a page that has no controls of its own. It uses UTF-8, no view
 * state and no event validation, and its render step only sends no-cache headers. The Default
 * page's software table requests this page with action=getsoftware, and the markup here writes no
 * body text for that request. The constructor fills the static dependency list once, and
 * FrameworkInitialize builds the tree and registers the list.
 */
#pragma warning disable 1591

namespace ASP
{
    
    
    /// <summary>
    ///software_authorization_authoractions_aspx 的類別
    ///</summary>
    /// <remarks>
    ///* Automatically generated class.
    ///* Do not modify.
    ///</remarks>
    public class software_authorization_authoractions_aspx : global::software_Authorization_AuthorActions, global::System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Shared by all instances. It becomes true after the first constructor call has stored
        /// __fileDependencies.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped list of the markup and code paths. It is null until the first instance
        /// is built and is then registered by every FrameworkInitialize call.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        ///__BuildControlTree method.
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(software_authorization_authoractions_aspx __ctrl) {

            #line 3 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\AuthorActions.aspx"
            // These page settings match the other two pages: UTF-8 output, with view state and
            // event validation both switched off.
            __ctrl.ResponseEncoding = "utf-8";

            #line default
            #line hidden

            #line 1 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\AuthorActions.aspx"
            __ctrl.EnableViewState = false;

            #line default
            #line hidden

            #line 1 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\AuthorActions.aspx"
            __ctrl.EnableEventValidation = false;

            #line default
            #line hidden
            this.InitializeCulture();
            // This delegate is the page's only render step. It sets headers but writes no HTML, so
            // the page's markup adds nothing to the response body.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {

            #line 5 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\AuthorActions.aspx"
            Response.CacheControl = "no-cache";

            #line default
            #line hidden

            #line 6 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\AuthorActions.aspx"
            Response.AddHeader("Pragma", "no-cache");

            #line default
            #line hidden

            #line 7 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\Authorization\AuthorActions.aspx"
            Response.Expires = -1;

            #line default
            #line hidden

        }

        /// <summary>
        ///FrameworkInitialize 方法
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Unlike the ActivexActions and Default pages, this override never calls
            // Request.ValidateInput.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
        }
        
        /// <summary>
        ///GetTypeHashCode 方法
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 5381;
        }
        
        /// <summary>
        ///ProcessRequest 方法
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        ///建構函數
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public software_authorization_authoractions_aspx() {
            this.AppRelativeVirtualPath = "~/Software/Authorization/AuthorActions.aspx";
            // Only the first construction builds the dependency list; later instances reuse the
            // static object.
            if ((global::ASP.software_authorization_authoractions_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/Software/Authorization/AuthorActions.aspx";
                dependencies[1] = "~/Software/Authorization/AuthorActions.aspx.cs";
                global::ASP.software_authorization_authoractions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.software_authorization_authoractions_aspx.@__initialized = true;
            }
        }
    }
}

#pragma warning restore 1591
