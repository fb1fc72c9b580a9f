/*
 * Builds the Memory tab of an asset's performance page. The constructor records, once per process
 * in static fields, the page and master files this page depends on, and FrameworkInitialize
 * attaches the asset master page and two content templates. The "assethead" template writes script
 * and stylesheet includes plus the window.assetId value. The "assetdetail" template writes the
 * menu and runs the last-scan page, then shows one of three things: a feature error when the
 * license lacks access, one chart page per metric when any scan exists, or a notice linking to
 * performance scanning. Child pages run in-line through Server.Execute.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Linq;
    using LS;
    using LS.Controllers;
    using LS.Controllers.AirWatch;
    using LS.Controllers.Azure;
    using LS.Controllers.ChromeOs;
    using LS.Controllers.HyperV;
    using LS.Controllers.Intune;
    using LS.Controllers.Sccm;
    using LS.Controllers.WindowsCluster;
    using LS.DAL;
    using LS.DAL.AirWatch;
    using LS.DAL.HyperV;
    using LS.DAL.Windows;
    using LS.Enums;
    using LS.IDAL.AirWatch;
    using LS.IDAL.HyperV;
    using LS.IDAL.Windows;
    using LS.Models;
    using LS.Models.AirWatch;
    using LS.Models.Azure;
    using LS.Models.ChromeOs;
    using LS.Models.HyperV;
    using LS.Models.Intune;
    using LS.Models.PerformanceCounters;
    using LS.Models.Sccm;
    using LS.Models.WindowsCluster;
    
    
    public partial class asset_performance_memory_aspx : global::Asset_Performance_Memory {
        [System.Diagnostics.DebuggerNonUserCode()]
        public asset_performance_memory_aspx() {
            // Tells the framework which markup file this class serves; the dependency list below
            // starts with the same path.
            this.AppRelativeVirtualPath = "~/Asset/Performance/Memory.aspx";
            // Only the first instance in the process builds the dependency list; every later
            // construction finds the flag set and reuses the stored value.
            if ((global::ASP.asset_performance_memory_aspx.@__initialized == false)) {
                System.String[] dependencies;
                // Six files are registered: the page markup, the two master pages asset.master and
                // main.master with their code files, and the page's own code file.
                dependencies = new System.String[6];
                dependencies[0] = "~/Asset/Performance/Memory.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/Asset/Performance/Memory.aspx.cs";
                // Kept in a static field so FrameworkInitialize can attach the same wrapped list
                // to every instance.
                global::ASP.asset_performance_memory_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the list is stored, so the flag never reports a list that isn't
                // there yet.
                global::ASP.asset_performance_memory_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// False until the first constructor has stored the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list shared by all instances of this page.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control2(System.Web.UI.Control @__ctrl) {
            // The content container gets a render delegate instead of child controls, so the head
            // markup is written straight to the output when the container renders.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control2));
        }
        
        /// <summary>
        /// Writes the head content in a fixed order: Chart.min.js, moment.min.js and
        /// performanceChart.js, then performanceChart.css. Each URL is built from
        /// LS.General.PathPrefix(). An inline script setting window.assetId comes last.
        /// </summary>
        private void @__Render__control2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <script type=\"text/javascript\" src=\"");
            
            #line 22 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("js/Chart.min.js\"></script>\r\n    <script type=\"text/javascript\" src=\"");
            
            #line 23 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("js/moment.min.js\"></script>\r\n    <script type=\"text/javascript\" src=\"");
            
            #line 24 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("js/performanceChart.js\"></script>\r\n    <link rel=\"stylesheet\" href=\"");
            
            #line 25 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("css/performanceChart.css\"/>\r\n    <script type=\"text/javascript\">\r\n        window.a" +
                    "ssetId = ");
            
            #line 27 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
            // AssetId becomes a bare JavaScript value; an id of 42 writes window.assetId = 42,
            // since HTML-encoding leaves digits unchanged.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(AssetId));
            
            #line default
            #line hidden
            @__w.Write("\r\n    </script>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control3(System.Web.UI.Control @__ctrl) {
            // Attaches the detail render method to the assetdetail container in the same way.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control3));
        }
        
        /// <summary>
        /// Writes the detail content in a fixed order: the menu row, the last-scan output, a Memory
        /// header, and then exactly one of a feature error, the metric charts or a no-data notice.
        /// </summary>
        private void @__Render__control3(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    \r\n<table width=\"100%\" class=\"lijntje\">\r\n    <tr><td>\r\n    <table wid" +
                    "th=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n  <tr>\r\n    <td><table " +
                    "border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n      <tr>\r\n        ");
            
            #line 38 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
            // One table cell per menu item, holding a 16 by 16 icon from the images folder and a
            // link with the item's class and HTML-encoded title; an empty list leaves the row
            // without cells.
            foreach (var item in MenuItems) {
                
                #line default
                #line hidden
                @__w.Write("     \r\n                <td class=\"left\" valign=\"middle\">\r\n\t\t\t\t\t<img sr" +
                        "c=\"");
                
                #line 41 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/");
                
                #line 41 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
                @__w.Write(item.Image);
                
                #line default
                #line hidden
                @__w.Write("\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\"/> \r\n\t\t\t\t\t<a href=\"");
                
                #line 42 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
                @__w.Write(item.Link);
                
                #line default
                #line hidden
                @__w.Write("\" class=\"");
                
                #line 42 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
                @__w.Write(item.Classname);
                
                #line default
                #line hidden
                @__w.Write("\">");
                
                #line 42 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(item.Title));
                
                #line default
                #line hidden
                @__w.Write("</a>&nbsp;\r\n                </td>\r\n            ");
                
                #line 44 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n      </tr>\r\n    </table>\r\n    </td>\r\n  </tr>\r\n</table>\r\n</td></tr>\r\n</tabl" +
                    "e>\r\n    \r\n");
            
            #line 53 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
            // Executes LastScan.aspx in-line for this asset, with the UsedMemory metric passed as
            // its integer enum value rather than its name.
            Server.Execute(LS.General.PathPrefix() + "Asset/Performance/LastScan.aspx?assetId=" + Request["AssetID"] + "&metric=" + (int) PerformanceMetricType.UsedMemory);
            
            #line default
            #line hidden
            @__w.Write("\r\n    \r\n<table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" id=\"so" +
                    "ftbl\">\r\n    <tr>\r\n    <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"bor" +
                    "der-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;\"><str" +
                    "ong><span class=\"stippel\"><img src=\"");
            
            #line 57 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/memory.png\" hspace=\"1\" align=\"absbottom\" /></span>Memory </strong></td>\r\n " +
                    " </tr>\r\n</table>\r\n\r\n    ");
            
            #line 61 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
            // When the license lacks feature access, the rest of the detail is replaced by
            // FeatureError.aspx with assetpage=1; the feature number is 24 when AssetType is -1
            // and 36 for any other type.
            if (!License.HasAccessToFeatures()) {
                
                #line default
                #line hidden
                @__w.Write("\r\n        <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n " +
                        "           <tr>\r\n                <td>\r\n                    ");
                
                #line 66 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (AssetType == -1 ? 24 : 36));
                
                #line default
                #line hidden
                @__w.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    ");
                
                #line 71 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
                // Leaves the render method, so no chart, no notice and none of the markup after
                // this point is written for an unlicensed view.
                return;
                
                #line 72 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
            }
            
            #line 74 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
            // Checks whether any scan exists at all: each chart in MetricData is flattened through
            // its Scans and then through each of those entries' Scans, and Any() stops at the
            // first element found. A single scan in any metric is enough to render every chart in
            // MetricsToRender, including ones with no data of their own; with none anywhere, the
            // notice is shown instead.
            if (MetricData.Values.SelectMany(x => x.Scans).SelectMany(x => x.Scans).Any()) {
                
                #line default
                #line hidden
                
                #line 76 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
                // Charts appear in MetricsToRender order, one PerformanceChart.aspx run each.
                foreach (var metricType in MetricsToRender) {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n            ");
                    
                    #line 78 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
                    // The asset id is URL-encoded before it goes into the query string, and the
                    // metric goes as its integer value; each run writes its own script and
                    // container into the response.
                    Server.Execute("PerformanceChart.aspx?assetId=" + HttpUtility.UrlEncode(Request["assetId"]) + "&performanceMetricType=" + (int)metricType);
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n        ");
                    
                    #line 79 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
                }
                
                #line default
                #line hidden
                
                #line 80 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
            } else {
                
                #line default
                #line hidden
                @__w.Write("\r\n            <div class=\"infoBlock\" style=\"margin-left: 5px\">\r\n                " +
                        "<table><tr><td><img src=\"");
                
                #line 83 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                // The notice links to the performance scanning page, built from the same path
                // prefix.
                @__w.Write("images/lightbulb_new.png\" alt=\"info\"/></td><td>There is currently no performanc" +
                        "e data available. To scan this asset\'s performance you can add it to a performa" +
                        "nce target <a href=\"");
                
                #line 83 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("Scanning/PerformanceScanning\">here</a>.</td></tr></table>\r\n            </div>" +
                        "\r\n        ");
                
                #line 85 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\Memory.aspx"
            }
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.asset_performance_memory_aspx @__ctrl) {
            // Points the page at asset.master; the two templates added next fill its content
            // placeholders named assethead and assetdetail.
            @__ctrl.MasterPageFile = "~/asset.master";
            this.InitializeCulture();
            // Each template wraps one build method, so its render delegate is attached when the
            // master page instantiates that template.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control2)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control3)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Base setup runs first, then the control tree with its master page and templates,
            // then the shared dependency list is attached.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Request validation is turned on last, so query string, form and cookie values read
            // from here on are checked for markup-like input when accessed.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1467619501;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Runs the standard page lifecycle, which ends by rendering through the master page
            // and the two delegates above.
            base.ProcessRequest(context);
        }
    }
}
