/*
 * Renders one chart block for a single metric. An inline script, once the document is ready,
 * builds a chart from the serialized scans and stores it in a global charts map keyed by the
 * metric's integer value. It is followed by a container with interval buttons, a canvas and a
 * statistics table. Chart.Settings supplies the interval, date range and title, Chart.Scans the
 * data points and Chart.Statistics the figures, while MetricType and PerformanceMetric name the
 * metric and its unit. Ids are prefixed with the metric name, so a host page can execute this page
 * once per metric into the same document.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Collections.Generic;
    using System.Linq;
    
    
    public class asset_performance_performancechart_aspx : global::Asset_Performance_PerformanceChart, System.Web.IHttpHandler {
        [System.Diagnostics.DebuggerNonUserCode()]
        public asset_performance_performancechart_aspx() {
            // Path of the markup this class serves, which is also the first dependency registered
            // below.
            this.AppRelativeVirtualPath = "~/Asset/Performance/PerformanceChart.aspx";
            // Dependencies are gathered only on the first construction; later instances reuse the
            // static list.
            if ((global::ASP.asset_performance_performancechart_aspx.@__initialized == false)) {
                System.String[] dependencies;
                dependencies = new System.String[2];
                dependencies[0] = "~/Asset/Performance/PerformanceChart.aspx";
                dependencies[1] = "~/Asset/Performance/PerformanceChart.aspx.cs";
                global::ASP.asset_performance_performancechart_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.asset_performance_performancechart_aspx.@__initialized = true;
            }
        }
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.asset_performance_performancechart_aspx @__ctrl) {
            this.InitializeCulture();
            // The page has no child controls; its entire output is what the render method below
            // writes.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// The script comes before the container it targets but runs only on document ready, so the
        /// canvas written further down exists by then. It uses jQuery, moment, initPerformanceChart
        /// and a charts object, none of which it defines, so the host document must load them
        /// first.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<script>\r\n    $(document).ready(function () {\r\n        var interval = ");
            
            #line 12 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
            // Written as a bare JavaScript number and later matched against the buttons'
            // data-value, so only 1, 24, 168, 336 or 720 gets a button highlighted.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Chart.Settings.ChartInterval));
            
            #line default
            #line hidden
            // For example, if moment().format() ends in +02:00, the last six characters give
            // timezone "+02:00", which is then appended to each server time string.
            @__w.Write(";\r\n        /* Append timezone info to the database times, because chart.js will othe" +
                    "rwise convert these presumed (by chart.js) UTC datetimes to browser locale timez" +
                    "one */\r\n        var dateText = new moment().format();\r\n        var timezone " +
                    "= dateText.substring(dateText.length - 6);\r\n        var startDate = moment(\'");
            
            #line 17 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
            // The round-trip "O" format yields an ISO 8601 string to which the browser offset is
            // appended, so the value is expected to carry no offset of its own.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Chart.Settings.ChartStartDateTime.ToString("O")));
            
            #line default
            #line hidden
            @__w.Write("\' + timezone, moment.ISO_8601);\r\n        var endDate = moment(\'");
            
            #line 18 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
            // ReferenceDate closes the plotted range that ChartStartDateTime opens; both reach
            // initPerformanceChart as JavaScript Date objects.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Chart.Settings.ReferenceDate.ToString("O")));
            
            #line default
            #line hidden
            @__w.Write("\' + timezone, moment.ISO_8601);\r\n        var data = ");
            
            #line 19 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
            // Scans are serialized to JSON by Json.NET and written unencoded, so the script
            // receives real arrays and objects rather than text.
            @__w.Write(Newtonsoft.Json.JsonConvert.SerializeObject(Chart.Scans));
            
            #line default
            #line hidden
            @__w.Write(";\r\n        var chart = initPerformanceChart(\"");
            
            #line 20 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
            // HtmlEncode on the enum writes its name, so a metric of UsedMemory gives the canvas
            // id UsedMemoryChart; the container id and button selector below use the same name and
            // must stay in step.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(MetricType));
            
            #line default
            #line hidden
            @__w.Write("Chart\", data, { title : \"");
            
            #line 20 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
            // The chart title comes from the settings and is HTML-encoded inside a JavaScript
            // string.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Chart.Settings.ChartName));
            
            #line default
            #line hidden
            @__w.Write("\" , suggestedMaxY: ");
            
            #line 20 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
            // Only a unit of exactly "%" sets suggestedMaxY to 100; any other unit writes the
            // JavaScript literal undefined.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(PerformanceMetric.Unit == "%" ? "100" : "undefined"));
            
            #line default
            #line hidden
            @__w.Write("}, startDate.toDate(), endDate.toDate());\r\n        charts[");
            
            #line 21 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
            // The long cast writes the number, not the name, so the chart is stored as charts[n]
            // for metric value n; the container's data-metrictype uses the same number.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(((long)(MetricType))));
            
            #line default
            #line hidden
            @__w.Write("] = chart;\r\n        $(\"#");
            
            #line 22 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(MetricType));
            
            #line default
            #line hidden
            // Marks the button whose data-value equals the interval as selected; the selector is
            // scoped to this metric's container, so buttons of other charts keep their state.
            @__w.Write("Container .chartInterval[data-value=\'\" + interval + \"\']\").addClass(\"selected\");\r\n" +
                    "    });\r\n</script>\r\n<div id=\"");
            
            #line 26 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(MetricType));
            
            #line default
            #line hidden
            @__w.Write("Container\" class=\"chartContainer\" data-metrictype=\"");
            
            #line 26 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(((long)(MetricType))));
            
            #line default
            #line hidden
            // Each button's data-value is its span in hours: 1H is 1, 1D is 24, 1W is 7 × 24 =
            // 168, 2W is 336 and 1M is 30 × 24 = 720.
            @__w.Write("\">\r\n    <div style=\"display: inline-block; vertical-align: top;\" class=\"chartBlock" +
                    "\" >\r\n        <div class=\"chartIntervalContainer\">\r\n            <span class=\"" +
                    "btn chartInterval\" data-value=\"1\">1H</span>\r\n            <span class=\"btn chartInt" +
                    "erval\" data-value=\"24\">1D</span>\r\n            <span class=\"btn chartInterval\" data" +
                    "-value=\"168\">1W</span>\r\n            <span class=\"btn chartInterval\" data-value=\"33" +
                    "6\">2W</span>\r\n            <span class=\"btn chartInterval\" data-value=\"720\">1M</spa" +
                    "n>\r\n        </div>\r\n        <canvas id=\"");
            
            #line 35 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
            // The canvas id matches the one passed to initPerformanceChart above.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(MetricType));
            
            #line default
            #line hidden
            @__w.Write("Chart\"></canvas>\r\n    </div>\r\n    <div style=\"display: inline-block; vertical-al" +
                    "ign: top;\" class=\"chartStatistics\">\r\n        ");
            
            #line 38 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
            // One statistics entry gets a table without the key, with three rows for minimum,
            // maximum and 95th percentile. More than one entry gets a table with a row per key. An
            // empty dictionary writes no table, leaving the statistics block empty.
            if (Chart.Statistics.Count == 1) {
                
                #line default
                #line hidden
                @__w.Write("\r\n        <table>\r\n            ");
                
                #line 40 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
                // Runs exactly once here, because Count is 1.
                foreach (KeyValuePair<string, LS.Models.PerformanceCounters.PerformanceStatistics> statistics in Chart.Statistics) {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                <tr>\r\n                    <th style=\"padding-right: 4px\">" +
                            "\r\n                        Minimum\r\n                    </th>\r\n           " +
                            "         <td>\r\n                        ");
                    
                    #line 44 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
                    // Values go through HtmlEncode of the object, so their own ToString formatting
                    // decides what appears.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(statistics.Value.Minimum));
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>" +
                            "\r\n                    <th style=\"padding-right: 4px\">\r\n                        " +
                            "Maximum\r\n                    </th>\r\n                    <td>\r\n            " +
                            "            ");
                    
                    #line 51 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(statistics.Value.Maximum));
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>" +
                            "\r\n                    <th style=\"padding-right: 4px\">\r\n                        " +
                            "95 Percentile\r\n                    </th>\r\n                    <td>\r\n   " +
                            "                     ");
                    
                    #line 58 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(statistics.Value.Percentile95));
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                    </td>\r\n                </tr>\r\n            ");
                    
                    #line 61 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("\r\n        </table>\r\n         ");
                
                #line 63 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
            } else if (Chart.Statistics.Count > 1) {
                
                #line default
                #line hidden
                @__w.Write("           \r\n            <table>\r\n                <thead>\r\n                <tr" +
                        ">\r\n                    <th></th>\r\n                    <th style=\"padding-right" +
                        ": 10px\">Minimum</th>\r\n                    <th style=\"padding-right: 10px\">Ma" +
                        "ximum</th>\r\n                    <th style=\"padding-right: 10px\">95 Percentile</" +
                        "th>\r\n                </tr>\r\n                </thead>\r\n                ");
                
                #line 71 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
                // Rows sort so that any key equal to Total, ignoring case, comes last and the rest
                // follow in default string order: keys B, TOTAL, A come out as A, B, TOTAL.
                foreach (KeyValuePair<string, LS.Models.PerformanceCounters.PerformanceStatistics> statistics in Chart.Statistics.OrderBy(x => (string.Equals(x.Key, "Total", StringComparison.InvariantCultureIgnoreCase)) ? 1 : 0).ThenBy(x => x.Key)) {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                    <tr>\r\n                        <td>\r\n                  " +
                            "          ");
                    
                    #line 75 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
                    // The key labels each row, which the single-entry table leaves out.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(statistics.Key));
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                        </td>\r\n                        <td>\r\n             " +
                            "               ");
                    
                    #line 78 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(statistics.Value.Minimum));
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                        </td>\r\n                        <td>\r\n             " +
                            "               ");
                    
                    #line 81 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(statistics.Value.Maximum));
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                        </td>\r\n                        <td>\r\n             " +
                            "               ");
                    
                    #line 84 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(statistics.Value.Percentile95));
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                " +
                            "");
                    
                    #line 87 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("\r\n            </table>\r\n        ");
                
                #line 89 "C:\RalvorixTasks\676-6683-0314-54308-29459-404322\web\Asset\Performance\PerformanceChart.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n    </div>\r\n</div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Request validation is switched on after the tree and dependencies are set, so
            // request values read later are checked.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1159153322;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // When a host page runs this page through Server.Execute, the normal lifecycle runs
            // and its output is written into the host's response.
            base.ProcessRequest(context);
        }
    }
}
