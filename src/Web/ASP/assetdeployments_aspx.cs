/*
 * Serves the asset deployments page. It binds the page to asset.master and fills that master's
 * assetdetail region with a table of deployment log rows. The constructor stores the file
 * dependency list once in static fields, and FrameworkInitialize builds the control tree and
 * attaches that list. Row data comes from the inherited Deployments table, which the base class's
 * Page_Load fills. Rendering writes one table line per row and colours failed rows red.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using LS;
    using LS.CF;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class assetdeployments_aspx : global::AssetDeployments_CodeBehind, global::System.Web.IHttpHandler {
        
        #region Fields and Constructors
        
        /// <summary>
        /// This flag is shared by every instance in the AppDomain. The first constructor call
        /// builds the dependency list and sets the flag, so later instances reuse
        /// __fileDependencies instead of rebuilding it.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public assetdeployments_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/AssetDeployments.aspx";
            if ((global::ASP.assetdeployments_aspx.@__initialized == false)) {
                // The six entries are the page markup, its code-behind source, asset.master and
                // main.master with their sources. A change to any of them is tied to this page
                // through the wrapped dependency list.
                dependencies = new string[6];
                dependencies[0] = "~/AssetDeployments.aspx";
                dependencies[1] = "~/AssetDeployments.aspx.cs";
                dependencies[2] = "~/asset.master";
                dependencies[3] = "~/asset.master.cs";
                dependencies[4] = "~/main.master";
                dependencies[5] = "~/main.master.cs";
                global::ASP.assetdeployments_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.assetdeployments_aspx.@__initialized = true;
            }
        }
        #endregion
        
        #region Control Tree Construction
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control4(global::System.Web.UI.Control @__ctrl) {
            // The template adds no child controls. Its whole output comes from __Render__control4,
            // which runs when the content control renders.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control4));
        }
        
        private void @__Render__control4(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // The script hides the table when it holds only the header row, for example when
            // Deployments has zero rows and the loop below writes no tr elements. The first and
            // last header cells are blank to line up with the icon cell and the empty trailing
            // cell of each row.
            @__w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            if ($(\"#d" +
                    "eploymentstable tr\").length == 1) $(\"#deploymentstable\").hide();\r\n        });\r\n    <" +
                    "/script>\r\n    <div id=\"content\">\r\n        <table border=\"0\" cellpadding=\"2\" width=\"" +
                    "100%\" cellspacing=\"0\" class=\"sortable\" id=\"deploymentstable\">\r\n            <tr>\r\n  " +
                    "              <td class=\"tblcell sorttable_nosort\" style=\"white-space: nowrap\"></td>\r\n " +
                    "               <td class=\"tblcell\" style=\"white-space: nowrap\">Log Date</td>\r\n          " +
                    "      <td class=\"tblcell\" style=\"white-space: nowrap\">Package</td>\r\n               " +
                    " <td class=\"tblcell\" style=\"white-space: nowrap\">Triggered By</td>\r\n                <td cla" +
                    "ss=\"tblcell\">Message</td>\r\n                <td class=\"tblcell\" style=\"white-space: nowra" +
                    "p\">Last Step</td>\r\n                <td class=\"tblcell\" style=\"white-space: nowrap\">Return" +
                    "</td>\r\n                <td class=\"tblcell\" style=\"white-space: nowrap\">Server Name</td>" +
                    "\r\n                <td class=\"tblcell\" style=\"white-space: nowrap\">Deployer Version</t" +
                    "d>\r\n                <td class=\"tblcell\" style=\"white-space: nowrap\"></td>\r\n          " +
                    "  </tr>\r\n            ");
             // The loop writes one tr per DataRow, in the table's own order. Every column read by
             // name below must exist in Deployments, or the indexer throws.
             foreach (DataRow r in Deployments.Rows) { 
            @__w.Write("\r\n                    <tr ");
 // Success is read through its string form: a true value prints as "True" and parses back. A
 // DBNull value becomes an empty string, so bool.Parse throws a FormatException and the render
 // stops.
 if (!bool.Parse(r["Success"].ToString())) { 
                            this.Response.Write("style='color:red'");
 } 
            @__w.Write(">\r\n                        <td class=\"stippel\"><img ");
 // The same parse picks the icon: tick.png for success, minus.png for failure, with the failure
 // icon drawn narrower.
 if (bool.Parse(r["Success"].ToString())) { 
                                this.Response.Write("src='images/tick.png' style='margin: auto; display: block; width: 14px'");
 } else { 
                                this.Response.Write("src='images/minus.png' style='margin: auto; display: block; width: 10px;'");
 } 
            @__w.Write("/></td>\r\n                        <td class=\"lef\" style=\"white-space: nowrap\"><span>");
                                // Added must hold a DateTime, or the cast throws. It is formatted
                                // with the current user's DateTimeFormat string.
                                @__w.Write(((DateTime)r["Added"]).ToString(LS.User.Current().DateTimeFormat)); 
            @__w.Write("</span></td>\r\n                        <td class=\"lef\" style=\"white-space: nowrap\"><" +
                    "a href=\"");
@__w.Write(LS.General.PathPrefix());
            @__w.Write("deployment/default.aspx?packageID=");
@__w.Write(r["PackageID"]); 
            @__w.Write("\" class=\"darkBlueText\"><span>");
// Text columns go through HtmlEncode, so markup in names, messages or versions is written as
// entities. A DBNull value encodes to an empty string.
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["PackageName"])); 
            @__w.Write("</span></a></td>\r\n                        <td class=\"lef\" style=\"white-space: no" +
                    "wrap\"><span>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["Executor"])); 
            @__w.Write("</span></td>\r\n                        <td class=\"lef\" ><span>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["Errormessage"])); 
            @__w.Write("</span></td>\r\n                        <td class=\"lef\" style=\"white-space: no" +
                    "wrap\"><span>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["LastStep"])); 
            @__w.Write("</span></td>\r\n                        <td class=\"lef\" style=\"white-space: no" +
                    "wrap\"><span>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["Errorcode"])); 
            @__w.Write("</span></td>\r\n                        <td class=\"lef\" style=\"white-space: no" +
                    "wrap\"><span>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["ServerName"])); 
            @__w.Write("</span></td>\r\n                        <td class=\"lef\" style=\"white-space: no" +
                    "wrap\"><span>");
@__w.Write(System.Web.HttpUtility.HtmlEncode(r["Version"])); 
            @__w.Write("</span></td>\r\n                        <td class=\"lef\"></td>\r\n               " +
                    "     </tr>\r\n            ");
             } 
            @__w.Write("\r\n        </table>    \r\n    </div>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(assetdeployments_aspx @__ctrl) {
            // These settings bind the page to asset.master and turn off view state and event
            // validation, so no postback state is carried. The compiled template then goes into
            // the master's assetdetail placeholder.
            @__ctrl.MasterPageFile = "asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control4)));
        }
        #endregion

        #region Attributes
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void @FrameworkInitialize() {
            // Base setup runs first and the control tree second, so the master page file and
            // content template are set before later life-cycle steps read them. The shared
            // dependency list is then attached to this instance.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.assetdeployments_aspx.@__fileDependencies);
            // Marks the request collections for validation, so form, query string and cookie
            // values are checked when the page first reads them.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1156338546;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        #endregion
    }
}
