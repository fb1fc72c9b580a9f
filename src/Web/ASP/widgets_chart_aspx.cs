/*
 * Builds and renders a chart widget page. The page has a hidden settings form (chart type, report,
 * top count, height, data-table and legend options, save button), followed by a jqPlot drawing
 * script and a container for the chart and an optional data grid. FrameworkInitialize builds the
 * control tree and attaches two render delegates. These delegates write literal HTML and render
 * child controls by index, so the order in which the build methods add controls must match the
 * indexes the render methods use. Values such as error, title, chartdata, ticks, legend,
 * legendposition, charttypeselected, height, showlegend and showdata are inherited from
 * Controls_chart and are only read here while rendering.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Resources;
    using System.Text.RegularExpressions;
    using System.Linq;
    using LS;
    using Newtonsoft.Json;

    /// <summary>
    /// Page class derived from Controls_chart that also serves as the HTTP handler for its request.
    /// The build methods below assign the control fields it inherits (charttype, report, txtshowtop
    /// and others).
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class widgets_chart_aspx : global::Controls_chart, System.Web.IHttpHandler {

        /// <summary>
        /// Static, so only the first instance constructed in the application domain computes the
        /// dependency list.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped dependency list shared by all instances. FrameworkInitialize registers it on
        /// each request so the page stays tied to its markup and code-behind files.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public widgets_chart_aspx() {
            string[] dependencies;
            // Set before the static check so every instance gets its virtual path, not only the
            // first one.
            this.AppRelativeVirtualPath = "~/Widgets/Chart.aspx";
            // Only the first instance wraps the two file paths. Later instances reuse the stored
            // result.
            if ((ASP.widgets_chart_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/Chart.aspx";
                dependencies[1] = "~/Widgets/chart.aspx.cs";
                ASP.widgets_chart_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.widgets_chart_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Each builder creates one control and stores it in the inherited field so page logic can
        /// reach it. It applies the theme skin before setting properties, so the explicit values
        /// that follow override skin values. It then returns the control for the caller to add.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.RadioButtonList @__BuildControlcharttype() {
            System.Web.UI.WebControls.RadioButtonList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.RadioButtonList();
            this.charttype = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "charttype";
            // Lays the chart type options out horizontally, four per row, within 300 pixels. This
            // builder adds no items itself.
            @__ctrl.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Pixel(300);
            @__ctrl.RepeatColumns = 4;
            return @__ctrl;
        }

        /// <summary>
        /// The report dropdown starts with no items, since this builder adds none.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlreport() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DropDownList();
            this.report = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "report";
            return @__ctrl;
        }

        /// <summary>
        /// Text box for how many entries to show. It is written with an inline 40px style and raw
        /// class names set through the attribute accessor rather than CssClass.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControltxtshowtop() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.txtshowtop = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Percentage(100);
            @__ctrl.ID = "txtshowtop";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:40px;");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("Class", "number required");
            return @__ctrl;
        }

        /// <summary>
        /// Height text box. Its value pairs with the auto/px hint written after it in
        /// __RenderWidgetForm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControltxtheight() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.txtheight = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Percentage(100);
            @__ctrl.ID = "txtheight";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:40px;");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlchkdatatable() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.chkdatatable = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            // The checkbox captions are literal text, unlike the row labels in __RenderWidgetForm,
            // which pass through LS.Tr.Do.
            @__ctrl.Text = "Show data table";
            @__ctrl.ID = "chkdatatable";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlchkShowlegend() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.chkShowlegend = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Text = "Show legend";
            @__ctrl.ID = "chkShowlegend";
            return @__ctrl;
        }

        /// <summary>
        /// Each of the eight item builders returns one legend position. Its Value is a
        /// compass-style code (nw, n, ne, e, se, s, sw, w), the same form jqPlot uses for legend
        /// locations, and its Text is a readable name.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control3() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "nw";
            @__ctrl.Text = "Top-Left";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control4() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "n";
            @__ctrl.Text = "Top";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control5() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "ne";
            @__ctrl.Text = "Top-Right";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control6() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "e";
            @__ctrl.Text = "Right";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control7() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "se";
            @__ctrl.Text = "Bottom-Right";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control8() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "s";
            @__ctrl.Text = "Bottom";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control9() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "sw";
            @__ctrl.Text = "Bottom-Left";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control10() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "w";
            @__ctrl.Text = "Left";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control2(System.Web.UI.WebControls.ListItemCollection @__ctrl) {
            System.Web.UI.WebControls.ListItem @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control3();
            @__ctrl.Add(@__ctrl1);
            System.Web.UI.WebControls.ListItem @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control4();
            @__ctrl.Add(@__ctrl2);
            System.Web.UI.WebControls.ListItem @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control5();
            @__ctrl.Add(@__ctrl3);
            System.Web.UI.WebControls.ListItem @__ctrl4;
            @__ctrl4 = this.@__BuildControl__control6();
            @__ctrl.Add(@__ctrl4);
            System.Web.UI.WebControls.ListItem @__ctrl5;
            @__ctrl5 = this.@__BuildControl__control7();
            @__ctrl.Add(@__ctrl5);
            System.Web.UI.WebControls.ListItem @__ctrl6;
            @__ctrl6 = this.@__BuildControl__control8();
            @__ctrl.Add(@__ctrl6);
            System.Web.UI.WebControls.ListItem @__ctrl7;
            @__ctrl7 = this.@__BuildControl__control9();
            @__ctrl.Add(@__ctrl7);
            System.Web.UI.WebControls.ListItem @__ctrl8;
            @__ctrl8 = this.@__BuildControl__control10();
            @__ctrl.Add(@__ctrl8);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.DropDownList @__BuildControldrplegendposition() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DropDownList();
            this.drplegendposition = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "drplegendposition";
            // The position items go directly into the dropdown's own Items collection.
            this.@__BuildControl__control2(@__ctrl.Items);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlsave() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.save = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "widgetssavebutton chartSubmit";
            @__ctrl.ID = "save";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.WidgetForm = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmwidget");
            @__ctrl.ID = "WidgetForm";
            // Posting the form targets a window or frame named frmwidget instead of replacing the
            // current page.
            @__ctrl.Target = "frmwidget";
            // Children are added in a fixed order: 0 chart type, 1 report, 2 show top, 3 height, 4
            // data table checkbox, 5 legend checkbox, 6 legend position, 7 save.
            // __RenderWidgetForm renders them by these indexes, so reordering or inserting here
            // means updating every index there.
            System.Web.UI.WebControls.RadioButtonList @__ctrl1;
            @__ctrl1 = this.@__BuildControlcharttype();
            @__ctrl.Controls.Add(@__ctrl1);
            System.Web.UI.WebControls.DropDownList @__ctrl2;
            @__ctrl2 = this.@__BuildControlreport();
            @__ctrl.Controls.Add(@__ctrl2);
            System.Web.UI.WebControls.TextBox @__ctrl3;
            @__ctrl3 = this.@__BuildControltxtshowtop();
            @__ctrl.Controls.Add(@__ctrl3);
            System.Web.UI.WebControls.TextBox @__ctrl4;
            @__ctrl4 = this.@__BuildControltxtheight();
            @__ctrl.Controls.Add(@__ctrl4);
            System.Web.UI.WebControls.CheckBox @__ctrl5;
            @__ctrl5 = this.@__BuildControlchkdatatable();
            @__ctrl.Controls.Add(@__ctrl5);
            System.Web.UI.WebControls.CheckBox @__ctrl6;
            @__ctrl6 = this.@__BuildControlchkShowlegend();
            @__ctrl.Controls.Add(@__ctrl6);
            System.Web.UI.WebControls.DropDownList @__ctrl7;
            @__ctrl7 = this.@__BuildControldrplegendposition();
            @__ctrl.Controls.Add(@__ctrl7);
            System.Web.UI.WebControls.Button @__ctrl8;
            @__ctrl8 = this.@__BuildControlsave();
            @__ctrl.Controls.Add(@__ctrl8);
            // Replaces the form's default child rendering with __RenderWidgetForm, which
            // interleaves the table markup with the children.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderWidgetForm));
            return @__ctrl;
        }

        /// <summary>
        /// Writes the edit panel, hidden by an inline display:none, as a two-column table. Labels
        /// are translated with AsIs encoding, and each cell renders one of the form's children by
        /// position; parameterContainer is the form itself.
        /// </summary>
        private void @__RenderWidgetForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <div class=\"editpanel\" style=\"display: none\">\r\n      <table width=\"100%\">\r\n        <tr>\r\n          " +
                    "<td width=\"68\"> ");
            @__w.Write(LS.Tr.Do("Chart", LS.Tr.TranslationEncoding.AsIs));
            @__w.Write(":</td>\r\n          <td>");
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n          <td>");
            @__w.Write(LS.Tr.Do("Report", LS.Tr.TranslationEncoding.AsIs));
            @__w.Write(":</td>\r\n          <td>");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("</td>\r\n        </tr>\r\n        <tr>\r\n          <td>");
            @__w.Write(LS.Tr.Do("Show top", LS.Tr.TranslationEncoding.AsIs));
            @__w.Write(":</td>\r\n          <td>");
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("</td>\r\n        </tr>\r\n        <tr>\r\n          <td>");
            @__w.Write(LS.Tr.Do("Height", LS.Tr.TranslationEncoding.AsIs));
            @__w.Write(":</td>\r\n          <td>");
            parameterContainer.Controls[3].RenderControl(@__w);
            // The height box is followed by a translated hint that it takes auto or a pixel value.
            @__w.Write("&nbsp;(");
            @__w.Write(LS.Tr.Do("auto/px", LS.Tr.TranslationEncoding.AsIs));
            @__w.Write(")</td>\r\n        </tr>\r\n        <tr>\r\n          <td colspan=\"2\">");
            parameterContainer.Controls[4].RenderControl(@__w);
            @__w.Write("</td>\r\n        </tr>\r\n        <tr>\r\n          <td colspan=\"2\">");
            // The legend checkbox and the legend position dropdown share one cell.
            parameterContainer.Controls[5].RenderControl(@__w);
            @__w.Write("\r\n          ");
            parameterContainer.Controls[6].RenderControl(@__w);
            @__w.Write("\r\n          </td>\r\n        </tr>\r\n      </table>\r\n     \r\n      \r\n      ");
            // The save button sits after the table but still inside the hidden panel.
            parameterContainer.Controls[7].RenderControl(@__w);
            @__w.Write("\r\n      \r\n      \r\n\r\n      </div>\r\n      ");
        }

        /// <summary>
        /// Data grid for the chart's data. No columns or data source are set here. The configtable
        /// class and the #tabledata style rules give it a bold grey first row and striped even
        /// rows.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.DataGrid @__BuildControltabledata() {
            System.Web.UI.WebControls.DataGrid @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DataGrid();
            this.tabledata = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "tabledata";
            @__ctrl.CssClass = "configtable";
            @__ctrl.Width = System.Web.UI.WebControls.Unit.Percentage(100);
            return @__ctrl;
        }

        /// <summary>
        /// Sets page-level options, then adds two children: index 0 the settings form and index 1
        /// the data grid, which __Render__control1 addresses by those indexes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.widgets_chart_aspx @__ctrl) {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, control properties set in code are not carried across requests
            // and have to be set again each time.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Called before any control is built, so whatever culture the page selects is in place
            // while the tree is created.
            this.InitializeCulture();
            @__ctrl1 = this.@__BuildControlWidgetForm();
            @__ctrl.Controls.Add(@__ctrl1);
            System.Web.UI.WebControls.DataGrid @__ctrl2;
            @__ctrl2 = this.@__BuildControltabledata();
            @__ctrl.Controls.Add(@__ctrl2);
            // All of the page's own output then comes from __Render__control1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the whole response body. It sets no-cache headers, adds a style block for the
        /// data grid, and, only when error is empty, a jQuery ready script that sets the tab title,
        /// sizes the chart and draws it with jqPlot. It ends with the widget container holding
        /// either the error text or the chart div and the optional grid.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            @__w.Write(@"
<style type=""text/css"">
    #tabledata tr:first-child 
    {
        font-weight: bold;   
    }
    #tabledata 
    {
        margin-bottom: 5px;   
    }
    #tabledata tr:nth-child(2n) 
    {
        background-color: #F6F6F6;
    }
    #tabledata tr:first-child 
    {
        background-color: #d5d5d5;   
    }
</style>

");
            // Compared with the empty string, so a null error counts as an error here and in the
            // later check, and the script is skipped.
            if ((error == "")) {
                // The title element, WTitle plus the tab id, is looked up in the top-level
                // document, so the widget can set a title outside its own frame. The title text is
                // JavaScript-string encoded.
                @__w.Write("\r\n<script type=\"text/javascript\">    \r\n   \r\n    $(document).ready(function() {\r\n        $(\'#WTitle");
                @__w.Write(this.TabControlID);
                @__w.Write("\', window.top.document).text(\"");
                @__w.Write(LS.Tr.Do("Chart", LS.Tr.TranslationEncoding.ScriptString));
                @__w.Write(": ");
                @__w.Write(HttpUtility.JavaScriptStringEncode(title));
                // Caps the chart div at the window height minus 70. With a 600px window, a chart
                // of 530px or more is set to 530px.
                @__w.Write("\");\r\n\r\n        //CHECK height > window\r\n        var winhei = $(window).height() - " +
                        "70;\r\n        if ($(\'#chart");
                @__w.Write(this.TabControlID);
                @__w.Write("\').height() >= winhei) $(\'#chart");
                @__w.Write(this.TabControlID);
                @__w.Write("\').height(winhei);\r\n\r\n        //if window is not too small -> show legend i" +
                        "n east. otherwise show in south\r\n        var showlegend = \"");
                // The legend position code becomes the JavaScript variable showlegend, which the
                // legend's location option reads later. The width check that would force s stays
                // commented out in the script.
                @__w.Write(HttpUtility.HtmlEncode(legendposition));
                @__w.Write("\";\r\n        // if($(\'#chart");
                @__w.Write(this.TabControlID);
                // jqPlot's default palette is cleared and refilled in a fixed order, so series
                // take their colors from this list in turn.
                @__w.Write("\').width() < 290) showlegend = \"s\";\r\n\r\n        $.jqplot.config.enablePlu" +
                        "gins = true;\r\n        $.jqplot.config.defaultColors = [];\r\n        $.jqplot.co" +
                        "nfig.defaultColors.push(\"#1d72aa\");\r\n        $.jqplot.config.defaultColors.push" +
                        "(\"#c44440\");\r\n        $.jqplot.config.defaultColors.push(\"#8cbb4e\");\r\n        $.j" +
                        "qplot.config.defaultColors.push(\"#795892\");\r\n        $.jqplot.config.defaultCol" +
                        "ors.push(\"#0099b2\");\r\n        $.jqplot.config.defaultColors.push(\"#f38533\");\r\n   " +
                        "     $.jqplot.config.defaultColors.push(\"#8baad1\");\r\n        $.jqplot.config.def" +
                        "aultColors.push(\"#DD5454\");\r\n        $.jqplot.config.defaultColors.push(\"#5464DD" +
                        "\");\r\n        $.jqplot.config.defaultColors.push(\"#DDDD54\");\r\n        $.jqplot.con" +
                        "fig.defaultColors.push(\"#54DDAF\");\r\n        $.jqplot.config.defaultColors.push" +
                        "(\"#DD9B54\");\r\n        $.jqplot.config.defaultColors.push(\"#14B32B\");\r\n        $.j" +
                        "qplot.config.defaultColors.push(\"#B35C14\");\r\n        $.jqplot.config.defaultCol" +
                        "ors.push(\"#1A2299\");\r\n        $.jqplot.config.defaultColors.push(\"#12E2E6\");\r\n  " +
                        "      $.jqplot.config.defaultColors.push(\"#E61244\");\r\n        $.jqplot.config.d" +
                        "efaultColors.push(\"#9C9DF0\");\r\n        $.jqplot.config.defaultColors.push(\"#9CF0" +
                        "C0\");\r\n        $.jqplot.config.defaultColors.push(\"#DEF09C\");\r\n        $.jqplot.c" +
                        "onfig.defaultColors.push(\"#DB9CF0\");\r\n        $.jqplot.config.defaultColors.pus" +
                        "h(\"#F0D09C\");\r\n        $.jqplot.config.defaultColors.push(\"#F09CAF\");\r\n        $" +
                        ".jqplot.config.defaultColors.push(\"#54DD69\");\r\n        $.jqplot.config.defaultC" +
                        "olors.push(\"#DD54CB\");\r\n        $.jqplot.config.defaultColors.push(\"#7B54DD\");\r\n\r\n  " +
                        "      var data = [");
                // Only the first element of chartdata is written, inside the brackets, so it must
                // already be JavaScript series syntax. An empty chartdata makes First throw during
                // rendering.
                @__w.Write(chartdata.First());
                @__w.Write("]; \r\n        ");
                // Pie charts get no ticks or legend variables. For other types, ticks and legend
                // are written raw, so they must already be JavaScript literals.
                if ((charttypeselected.ToLower() != "pie")) {
                    @__w.Write("\r\n        var ticks = ");
                    @__w.Write(ticks);
                    @__w.Write(";\r\n        var legend = ");
                    @__w.Write(legend);
                    @__w.Write(";\r\n        ");
                }
                @__w.Write("\r\n\r\n            var plot");
                @__w.Write(this.TabControlID);
                @__w.Write(" = jQuery.jqplot(\'chart");
                @__w.Write(this.TabControlID);
                @__w.Write("\',\r\n                data,\r\n                {\r\n                    ");
                // Pie charts drop the grid padding to zero so the pie fills the plot area.
                if ((charttypeselected.ToLower() == "pie")) {
                    @__w.Write("\r\n                    gridPadding: { top: 0, right: 0, bottom: 0, left: 0 },\r\n      " +
                            "              ");
                }
                @__w.Write("\r\n                    grid: {\r\n                        borderWidth: 0,\r\n                " +
                        "        drawBorder: false,\r\n                        shadow: false,\r\n             " +
                        "           background: \"#FFFFFF\"\r\n                    }, //FFFFFF\r\n                  " +
                        "  animate: !$.jqplot.use_excanvas,\r\n                    highlighter: {\r\n               " +
                        "         show: true,\r\n                        sizeAdjust: 7.5,\r\n                     " +
                        "   tooltipAxes: \'both\',\r\n                        tooltipSeparator: \', \',\r\n               " +
                        "         tooltipOffset: 2,\r\n                        tooltipLocation: ");
                // Tooltips appear above points (n) for non-pie charts and below (s) for pie
                // charts.
                if ((charttypeselected.ToLower() != "pie")) {
                    @__w.Write("\"n\"");
                }
                else {
                    @__w.Write("\"s\"");
                }
                @__w.Write(",\r\n                        bringSeriesToFront: false,\r\n                        sh" +
                        "owMarker: false,\r\n                        textColor: \"#000000\"\r\n                      " +
                        "  ");
                // For pie, the tooltip skips axis formatting and shows the label with the
                // percentage. The leading comma continues the highlighter object after textColor.
                if ((charttypeselected.ToLower() == "pie")) {
                    @__w.Write("\r\n                        ,\r\n                        useAxesFormatters: false,\r\n        " +
                            "                formatString: \'%s : <b>%P</b> \'\r\n                        ");
                }
                @__w.Write("\r\n                    },\r\n                    cursor: {\r\n                     " +
                        "   show: false\r\n                    },\r\n                    seriesDefaults: {\r\n  " +
                        "                      shadow: false,\r\n                        rendererOptions: {\r" +
                        "\n                            smooth: true,\r\n                            animation: { s" +
                        "how: true }, \r\n                            ");
                // Bar charts are drawn horizontally, which is why their categories go on the y
                // axis below rather than the x axis.
                if ((charttypeselected.ToLower() == "bar")) {
                    @__w.Write("\r\n                            barDirection: \'horizontal\'\r\n                       " +
                            "     ");
                }
                @__w.Write("\r\n                        },\r\n                        pointLabels: { show: " +
                        "true }\r\n                        ");
                // chartoptions is inserted raw inside seriesDefaults right after pointLabels, so
                // when non-empty it has to start with a comma for the object to stay valid.
                @__w.Write(chartoptions);
                @__w.Write("\r\n                        ");
                // Pie charts add a second rendererOptions key to the same object. In a JavaScript
                // object literal the later key wins, so these pie settings replace the earlier
                // smooth/animation block.
                if ((charttypeselected.ToLower() == "pie")) {
                    @__w.Write(",\r\n                        rendererOptions: {\r\n                            slice" +
                            "Margin: 4,\r\n                            showDataLabels: true,\r\n                 " +
                            "           smooth: true,\r\n                            animation: { show: tru" +
                            "e }\r\n                        }\r\n                        ");
                }
                @__w.Write("\r\n                    },\r\n                    ");
                // Three axis layouts. Charts that are neither pie nor bar get a category x axis
                // with ticks angled at -45 degrees and one-decimal y values. Bar charts put the
                // categories on the y axis. Pie charts get no axes block.
                if (((charttypeselected.ToLower() != "pie") 
                            && (charttypeselected.ToLower() != "bar"))) {
                    @__w.Write("\r\n                    axes: {\r\n                        xaxis: {\r\n                        " +
                            "    renderer: $.jqplot.CategoryAxisRenderer,\r\n                            labelRen" +
                            "derer: $.jqplot.CanvasAxisLabelRenderer,\r\n                            tickRendere" +
                            "r: $.jqplot.CanvasAxisTickRenderer,\r\n                            ticks: ticks,\r" +
                            "\n                            tickOptions: {\r\n                                angle: -45,\r" +
                            "\n                                fontFamily: \'Courier New\',\r\n                          " +
                            "      fontSize: \'9pt\'\r\n                            }\r\n                        },\r\n   " +
                            "                    yaxis: {\r\n                            tickOptions: {\r\n             " +
                            "                   formatString: \'%.1f\'\r\n                            }\r\n              " +
                            "          }\r\n                    },\r\n                    ");
                }
                else {
                    if ((charttypeselected.ToLower() == "bar")) {
                        @__w.Write("\r\n                    axes: {\r\n                        yaxis: {\r\n                   " +
                                "         renderer: $.jqplot.CategoryAxisRenderer,\r\n                            t" +
                                "icks: ticks,\r\n                            tickOptions: {\r\n                   " +
                                "             formatString: \'%.1f\'\r\n                            }\r\n                " +
                                "        }\r\n                    },\r\n                    ");
                    }
                }
                @__w.Write("\r\n                    legend: {\r\n                        show: ");
                // Here showlegend is the C# flag that decides visibility. The JavaScript variable
                // of the same name, holding the position code, supplies the location.
                if (showlegend) {
                    @__w.Write("true");
                }
                else {
                    @__w.Write("false");
                }
                @__w.Write(",\r\n                        placement: \"insideGrid\",\r\n                        locat" +
                        "ion: showlegend \r\n                        ");
                // Only non-pie charts pass a labels option to the legend.
                if ((charttypeselected.ToLower() != "pie")) {
                    @__w.Write("\r\n                        ,\r\n                        labels: legend\r\n       " +
                            "                 ");
                }
                // Unbinding mousemove before binding keeps handlers from stacking if the script
                // runs again for the same chart id.
                @__w.Write("\r\n                    }\r\n            });\r\n\r\n                 \r\n\r\n\r" +
                        "\n\r\n        //Capture mouse position for highlighter\r\n        $(\"#chart");
                @__w.Write(this.TabControlID);
                @__w.Write("\").off(\"mousemove\");\r\n        $(\"#chart");
                @__w.Write(this.TabControlID);
                // Stores the pointer position relative to the chart, shifted 10px right and 20px
                // up, for the highlighter. It then shrinks an oversized legend to a scrolling box.
                // For example, with a 300px container and a 280px legend, 280 + 30 > 300, so the
                // legend becomes 265px tall.
                @__w.Write("\").on(\"mousemove\", function(event) {\r\n            window.mousex = event.clie" +
                        "ntX - $(this).offset().left + 10 + $(window).scrollLeft();\r\n            ;\r\n       " +
                        "     window.mousey = event.clientY - $(this).offset().top - 20 + $(window).scrollT" +
                        "op();\r\n            \r\n            /* handle too big legend */\r\n            var le" +
                        "gendTable = $(\'#chart");
                @__w.Write(this.TabControlID);
                @__w.Write("\').find(\'table.jqplot-table-legend\');    \r\n            if(legendTable.height() +" +
                        " 30 > legendTable.parent().height()) {\r\n                legendTable.css(\'displa" +
                        "y\', \'block\');\r\n                legendTable.css(\'z-index\', 5);\r\n                leg" +
                        "endTable.css(\'height\', legendTable.parent().height() - 35 + \'px\');\r\n             " +
                        "   legendTable.css(\'overflow-y\', \'scroll\');\r\n                legendTable.css(\'top\'" +
                        ", \'5px\');\r\n            }\r\n        });\r\n//On resize-> recalculate plot\r\n\r\n\r\n   " +
                        "     $(\"#widget");
                // Each resize of the enclosing .drbox redraws the plot with axes reset, so ticks
                // and scale are recomputed for the new size.
                @__w.Write(this.TabControlID);
                @__w.Write("\").closest(\'.drbox\').resize(function(event) {\r\n            plot");
                @__w.Write(this.TabControlID);
                @__w.Write(".replot({ resetAxes: true });\r\n        });\r\n\r\n\r\n       \r\n        \r\n   " +
                        "     /* handle too big legend (ie9... still propblem) */\r\n        var legendTable" +
                        " = $(\'#chart");
                // Runs once after drawing, with a plain height test without the 30px margin. It
                // also prepends an empty header row before turning the legend into a scrolling
                // box.
                @__w.Write(this.TabControlID);
                @__w.Write("\').find(\'table.jqplot-table-legend\');    \r\n        if(legendTable.height() > leg" +
                        "endTable.parent().height()) {\r\n            legendTable.prepend(\'<thead><tr><th></th" +
                        "></tr></thead>\');\r\n            legendTable.css(\'display\', \'block\');\r\n            legend" +
                        "Table.css(\'z-index\', 5);\r\n            legendTable.css(\'height\', legendTable.parent(" +
                        ").height() - 35 + \'px\');\r\n            legendTable.css(\'overflow-y\', \'scroll\');\r\n   " +
                        "         legendTable.css(\'top\', \'5px\');\r\n        }\r\n        \r\n        $(\'#widget");
                // Removes for attributes from labels in this widget. A delegated click handler on
                // document, which also covers labels added later, then clicks and focuses the
                // element just before each label.
                @__w.Write(this.TabControlID);
                @__w.Write(" label\').removeAttr(\'for\');\r\n        $(document).on(\'click\', \'#widget");
                @__w.Write(this.TabControlID);
                @__w.Write(" label\', function() {\r\n            $(this).prev().trigger(\'click\');\r\n            $" +
                        "(this).prev().trigger(\'focus\');\r\n        });        \r\n\r\n    });\r\n</script>\r\n");
            }
            // The container id combines widget with TabControlID, matching the ids the script
            // targets. Controls[0] is the settings form, so the edit panel is output even when an
            // error is shown.
            @__w.Write("\r\n\r\n<div class=\"dragbox-content\" id=\"widget");
            @__w.Write(this.TabControlID);
            @__w.Write("\">\r\n  ");
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n\r\n  ");
            // A non-empty error replaces both the chart and the data table with a single span.
            if ((error != "")) {
                @__w.Write("\r\n  <span class=\"rred\">");
                @__w.Write(error);
                @__w.Write("</span>\r\n  ");
            }
            else {
                @__w.Write("\r\n  <div id=\"chart");
                @__w.Write(this.TabControlID);
                // height is written straight into the CSS before px. min-height keeps the chart at
                // least 200px tall whatever value it has.
                @__w.Write("\" style=\"width:100%; height:");
                @__w.Write(height);
                @__w.Write("px; min-height: 200px;\"> </div>\r\n  <div id=\"dataTable");
                @__w.Write(this.TabControlID);
                @__w.Write("\">\r\n    ");
                // The grid, index 1 of the page's children, is rendered only when showdata is set.
                // Otherwise the dataTable div stays empty.
                if (showdata) {
                    parameterContainer.Controls[1].RenderControl(@__w);
                    @__w.Write("\r\n    ");
                }
                @__w.Write("\r\n  </div>\r\n  ");
            }
            @__w.Write("\r\n\r\n</div>\r\n");
        }

        /// <summary>
        /// Builds the control tree, registers the shared file dependencies, then turns on request
        /// validation so request values read later are checked by ASP.NET.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.widgets_chart_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed value that identifies this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 973237436;
        }

        /// <summary>
        /// Defers entirely to the base page's request processing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
