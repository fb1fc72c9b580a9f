/*
 * Serves a small entry form for Active-X GUIDs, made of a GUID box and a Remark box inside Form1,
 * when a request's action value is frmaddactivex. The constructor fills the shared dependency list
 * once. FrameworkInitialize then builds the control tree, registers those dependencies and turns
 * on input validation, so the base class's Page_Load code can use the guid, remark and Form1
 * fields. Output goes through a render delegate, which writes the form only when it decides to.
 * Every other request gets only the no-cache headers and no markup from this page.
 */
#pragma warning disable 1591

namespace ASP
{
    
    
    /// <summary>
    ///software_authorization_activexactions_aspx 的類別
    ///</summary>
    /// <remarks>
    ///* Automatically generated class.
    ///* Do not modify.
    ///</remarks>
    public class software_authorization_activexactions_aspx : global::software_ActiveX_ActivexActions, global::System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Shared by all instances. It is set to true once the constructor has computed
        /// __fileDependencies, so later instances skip rebuilding that list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built from the two paths in the constructor, and
        /// FrameworkInitialize registers it on each instance. It stays null until the first
        /// instance is constructed.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        ///__BuildControlguid method.
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlguid() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            // The box is stored in the inherited guid field before any property is set, so code in
            // the base class can read it through that field.
            this.@guid = @__ctrl;
            // The style sheet skin is applied first, so the CssClass, ID and style set below
            // override any skin values.
            @__ctrl.ApplyStyleSheetSkin(this);

            #line 4 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"
            // The Default page marks the guid cell of its edittblSafeguid table with the same
            // required class.
            @__ctrl.CssClass = "required";

            #line default
            #line hidden

            #line 4 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"
            // Form1 is an HtmlForm, which is not a naming container, so the ID guid is also the
            // name the box's value is posted under.
            @__ctrl.ID = "guid";

            #line default
            #line hidden
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:260px;");
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControlremark method.
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlremark() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            // The box is kept in the inherited remark field for the base class's code.
            this.@remark = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);

            #line 5 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"
            @__ctrl.ID = "remark";

            #line default
            #line hidden

            #line 5 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:260px;");

            #line default
            #line hidden

            #line 5 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"
            // Unlike the guid box, this box is not marked required; its only class is
            // nospecialsigns.
            @__ctrl.CssClass = "nospecialsigns";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        ///__BuildControlForm1 method.
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlForm1() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.@Form1 = @__ctrl;

            #line 2 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"
            @__ctrl.ID = "Form1";

            #line default
            #line hidden

            #line 2 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // Children are appended in order through the parser accessor, and they render in that
            // order: GUID label, guid box, line break and Remark label, remark box, trailing
            // whitespace.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n       \r\n       <label style=\"width:100px;\">Active-X GUID:</label>\r\n       "));
            global::System.Web.UI.WebControls.TextBox @__ctrl1;
            @__ctrl1 = this.__BuildControlguid();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n       <br class=\"clear\"/>\r\n       <label style=\"width:100px;\">Remark:</labe" +
                        "l>\r\n       "));
            global::System.Web.UI.WebControls.TextBox @__ctrl2;
            @__ctrl2 = this.__BuildControlremark();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n   "));
            return @__ctrl;
        }

        /// <summary>
        ///__BuildControlTree method.
        ///</summary>
        /// <remarks>
        ///* Automatically generated method.
        ///* Do not modify.
        ///</remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(software_authorization_activexactions_aspx __ctrl) {

            #line 3 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"
            // The page runs with UTF-8 responses, no view state and no event validation, so
            // postbacks are not matched against values registered at render time.
            __ctrl.ResponseEncoding = "utf-8";

            #line default
            #line hidden

            #line 1 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"
            __ctrl.EnableViewState = false;

            #line default
            #line hidden

            #line 1 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"
            __ctrl.EnableEventValidation = false;

            #line default
            #line hidden
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            // Form1 becomes the page's first and only parsed child, which is why the render
            // delegate can fetch it as Controls[0]. Adding another child ahead of it would shift
            // that index.
            @__ctrl1 = this.__BuildControlForm1();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            // Once this delegate is set, the page renders its children only through
            // __Render__control1 and not through the default child rendering.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Sets three no-cache headers on every request, then renders Form1 only on a first,
        /// non-postback request whose action equals frmaddactivex exactly. The == check is
        /// case-sensitive, so action=frmAddActivex produces no markup.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {

            #line 6 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"
            Response.CacheControl = "no-cache";

            #line default
            #line hidden

            #line 7 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"
            Response.AddHeader("Pragma", "no-cache");

            #line default
            #line hidden

            #line 8 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"
            Response.Expires = -1;

            #line default
            #line hidden

            #line 9 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"

            if (!IsPostBack) {
                // Request[...] searches the query string, then form, cookies and server variables.
                // The Default page's link ActivexActions.aspx?action=frmaddactivex matches through
                // the query string. An absent key gives null, which fails the comparison.
                if (Request["action"] == "frmaddactivex") {
            
            #line default
            #line hidden
             // Controls[0] is the Form1 added in __BuildControlTree, and rendering it writes the
             // labels and both text boxes.
             parameterContainer.Controls[0].RenderControl(__w); 
            #line 1 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"
             __w.Write("\r\n");

            #line default
            #line hidden
            
            #line 12 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"
            }
            }

            #line 14 "C:\FentaTroLocal\FentaTro Local\HostableWebCore\admin\Software\ActiveX\ActivexActions.aspx"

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
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // Turns on request validation for the form, query string and cookie collections. Later
            // reads, such as Request["action"] in the render delegate, are checked, and
            // markup-like input throws HttpRequestValidationException.
            this.Request.ValidateInput();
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
            return -558735442;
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
        public software_authorization_activexactions_aspx() {
            this.AppRelativeVirtualPath = "~/Software/Authorization/ActivexActions.aspx";
            // The static flag means only the first construction builds the two-entry list of
            // markup and code paths; later instances reuse the stored object.
            if ((global::ASP.software_authorization_activexactions_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/Software/Authorization/ActivexActions.aspx";
                dependencies[1] = "~/Software/Authorization/ActivexActions.aspx.cs";
                global::ASP.software_authorization_activexactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.software_authorization_activexactions_aspx.@__initialized = true;
            }
        }
    }
}

#pragma warning restore 1591
