/*
 * Renders an asset's installed software from SCCM data as a nested HTML table, reading
 * sccmAssetInfo from the base class. The constructor caches the page's file dependencies once per
 * type. FrameworkInitialize attaches one render delegate, registers those dependencies and enables
 * input validation. The render method writes a titled header and then one row per entry in
 * sccmAssetInfo.SccmSoftwares. Each row holds a web search link, name, version, publisher, install
 * date in the current user's format and the 64-bit value, with even rows shaded. The __ASP factory
 * class then provides parameterless creators for this page and four sibling pages in the same
 * folder.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    ///asset_sccm_summarysections_sccmsoftware_aspx 的类
    ///</summary>
    ///<remarks>
    ///此类仅在应用程序运行时自动生成。它不应被直接修改。
    ///</remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class asset_sccm_summarysections_sccmsoftware_aspx : global::Asset_SCCM_SummarySections_sccmsoftware, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time build of the shared dependency list; once set, later instances skip
        /// the build.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list, built once and reused by every instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_sccm_summarysections_sccmsoftware_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Asset/SCCM/SummarySections/sccmsoftware.aspx";
            // There is no lock, so concurrent first instances may each build and store the list,
            // and the last store wins.
            if ((ASP.asset_sccm_summarysections_sccmsoftware_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Asset/SCCM/SummarySections/sccmsoftware.aspx";
                dependencies[1] = "~/Asset/SCCM/SummarySections/SccmSoftware.aspx.cs";
                ASP.asset_sccm_summarysections_sccmsoftware_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.asset_sccm_summarysections_sccmsoftware_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(asset_sccm_summarysections_sccmsoftware_aspx @__ctrl) {
            this.InitializeCulture();
            // All output comes from this delegate; the page builds no child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the header and title before the loop. If sccmAssetInfo or its SccmSoftwares list
        /// is null, the loop throws after that header has already gone to the writer.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n\r\n<table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" id" +
                    "=\"softtbl\">\r\n    <tr>\r\n        <td width=\"50%\" valign=\"middle\" class=\"comp" +
                    "menu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-sp" +
                    "ace: nowrap;\"><strong><span class=\"stippel\"><img src=\"");
            
            #line 19 "C:\Ralvorix\Asset\SCCM\SummarySections\sccmsoftware.aspx"
                                                                            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/software.png\" hspace=\"1\" align=\"absbottom\" /></span>Installed software </strong></td>\r\n" +
                    "    </tr>\r\n    <td valign=\"top\">\r\n        <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n\r\n" +
                    "            <tr>\r\n                <td valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n" +
                    "                <td valign=\"middle\" class=\"tblcell\">Software</td>\r\n" +
                    "                <td valign=\"middle\" class=\"tblcell\">Version</td>\r\n" +
                    "                <td valign=\"middle\" class=\"tblcell\">Publisher</td>\r\n" +
                    "                <td valign=\"middle\" class=\"tblcell\">Install Date</td>\r\n" +
                    "                <td width=\"100%\" valign=\"middle\" class=\"tblcell\">Is 64bit</td>\r\n" +
                    "            </tr>\r\n\r\n");
            
            #line 30 "C:\Ralvorix\Asset\SCCM\SummarySections\sccmsoftware.aspx"
            
                // Counter starting at 1, so the first software row is unshaded and rows 2, 4 and 6
                // get the ne class.
                int i = 1;
            foreach (LS.Models.Sccm.SccmSoftware sw in sccmAssetInfo.SccmSoftwares)
            {

            
            #line default
            #line hidden
            @__w.Write("\r\n     <tr ");
            
            #line 33 "C:\Ralvorix\Asset\SCCM\SummarySections\sccmsoftware.aspx"
         // For example, i = 4 gives 4 % 2 = 0, so the class is written; i = 5 leaves the tag bare.
         if ((((i % 2)) 
                        == 0)) { 
            
            #line default
            #line hidden
            @__w.Write("class=\"ne\"");
            
            #line 33 "C:\Ralvorix\Asset\SCCM\SummarySections\sccmsoftware.aspx"
                                                    }
            
            #line default
            #line hidden
            @__w.Write(">\r\n        <td class=\"lef\" style=\"white-space: nowrap\"><span class=\"stippel" +
                    "\"><a href=\"http://www.google.com/search?q=");
            
            #line 34 "C:\Ralvorix\Asset\SCCM\SummarySections\sccmsoftware.aspx"
            // The name is URL-encoded to fit the search query, then attribute-encoded because it
            // sits inside a double-quoted href. For example, a space becomes + and an ampersand
            // becomes %26.
            @__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.UrlEncode(sw.DisplayName)));
            
            #line default
            #line hidden
            @__w.Write("\" target=\"_blank\"><img src=\"");
            
            #line 34 "C:\Ralvorix\Asset\SCCM\SummarySections\sccmsoftware.aspx"
                                                                                                       // PathPrefix gives the base for the icon path, as it
                                                                                                       // does for the header image.
                                                                                                       @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/google10.png\" title=\"Google software\" border=\"0\" width=\"14px\"/></a></sp" +
                    "an></td>   \r\n        <td class=\"stippel\" style=\"white-space: nowrap\"><span>");
            
            #line 35 "C:\Ralvorix\Asset\SCCM\SummarySections\sccmsoftware.aspx"
            // The visible name is HTML-encoded on its own, separately from the encoding used in
            // the link.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(sw.DisplayName));
            
            #line default
            #line hidden
            @__w.Write("</span></td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\"><span>");
            
            #line 36 "C:\Ralvorix\Asset\SCCM\SummarySections\sccmsoftware.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(sw.Version));
            
            #line default
            #line hidden
            @__w.Write("</span></td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\"><span>");
            
            #line 37 "C:\Ralvorix\Asset\SCCM\SummarySections\sccmsoftware.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(sw.Publisher));
            
            #line default
            #line hidden
            @__w.Write("</span></td>\r\n        <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 38 "C:\Ralvorix\Asset\SCCM\SummarySections\sccmsoftware.aspx"
                                                 // If the cast or the formatting throws, the empty
                                                 // catch leaves the date cell blank and rendering
                                                 // moves on to the next column. Because the string is
                                                 // built before Write is called, a failure writes
                                                 // nothing rather than a partial date.
                                                 try { 
            
            #line 39 "C:\Ralvorix\Asset\SCCM\SummarySections\sccmsoftware.aspx"
         // Uses the current user's DateFormat, so the same install date can appear differently for
         // different users.
         @__w.Write(((System.DateTime)(sw.InstallDate)).ToString(LS.User.Current().DateFormat));
            
            #line 40 "C:\Ralvorix\Asset\SCCM\SummarySections\sccmsoftware.aspx"
                                  }catch {} 
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n         <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 41 "C:\Ralvorix\Asset\SCCM\SummarySections\sccmsoftware.aspx"
            // The value passes through HtmlEncode before it goes into the cell.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(sw.Is64Bit));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n        <td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n      </tr>\r\n      ");
            
            #line 44 "C:\Ralvorix\Asset\SCCM\SummarySections\sccmsoftware.aspx"
                    // Advanced at the end of each pass so the next row switches shading.
                    i++;
            }

            
            #line default
            #line hidden
            // Closes the inner table, its cell and the outer table. An empty list still leaves a
            // complete header-only table, followed by a line break.
            @__w.Write("\r\n        </table></td>\r\n</table><br />");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Same order as the other summary pages: base setup, render delegate, dependencies,
            // then validation.
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.asset_sccm_summarysections_sccmsoftware_aspx.@__fileDependencies);
            // Later reads of request values that contain markup-like input raise
            // HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed per-type value used by the page framework, for example for view state checks.
            return 1654595560;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Delegates to the base Page pipeline, which drives FrameworkInitialize and rendering.
            base.ProcessRequest(context);
        }
    }
}
namespace __ASP {
    using System;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_ksonebjg 的帮助器类
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_ksonebjg {
        
        /// <summary>
        /// The constructor is private because the class only holds static creator methods.
        /// </summary>
        private FastObjectFactory_app_web_ksonebjg() {
        }
        
        /// <summary>
        /// 为 ASP.asset_sccm_summarysections_sccmsoftware_aspx 创建实例的快速工厂方法
        /// </summary>
        private static object @Create_ASP_asset_sccm_summarysections_sccmsoftware_aspx() {
            // Creates the page directly with new, with no lookup by virtual path.
            return new ASP.asset_sccm_summarysections_sccmsoftware_aspx();
        }
        
        /// <summary>
        /// 为 ASP.asset_sccm_summarysections_sccmnetworkadapterinfo_aspx 创建实例的快速工厂方法
        /// </summary>
        private static object @Create_ASP_asset_sccm_summarysections_sccmnetworkadapterinfo_aspx() {
            // Not constructed directly; BuildManager resolves the page from its virtual path and
            // requires the result to be a Page.
            return global::System.Web.Compilation.BuildManager.CreateInstanceFromVirtualPath("~/Asset/SCCM/SummarySections/sccmnetworkadapterinfo.aspx", typeof(global::System.Web.UI.Page));
        }
        
        /// <summary>
        /// 为 ASP.asset_sccm_summarysections_sccmsites_aspx 创建实例的快速工厂方法
        /// </summary>
        private static object @Create_ASP_asset_sccm_summarysections_sccmsites_aspx() {
            // Direct construction of the sites summary page defined in this document.
            return new ASP.asset_sccm_summarysections_sccmsites_aspx();
        }
        
        /// <summary>
        /// 为 ASP.asset_sccm_summarysections_sccmsitedetails_aspx 创建实例的快速工厂方法
        /// </summary>
        private static object @Create_ASP_asset_sccm_summarysections_sccmsitedetails_aspx() {
            // Resolved through BuildManager by virtual path, the same way as the network adapter
            // page.
            return global::System.Web.Compilation.BuildManager.CreateInstanceFromVirtualPath("~/Asset/SCCM/SummarySections/SccmSiteDetails.aspx", typeof(global::System.Web.UI.Page));
        }
        
        /// <summary>
        /// 为 ASP.asset_sccm_summarysections_generalsccminfo_aspx 创建实例的快速工厂方法
        /// </summary>
        private static object @Create_ASP_asset_sccm_summarysections_generalsccminfo_aspx() {
            // Also resolved by virtual path and checked against the Page type.
            return global::System.Web.Compilation.BuildManager.CreateInstanceFromVirtualPath("~/Asset/SCCM/SummarySections/GeneralSccmInfo.aspx", typeof(global::System.Web.UI.Page));
        }
    }
}
#pragma warning restore 1591
