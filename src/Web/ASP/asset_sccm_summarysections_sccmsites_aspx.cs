/*
 * Renders the SCCM sites summary as an HTML table. The data comes from sccmServerInfo, which the
 * base class supplies. The constructor records the page's virtual path and, once per type, the
 * list of files the page depends on. FrameworkInitialize then attaches a single render delegate,
 * registers those dependencies and turns on input validation. At render time, __Render__control1
 * writes a header row and then one row per entry in sccmServerInfo.SccmSites, shading every second
 * row. Each row ends with a link to that site's asset view.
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
    ///asset_sccm_summarysections_sccmsites_aspx 的类
    ///</summary>
    ///<remarks>
    ///此类仅在应用程序运行时自动生成。它不应被直接修改。
    ///</remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class asset_sccm_summarysections_sccmsites_aspx : global::Asset_SCCM_SummarySections_SccmSites, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set after the first constructor call, so the dependency list is built once for the type
        /// rather than once per request.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped form of the .aspx and code-behind paths, shared by every instance and handed to
        /// AddWrappedFileDependencies in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_sccm_summarysections_sccmsites_aspx() {
            string[] dependencies;
            // The path is set on each instance before the static check, so every page object
            // carries its path even when the dependency list already exists.
            this.AppRelativeVirtualPath = "~/Asset/SCCM/SummarySections/SccmSites.aspx";
            // There is no lock here, so concurrent first instances may each build the list, and
            // the last assignment is the one kept.
            if ((ASP.asset_sccm_summarysections_sccmsites_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Asset/SCCM/SummarySections/SccmSites.aspx";
                dependencies[1] = "~/Asset/SCCM/SummarySections/SccmSites.aspx.cs";
                ASP.asset_sccm_summarysections_sccmsites_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.asset_sccm_summarysections_sccmsites_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(asset_sccm_summarysections_sccmsites_aspx @__ctrl) {
            // The page has no child controls, so all of its output comes from the delegate
            // attached here after the culture is initialized.
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Reads sccmServerInfo from the base class. If that object or its SccmSites list is null,
        /// the loop throws a NullReferenceException after the header row has already been written.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<table width=\"100%\" border=\"0\" cellpadding=\"3\" cellspacing=\"0\">\r\n    <tr>\r\n        " +
                    "<td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">Name</td>\r\n        <" +
                    "td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">Build Number</" +
                    "td>\r\n        <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">Code" +
                    "</td>\r\n        <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">Sta" +
                    "tus</td>\r\n        <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap;\">V" +
                    "ersion</td>\r\n        <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowra" +
                    "p;\">View Assets</td>\r\n        <td class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n   " +
                    " </tr>\r\n        ");
            // Row counter that starts at 1, so the first data row is odd and left unshaded.
            int i = 1;
            
            #line 20 "C:\Ralvorix\Asset\SCCM\SummarySections\SccmSites.aspx"

        foreach (LS.Models.Sccm.SccmSite s in sccmServerInfo.SccmSites)
        {

            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr ");
            
            #line 23 "C:\Ralvorix\Asset\SCCM\SummarySections\SccmSites.aspx"
         // With i = 2, 2 % 2 is 0 and the row gets the ne class; with i = 3 the tag is left
         // without a class, which alternates the shading.
         if ((((i % 2)) 
                        == 0)) { 
            
            #line default
            #line hidden
            @__w.Write("class=\"ne\"");
            
            #line 23 "C:\Ralvorix\Asset\SCCM\SummarySections\SccmSites.aspx"
                                                    }
            
            #line default
            #line hidden
            @__w.Write(">\r\n            <td align=\"left\" class=\"stippel\" style=\"white-space: nowrap;\">\r\n   " +
                    "             <span>");
            
            #line 25 "C:\Ralvorix\Asset\SCCM\SummarySections\SccmSites.aspx"
            // Each site field is HTML-encoded before writing, so angle brackets or ampersands in
            // the data show as text instead of changing the table.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(s.Name));
            
            #line default
            #line hidden
            @__w.Write("</span>\r\n            </td>\r\n\r\n            <td align=\"left\" class=\"stippel\" styl" +
                    "e=\"white-space: nowrap;\">\r\n                <span>");
            
            #line 29 "C:\Ralvorix\Asset\SCCM\SummarySections\SccmSites.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(s.BuildNumber));
            
            #line default
            #line hidden
            @__w.Write("</span>\r\n            </td>\r\n\r\n            <td align=\"left\" class=\"stippel\" style" +
                    "=\"white-space: nowrap;\">\r\n                <span>");
            
            #line 33 "C:\Ralvorix\Asset\SCCM\SummarySections\SccmSites.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(s.Code));
            
            #line default
            #line hidden
            @__w.Write("</span>\r\n            </td>\r\n\r\n            <td align=\"left\" class=\"stippel\" styl" +
                    "e=\"white-space: nowrap;\">\r\n                <span>");
            
            #line 37 "C:\Ralvorix\Asset\SCCM\SummarySections\SccmSites.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(s.Status));
            
            #line default
            #line hidden
            @__w.Write("</span>\r\n            </td>\r\n\r\n            <td align=\"left\" class=\"stippel\" styl" +
                    "e=\"white-space: nowrap;\">\r\n                <span>");
            
            #line 41 "C:\Ralvorix\Asset\SCCM\SummarySections\SccmSites.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(s.Version));
            
            #line default
            #line hidden
            @__w.Write("</span>\r\n            </td>\r\n\r\n            <td align=\"left\" class=\"stippel\" styl" +
                    "e=\"white-space: nowrap;\">\r\n                <span>\r\n                    <a href" +
                    "=\"");
            
            #line 47 "C:\Ralvorix\Asset\SCCM\SummarySections\SccmSites.aspx"
            // The link targets SccmConfig.aspx, with subdet selecting the site details view and
            // sccmSiteId picking this site. AssetId comes from the server info rather than the
            // site, so it is the same in every row.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Asset/SCCM/SccmConfig.aspx?AssetID=");
            
            #line 47 "C:\Ralvorix\Asset\SCCM\SummarySections\SccmSites.aspx"
                                                                              @__w.Write(System.Web.HttpUtility.HtmlEncode(sccmServerInfo.AssetId));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=sccm&amp;subdet=sccmSiteDetails&sccmSiteId=");
            
            #line 47 "C:\Ralvorix\Asset\SCCM\SummarySections\SccmSites.aspx"
                                                                                                                                                      @__w.Write(System.Web.HttpUtility.HtmlEncode(s.SccmSiteId));
            
            #line default
            #line hidden
            @__w.Write("&amp;Title=SCCM : ");
            
            #line 47 "C:\Ralvorix\Asset\SCCM\SummarySections\SccmSites.aspx"
                                                                                                                                                                                                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(s.Name));
            
            #line default
            #line hidden
            @__w.Write("&win=1\">View assets</a>\r\n                </span>\r\n            </td>\r\n       " +
                    " </tr>\r\n        ");
            
            #line 51 "C:\Ralvorix\Asset\SCCM\SummarySections\SccmSites.aspx"
        // Incremented at the end of each pass so the next row flips its shading.
        i++;
        }

            
            #line default
            #line hidden
            // Because the table is closed after the loop, an empty SccmSites list still produces a
            // complete table holding only the header row.
            @__w.Write("\r\n</table>");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The order matters: base setup runs first, then the render delegate is attached, the
            // dependencies are registered, and input validation is enabled last.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Registers the .aspx and code-behind paths so that a change to either file
            // invalidates this page.
            this.AddWrappedFileDependencies(ASP.asset_sccm_summarysections_sccmsites_aspx.@__fileDependencies);
            // Enables request validation, so later reads of form, query string or cookie values
            // that contain markup-like input raise HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed value that the page framework uses for this type, for example when checking
            // view state.
            return -1225848638;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Passes straight to the base Page pipeline, which calls FrameworkInitialize and then
            // renders.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
