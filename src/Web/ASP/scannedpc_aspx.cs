#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.PageBuildProvider", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Web.UI.FileLevelControlBuilderAttribute(typeof(global::System.Web.UI.PageParserFilter))]
    public class scannedpc_aspx : global::System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scannedpc_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/scannedpc.aspx";
            if ((global::ASP.scannedpc_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/scannedpc.aspx";
                global::ASP.scannedpc_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.scannedpc_aspx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.scannedpc_aspx @__ctrl) {
            @__ctrl.ContentType = "text/html";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetView);
            @__w.Write("\r\n<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"sml\">\r\n    ");
            
            #line 167 "e:\publish\SearchPC.aspx"
 DataTable lastScans = LS.DB.ExecuteObject("web50lastscancomp", true, LS.DB.NewDBParameter("@comp", Request["AssetID"]));
    int i = 0;

#line default
#line hidden
            @__w.Write("\r\n    <tr>\r\n        <td class=\"tblcell\">&nbsp;\r\n            \r\n        </td>\r\n        " +
                    "<td align=\"left\" class=\"tblcell\">\r\n            <b>Scan item</b>\r\n        </td>\r\n " +
                    "       <td align=\"left\" class=\"tblcell\">\r\n            <b>Wait time (days)</b>\r\n      " +
                    "  </td>\r\n        <td align=\"left\" class=\"tblcell\">\r\n            <b>Last scanned</b" +
                    ">\r\n        </td>\r\n        <td align=\"left\" class=\"tblcell\">\r\n            <b>Time (" +
                    "min.)</b>\r\n        </td>\r\n    </tr>\r\n    ");
            
            #line 182 "e:\publish\SearchPC.aspx"
 foreach (DataRow row in lastScans.Rows)
    {

#line default
#line hidden
            @__w.Write("\r\n    <tr>\r\n        <td width=\"16\" align=\"center\" valign=\"middle\">\r\n            ");
            
            #line 186 "e:\publish\SearchPC.aspx"
             if (Convert.ToString(row["Lasttime"]) == "")
            {

#line default
#line hidden
            @__w.Write("\r\n            <img src=\"");
            
            #line 188 "e:\publish\SearchPC.aspx"
                @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("images/nok.png\" />\r\n            ");
            
            #line 189 "e:\publish\SearchPC.aspx"
            }
            else
            {

#line default
#line hidden
            @__w.Write("\r\n            <img src=\"");
            
            #line 192 "e:\publish\SearchPC.aspx"
                @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("images/clock.png\" />\r\n            ");
            
            #line 193 "e:\publish\SearchPC.aspx"
            }

#line default
#line hidden
            @__w.Write("\r\n        </td>\r\n        <td align=\"left\">\r\n            ");
            
            #line 196 "e:\publish\SearchPC.aspx"
       @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.MakeTextok(row["CFGname"])));

#line default
#line hidden
            @__w.Write("&nbsp;\r\n        </td>\r\n        <td align=\"right\">\r\n            ");
            
            #line 199 "e:\publish\SearchPC.aspx"
       @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Waitdays"]));

#line default
#line hidden
            @__w.Write("&nbsp;\r\n        </td>\r\n        <td align=\"right\">\r\n            ");
            
            #line 202 "e:\publish\SearchPC.aspx"
             try{@__w.Write(System.Web.HttpUtility.HtmlEncode(row["lasttime"])); @__w.Write("&nbsp;\r\n            ");} catch {@__w.Write("\r\n            &nbsp;\r\n            ");}

#line default
#line hidden
            @__w.Write("\r\n        </td>\r\n        <td align=\"right\">\r\n            ");
            
            #line 204 "e:\publish\SearchPC.aspx"
             try{@__w.Write(Convert.ToDouble(row["Scantime"]).ToString("N2")); @__w.Write("\r\n            ");} catch {@__w.Write("\r\n            &nbsp;\r\n            ");}

#line default
#line hidden
            @__w.Write("\r\n        </td>\r\n    </tr>\r\n    ");
            
            #line 206 "e:\publish\SearchPC.aspx"
 i++;
    }

#line default
#line hidden
            @__w.Write("\r\n</table>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.scannedpc_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -950543551;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
