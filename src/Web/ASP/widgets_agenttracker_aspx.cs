/*
 * Builds an agent-report widget page: a hidden settings form and, below it, one block per tracked
 * agent with optional statistics, a chart and a data table. FrameworkInitialize builds the control
 * tree: one form holding fifteen controls added in a fixed order. Two render delegates then write
 * the markup, and they reach those controls only by position in the Controls collections. The
 * page-level renderer writes the CSS and jQuery/jqPlot script and the agent blocks. It reads
 * index-aligned lists from the base type (data, chartdata, agentdata and the others), which must
 * already be filled, with at least data.Count entries each, when rendering starts.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.Text.RegularExpressions;
    using System.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using LS;
    
    
    #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
    /// <summary>
    /// Page class that extends Widgets_AgentTracker. Every field the renderers read (data,
    /// chartdata, datestart, error, TabControlID and the rest) and AutoRefresh come from that base
    /// type. This class only builds controls and writes markup. Implementing IHttpHandler lets the
    /// runtime hand requests to it, and ProcessRequest forwards each one to the Page pipeline.
    /// </summary>
    public class widgets_agenttracker_aspx : global::Widgets_AgentTracker, System.Web.IHttpHandler
    {

        /// <summary>
        /// Static flag shared by every instance. The first constructor to run sets it to true so
        /// that the dependency list is built once, not on each request.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Holds the wrapped dependency list built by the first constructor. FrameworkInitialize
        /// hands it to every later instance through AddWrappedFileDependencies.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public widgets_agenttracker_aspx()
        {
            string[] dependencies;
            // Set on every instance, before the one-time block, so each page object knows its own
            // virtual path, even when the static state already exists.
            this.AppRelativeVirtualPath = "~/Widgets/AgentTracker.aspx";
            // Only the first instance sees false here. Later instances skip straight past and
            // reuse the static list.
            if ((global::ASP.widgets_agenttracker_aspx.@__initialized == false))
            {
                // Two entries: the markup file and its code file. A change to either one
                // invalidates this page type.
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/AgentTracker.aspx";
                dependencies[1] = "~/Widgets/AgentTracker.aspx.cs";
                // The flag is set only after the wrapped list is stored. A reader that sees
                // __initialized as true therefore finds __fileDependencies already filled in that
                // order.
                global::ASP.widgets_agenttracker_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.widgets_agenttracker_aspx.@__initialized = true;
            }
        }

        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Creates the team list. It stores the instance in the selectteams field before returning,
        /// so base-class code and the form renderer share this one object. No items are added here,
        /// so the list stays empty unless something fills it before render. The client script reads
        /// its value and treats '0' as the case that shows the two agent rows.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlselectteams()
        {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DropDownList();
            this.@selectteams = @__ctrl;
            // Applies the page's style sheet theme skin to the new control, before any
            // markup-level property such as ID is assigned. Properties set afterwards therefore
            // take precedence over skin values.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "selectteams";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Creates the first agent list and assigns the selectagent field. The client script
        /// compares its value with selectagent2 whenever the second list changes. Like the team
        /// list, it gets no items here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlselectagent()
        {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DropDownList();
            this.@selectagent = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "selectagent";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Creates the second agent list. The change handler in the page script resets this list to
        /// 0 when it equals selectagent, so the same agent can't be chosen twice in the browser.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlselectagent2()
        {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DropDownList();
            this.@selectagent2 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "selectagent2";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// First report option. Its value "0" is what the title script tests for: with this option
        /// selected the widget title falls back to the "Agent tracker" caption and does not use the
        /// item text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control3()
        {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.@Text = "None";
            @__ctrl.@Value = "0";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Second report option, value "1". When it is selected, the title script uses its Text as
        /// the widget title.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control4()
        {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.@Text = "Public notes before closed";
            @__ctrl.@Value = "1";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Third report option, value "2". As with value "1", its Text becomes the title prefix.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control5()
        {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.@Text = "Ticket types solved";
            @__ctrl.@Value = "2";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Fills the report list with three items in a fixed order: values 0, 1 and 2. A
        /// DropDownList always has a selected item, the first one by default, so with nothing
        /// posted the report is "None". That case takes the default-title path in the script.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control2(System.Web.UI.WebControls.ListItemCollection @__ctrl)
        {
            #line 44 ""
            
            System.Web.UI.WebControls.ListItem @__ctrl1 = this.@__BuildControl__control3();

            @__ctrl.Add(@__ctrl1);
            
            #line 45 ""
            
            System.Web.UI.WebControls.ListItem @__ctrl2 = this.@__BuildControl__control4();

            @__ctrl.Add(@__ctrl2);
            
            #line 46 ""
            
            System.Web.UI.WebControls.ListItem @__ctrl3 = this.@__BuildControl__control5();

            @__ctrl.Add(@__ctrl3);
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Creates the report list and assigns selectreport. The renderer reads
        /// selectreport.SelectedValue and SelectedItem.Text while writing the title script, so this
        /// control must exist, with its items, before rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlselectreport()
        {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DropDownList();
            this.@selectreport = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "selectreport";
            
            #line 44 ""
            // Items are added after the ID is set. The list then holds the three options every
            // time the page is built, because view state is turned off for the page.
            this.@__BuildControl__control2(@__ctrl.Items);
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Creates the lower bound box of the amount range. The form renderer writes it just before
        /// a literal hyphen, and it gets a right margin so the hyphen has space on its left.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControltxtrange1()
        {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@txtrange1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtrange1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 50px;margin-right: 5px");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "required");
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Upper bound box of the amount range. It mirrors txtrange1 with a left margin, so the
        /// pair renders as "[box] - [box]".
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControltxtrange2()
        {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.@txtrange2 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtrange2";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 50px;margin-left: 5px");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "required");
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// First date-range radio button, value "0". When it is checked, rangeEnabling in the page
        /// script enables rangeselect and disables the explicit date inputs and the "today" box.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputRadioButton @__BuildControlrangeTypeAT1()
        {
            System.Web.UI.HtmlControls.HtmlInputRadioButton @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputRadioButton();
            this.@rangeTypeAT1 = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "radio");
            // Both radio buttons share the name "rangeTypeAT", so the browser treats them as one
            // group and at most one is posted.
            @__ctrl.Name = "rangeTypeAT";
            @__ctrl.ID = "rangeTypeAT1";
            @__ctrl.Value = "0";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Creates the preset range list. No options are added here. The title script shows the
        /// text of its selected option when rangeTypeAT1 is checked, so with no options that part
        /// of the title is empty.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlSelect @__BuildControlrangeselect()
        {
            System.Web.UI.HtmlControls.HtmlSelect @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlSelect();
            this.@rangeselect = @__ctrl;
            @__ctrl.ID = "rangeselect";
            @__ctrl.Name = "rangeselect";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Second radio button, value "1". When it is checked, rangeEnabling enables the start date
        /// and "today" box, enables the end date only when "today" is unchecked, and disables
        /// rangeselect.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputRadioButton @__BuildControlrangeTypeAT2()
        {
            System.Web.UI.HtmlControls.HtmlInputRadioButton @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputRadioButton();
            this.@rangeTypeAT2 = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "radio");
            @__ctrl.Name = "rangeTypeAT";
            @__ctrl.ID = "rangeTypeAT2";
            @__ctrl.Value = "1";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Chart option "Pie". The renderer lower-cases SelectedValue and compares it with "pie".
        /// That case drops ticks, legend labels and axes and uses pie-specific renderer options.
        /// The Text holds an image tag, so the icon appears beside the label.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control7()
        {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.@Value = "Pie";
            @__ctrl.@Text = "<img src=\"images/chart_pie.png\" width=\"16\" height=\"16\" /> Pie";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Chart option "Column". It matches neither "pie" nor "bar" in the renderer, so it takes
        /// the same branch as "Line": a category x-axis built from ticks.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control8()
        {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.@Value = "Column";
            @__ctrl.@Text = "<img src=\"images/chart_column.png\" width=\"16\" height=\"16\" /> Column";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Chart option "Bar". The renderer adds horizontal bar direction and puts the category
        /// ticks on the y-axis, not the x-axis.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control9()
        {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.@Value = "Bar";
            @__ctrl.@Text = "<img src=\"images/bar.png\" width=\"16\" height=\"16\" /> Bar";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Chart option "Line". It is treated exactly like "Column" by the renderer; the two differ
        /// only in what jqPlot receives as chartoptions, if anything.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control10()
        {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.@Value = "Line";
            @__ctrl.@Text = "<img src=\"images/chart_line.png\" width=\"16\" height=\"16\" /> Line";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Adds the four chart options in order: Pie, Column, Bar, Line. With nothing posted, the
        /// first item leads to the pie layout.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control6(System.Web.UI.WebControls.ListItemCollection @__ctrl)
        {
            #line 103 ""
            
            System.Web.UI.WebControls.ListItem @__ctrl1 = this.@__BuildControl__control7();

            @__ctrl.Add(@__ctrl1);
            
            #line 104 ""
            
            System.Web.UI.WebControls.ListItem @__ctrl2 = this.@__BuildControl__control8();

            @__ctrl.Add(@__ctrl2);
            
            #line 105 ""
            
            System.Web.UI.WebControls.ListItem @__ctrl3 = this.@__BuildControl__control9();

            @__ctrl.Add(@__ctrl3);
            
            #line 106 ""
            
            System.Web.UI.WebControls.ListItem @__ctrl4 = this.@__BuildControl__control10();

            @__ctrl.Add(@__ctrl4);
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Creates the chart type radio list, laid out horizontally at 300 pixels wide. The
        /// renderer reads charttype.SelectedValue several times, so this control must be built
        /// before rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.RadioButtonList @__BuildControlcharttype()
        {
            System.Web.UI.WebControls.RadioButtonList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.RadioButtonList();
            this.@charttype = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "charttype";
            @__ctrl.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(300D, System.Web.UI.WebControls.UnitType.Pixel);
            // With four items and four columns, every option sits on a single row.
            @__ctrl.RepeatColumns = 4;
            
            #line 102 ""
            this.@__BuildControl__control6(@__ctrl.Items);
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Creates the "Show data table" box. When it is checked and a data set has at least two
        /// columns, the renderer writes a two-column HTML table under each chart.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlchkdatatable()
        {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@chkdatatable = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Text = "Show data table";
            @__ctrl.ID = "chkdatatable";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Creates the "Show legend" box. Its Checked state decides whether "true" or "false" is
        /// written into each chart's legend.show setting.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlchkShowlegend()
        {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@chkShowlegend = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Text = "Show legend";
            @__ctrl.ID = "chkShowlegend";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Legend position "nw". Each position value is HTML-encoded and written into the script's
        /// showlegend variable, which is then passed as the jqPlot legend location.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control12()
        {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.@Value = "nw";
            @__ctrl.@Text = "Top-Left";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Legend position "n", top centre inside the grid.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control13()
        {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.@Value = "n";
            @__ctrl.@Text = "Top";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Legend position "ne", top right.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control14()
        {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.@Value = "ne";
            @__ctrl.@Text = "Top-Right";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Legend position "e", right side.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control15()
        {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.@Value = "e";
            @__ctrl.@Text = "Right";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Legend position "se", bottom right.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control16()
        {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.@Value = "se";
            @__ctrl.@Text = "Bottom-Right";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Legend position "s", bottom.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control17()
        {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.@Value = "s";
            @__ctrl.@Text = "Bottom";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Legend position "sw", bottom left.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control18()
        {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.@Value = "sw";
            @__ctrl.@Text = "Bottom-Left";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Legend position "w", left side.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control19()
        {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.@Value = "w";
            @__ctrl.@Text = "Left";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Adds the eight legend positions clockwise from top-left. The first one, "nw", is the
        /// selected value when none was posted.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control11(System.Web.UI.WebControls.ListItemCollection @__ctrl)
        {
            #line 129 ""
            
            System.Web.UI.WebControls.ListItem @__ctrl1 = this.@__BuildControl__control12();

            @__ctrl.Add(@__ctrl1);
            
            #line 130 ""
            
            System.Web.UI.WebControls.ListItem @__ctrl2 = this.@__BuildControl__control13();

            @__ctrl.Add(@__ctrl2);
            
            #line 131 ""
            
            System.Web.UI.WebControls.ListItem @__ctrl3 = this.@__BuildControl__control14();

            @__ctrl.Add(@__ctrl3);
            
            #line 132 ""
            
            System.Web.UI.WebControls.ListItem @__ctrl4 = this.@__BuildControl__control15();

            @__ctrl.Add(@__ctrl4);
            
            #line 133 ""
            
            System.Web.UI.WebControls.ListItem @__ctrl5 = this.@__BuildControl__control16();

            @__ctrl.Add(@__ctrl5);
            
            #line 134 ""
            
            System.Web.UI.WebControls.ListItem @__ctrl6 = this.@__BuildControl__control17();

            @__ctrl.Add(@__ctrl6);
            
            #line 135 ""
            
            System.Web.UI.WebControls.ListItem @__ctrl7 = this.@__BuildControl__control18();

            @__ctrl.Add(@__ctrl7);
            
            #line 136 ""
            
            System.Web.UI.WebControls.ListItem @__ctrl8 = this.@__BuildControl__control19();

            @__ctrl.Add(@__ctrl8);
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Creates the legend position list and assigns drplegendposition. The form renderer draws
        /// it in the same table cell as the "Show legend" box.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.DropDownList @__BuildControldrplegendposition()
        {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DropDownList();
            this.@drplegendposition = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "drplegendposition";
            
            #line 128 ""
            this.@__BuildControl__control11(@__ctrl.Items);
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Creates the "Show agent data" box. When it is checked, each agent block also gets the
        /// assigned, resolved and SLA figures plus the detail table of subscriptions and timings.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlchkagentdata()
        {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
            this.@chkagentdata = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Text = "Show agent data";
            @__ctrl.ID = "chkagentdata";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Creates the save button and gives it the "widgetssavebutton" class. No click handler is
        /// attached here, so pressing it only posts the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlsave()
        {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.@save = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "widgetssavebutton";
            @__ctrl.ID = "save";
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Builds the settings form and its fifteen children. Each AddParsedSubObject call appends
        /// to the form's Controls, and __RenderWidgetForm draws the children by index 0 through 14.
        /// Adding, removing or reordering a control here therefore shifts every later index and
        /// puts inputs next to the wrong captions.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm()
        {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.@WidgetForm = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmwidget");
            @__ctrl.ID = "WidgetForm";
            // Posts from this form load into the window or frame named "frmwidget", not into the
            // page that shows the widget.
            @__ctrl.Target = "frmwidget";
            System.Web.UI.WebControls.DropDownList @__ctrl1;
            
            #line 21 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
            // Index 0: the team list.
            @__ctrl1 = this.@__BuildControlselectteams();

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            // From here on the same parser accessor appends each child, so the order of these
            // calls is the index order the form renderer depends on.
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line 50 ""
            
            System.Web.UI.WebControls.DropDownList @__ctrl3;
            
            #line 21 ""
            
            @__ctrl3 = this.@__BuildControlselectagent();
            
            #line default
            #line hidden
            // Index 1: first agent list.
            @__parser.AddParsedSubObject(@__ctrl3);
            
            #line 52 ""
            
            System.Web.UI.WebControls.DropDownList @__ctrl5;
            
            #line 22 ""
            
            @__ctrl5 = this.@__BuildControlselectagent2();
            
            #line default
            #line hidden
            // Index 2: second agent list.
            @__parser.AddParsedSubObject(@__ctrl5);
            
            #line 56 ""
            
            System.Web.UI.WebControls.DropDownList @__ctrl7;
            
            #line 42 ""
            
            @__ctrl7 = this.@__BuildControlselectreport();
            
            #line default
            #line hidden
            // Index 3: report list.
            @__parser.AddParsedSubObject(@__ctrl7);
            
            #line 50 ""
            
            System.Web.UI.WebControls.TextBox @__ctrl9;
            
            #line 50 ""
            
            @__ctrl9 = this.@__BuildControltxtrange1();
            
            #line default
            #line hidden
            // Index 4: lower amount box. Index 5, the upper box, follows right after.
            @__parser.AddParsedSubObject(@__ctrl9);
            
            #line 52 ""
            
            System.Web.UI.WebControls.TextBox @__ctrl11;
            
            #line 50 ""
            
            @__ctrl11 = this.@__BuildControltxtrange2();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl11);
            
            #line 66 ""
            
            System.Web.UI.HtmlControls.HtmlInputRadioButton @__ctrl13;
            
            #line 66 ""
            
            @__ctrl13 = this.@__BuildControlrangeTypeAT1();
            
            #line default
            #line hidden
            // Index 6: preset-range radio button, drawn beside rangeselect.
            @__parser.AddParsedSubObject(@__ctrl13);
            
            #line 68 ""
            
            System.Web.UI.HtmlControls.HtmlSelect @__ctrl15;
            
            #line 69 ""
            
            @__ctrl15 = this.@__BuildControlrangeselect();
            
            #line default
            #line hidden
            // Index 7: preset range list.
            @__parser.AddParsedSubObject(@__ctrl15);
            
            #line 73 ""
            
            System.Web.UI.HtmlControls.HtmlInputRadioButton @__ctrl17;
            
            #line 73 ""
            
            @__ctrl17 = this.@__BuildControlrangeTypeAT2();
            
            #line default
            #line hidden
            // Index 8: explicit-range radio button, drawn beside the raw date inputs.
            @__parser.AddParsedSubObject(@__ctrl17);
            
            #line 94 ""
            
            System.Web.UI.WebControls.RadioButtonList @__ctrl19;
            
            #line 100 ""
            
            @__ctrl19 = this.@__BuildControlcharttype();
            
            #line default
            #line hidden
            // Index 9: chart type list.
            @__parser.AddParsedSubObject(@__ctrl19);
            
            #line 98 ""
            
            System.Web.UI.WebControls.CheckBox @__ctrl21;
            
            #line 122 ""
            
            @__ctrl21 = this.@__BuildControlchkdatatable();
            
            #line default
            #line hidden
            // Index 10: data table box, drawn on its own row.
            @__parser.AddParsedSubObject(@__ctrl21);
            
            #line 117 ""
            
            System.Web.UI.WebControls.CheckBox @__ctrl23;
            
            #line 123 ""
            
            @__ctrl23 = this.@__BuildControlchkShowlegend();
            
            #line default
            #line hidden
            // Index 11: legend box. Index 12, the position list, shares its cell.
            @__parser.AddParsedSubObject(@__ctrl23);
            
            #line 125 ""
            
            System.Web.UI.WebControls.DropDownList @__ctrl25;
            
            #line 128 ""
            
            @__ctrl25 = this.@__BuildControldrplegendposition();
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl25);
            
            #line 126 ""
            
            System.Web.UI.WebControls.CheckBox @__ctrl27;
            
            #line 139 ""
            
            @__ctrl27 = this.@__BuildControlchkagentdata();
            
            #line default
            #line hidden
            // Index 13: agent data box.
            @__parser.AddParsedSubObject(@__ctrl27);
            
            #line 142 ""
            
            System.Web.UI.WebControls.Button @__ctrl29;
            
            #line 154 ""
            
            @__ctrl29 = this.@__BuildControlsave();
            
            #line default
            #line hidden
            // Index 14: save button, drawn after the table closes.
            @__parser.AddParsedSubObject(@__ctrl29);
            // From now on the form writes its markup through __RenderWidgetForm, not its default
            // child loop. A child shows up only where that method calls RenderControl on its
            // index.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderWidgetForm));
            return @__ctrl;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Writes the settings panel as a two-column table of captions and controls.
        /// parameterContainer is the form, and each Controls[n] call refers to the position set by
        /// the add order in __BuildControlWidgetForm. The start date, end date and "today" inputs
        /// are written as raw HTML, not as server controls. Their ids carry TabControlID, and their
        /// values come from datestart and dateend.
        /// </summary>
        private void @__RenderWidgetForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            
            #line 21 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
            // The panel starts hidden through inline style. Nothing in this method shows it.
            @__w.Write("\r\n        <div class=\"editpanel\" style=\"display: none\">\r\n            <table b" +
                    "order=\"0\" cellspacing=\"2\" cellpadding=\"2\">\r\n                <tr>\r\n                " +
                    "    <td>");
            
            #line 26 ""
            
                // Each caption comes from LS.Tr.Do with the same encoding argument, and the result
                // is written unchanged, followed by a literal colon.
                @__w.Write(LS.Tr.Do("Team", LS.Tr.TranslationEncoding.@__htutility));

            
            #line default
            #line hidden
            @__w.Write(":</td>\r\n                    <td>\r\n                        ");
            
            #line 28 ""
            
                // Index 0 (team list) in the Team row.
                parameterContainer.Controls[0].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n     " +
                    "               <td>");
            
            #line 34 ""
            
                @__w.Write(LS.Tr.Do("Agent", LS.Tr.TranslationEncoding.@__htutility));

            
            #line default
            #line hidden
            @__w.Write(":</td>\r\n                    <td>\r\n                        ");
            
            #line 36 ""
            
                parameterContainer.Controls[1].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n     " +
                    "               <td>");
            
            #line 40 ""
            
                // The second agent row reuses the "Agent" caption. The " 2" suffix is literal
                // markup written after it, so only "Agent" goes through LS.Tr.Do.
                @__w.Write(LS.Tr.Do("Agent", LS.Tr.TranslationEncoding.@__htutility));

            
            #line default
            #line hidden
            @__w.Write(" 2:</td>\r\n                    <td>\r\n                        ");
            
            #line 42 ""
            
                parameterContainer.Controls[2].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n     " +
                    "               <td>");
            
            #line 45 ""
            
                @__w.Write(LS.Tr.Do("Report", LS.Tr.TranslationEncoding.@__htutility));

            
            #line default
            #line hidden
            @__w.Write(":</td>\r\n                    <td>\r\n                        ");
            
            #line 46 ""
            
                // Index 3 (report list).
                parameterContainer.Controls[3].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n     " +
                    "               <td>");
            
            #line 54 ""
            
                @__w.Write(LS.Tr.Do("Amount range", LS.Tr.TranslationEncoding.@__htutility));

            
            #line default
            #line hidden
            @__w.Write(":</td>\r\n                    <td>\r\n                        ");
            
            #line 56 ""
            
                // Indexes 4 and 5 are written with only a hyphen between them, making one
                // "from-to" amount cell.
                parameterContainer.Controls[4].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("-");
            
            #line 57 ""
            
                parameterContainer.Controls[5].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n     " +
                    "               <td valign=\"top\">");
            
            #line 61 ""
            
                @__w.Write(LS.Tr.Do("Date range", LS.Tr.TranslationEncoding.@__htutility));

            
            #line default
            #line hidden
            @__w.Write(":</td>\r\n                    <td>\r\n                        <table>\r\n       " +
                    "                     <tr>\r\n                                <td valign=\"to" +
                    "p\">");
            
            #line 66 ""
            
                                    // Index 6, the preset radio button, sits in the top-left cell
                                    // of a nested table. Index 7, rangeselect, is drawn to its
                                    // right.
                                    parameterContainer.Controls[6].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                                <td>\r\n                               " +
                    "     ");
            
            #line 67 ""
            
                                    parameterContainer.Controls[7].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n                                </td>\r\n                            </tr>" +
                    "\r\n                            <tr>\r\n                                <td val" +
                    "ign=\"top\">");
            
            #line 71 ""
            
                                    // Index 8, the explicit radio button, starts the second row.
                                    // The raw date inputs follow in the cell to its right.
                                    parameterContainer.Controls[8].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                                <td>\r\n                " +
                    "                    <input type=\"hidden\"/>\r\n                                " +
                    "    <input type=\"text\" id=\"txtstartdate");
            
            #line 72 ""
            
                                    // The ids and names of the date inputs end in TabControlID.
                                    // The page script builds its selectors with the same suffix,
                                    // so each widget instance reaches only its own inputs.
                                    @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\" name=\"txtstartdate");
            
            #line 72 ""
            
                                                                    @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\" class=\"required\" value=\"");
            
            #line 72 ""
            
                                                                                                        // The start date input is pre-filled from datestart.
                                                                                                        // The end date input below is filled from dateend
                                                                                                        // the same way.
                                                                                                        @__w.Write(datestart);

            
            #line default
            #line hidden
            @__w.Write("\" style=\"margin-right: 5px\"/>-<input type=\"text\" id=\"txtenddate");
            
            #line 72 ""
            
                                                                                                                                                                     @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\" name=\"txtenddate");
            
            #line 72 ""
            
                                                                                                                                                                                                       @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\" class=\"required\" value=\"");
            
            #line 72 ""
            
                                                                                                                                                                                                                                                   @__w.Write(dateend);

            
            #line default
            #line hidden
            @__w.Write("\" style=\"margin-left: 5px\"/>\r\n                                    <br/>\r\n" +
                    "                                    <input type=\"checkbox\" id=\"chktoday");
            
            #line 74 ""
            
                                                            // The "today" box also gets TabControlID in its id
                                                            // and name, and the label below points at it through
                                                            // for.
                                                            @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\" name=\"chktoday");
            
            #line 74 ""
            
                                                                                   @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\"/>\r\n                                    <label for=\"chktoday");
            
            #line 75 ""
            
                                                  @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 75 ""
            
                                                                 @__w.Write(LS.Tr.Do("Use today as end range", LS.Tr.TranslationEncoding.@__htutility));

            
            #line default
            #line hidden
            @__w.Write("</label>\r\n                                </td>\r\n                            </" +
                    "tr>\r\n                        </table>\r\n                    </td>\r\n     " +
                    "           </tr>\r\n                <tr>\r\n                    <td width=\"68\">");
            
            #line 81 ""
            
                @__w.Write(LS.Tr.Do("Chart", LS.Tr.TranslationEncoding.@__htutility));

            
            #line default
            #line hidden
            @__w.Write(":</td>\r\n                    <td>");
            
            #line 82 ""
            
                // Index 9 (chart type), next to the Chart caption. The cell is 68 pixels wide.
                parameterContainer.Controls[9].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr" +
                    ">\r\n                    <td colspan=\"2\">");
            
            #line 96 ""
            
                // Index 10 (data table box) spans both columns.
                parameterContainer.Controls[10].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                    <" +
                    "td colspan=\"2\">");
            
            #line 119 ""
            
                parameterContainer.Controls[11].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n                        ");
            
            #line 120 ""
            
                // Index 12 (legend position) follows index 11 in the same cell.
                parameterContainer.Controls[12].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr" +
                    ">\r\n                    <td colspan=\"2\">");
            
            #line 128 ""
            
                // Index 13 (agent data box).
                parameterContainer.Controls[13].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                </tr>\r\n            </table>\r\n\r\n            ");
            
            #line 155 ""
            
                // Index 14, the save button, comes after the table but still inside the hidden
                // panel.
                parameterContainer.Controls[14].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n        </div>        \r\n    ");
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Sets page-wide options, then adds the form as the page's only parsed child and installs
        /// the page render delegate. In __Render__control1, parameterContainer.Controls[0]
        /// therefore always means this form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.widgets_agenttracker_aspx @__ctrl)
        {
            // The response is written as UTF-8.
            @__ctrl.ResponseEncoding = "utf-8";
            // View state is off. Control state after a postback comes only from the posted values
            // and from what this builder sets up, not from a hidden view-state field.
            @__ctrl.EnableViewState = false;
            // Event validation is off, so posted values such as dropdown options added in the
            // browser are not checked against the rendered option lists.
            @__ctrl.EnableEventValidation = false;
            // Culture is set before any control is created, so culture-dependent work during the
            // build runs under the request's culture.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            
            #line 18 ""
            
            // The whole form, with all fifteen children, is built here before the page delegate is
            // installed.
            @__ctrl1 = this.@__BuildControlWidgetForm();

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);
            // The page now renders through __Render__control1. Its markup is written there in
            // full, and the form appears only where that method renders Controls[0].
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Writes the page: a CSS block, one jQuery ready handler, change handlers and helpers,
        /// then the widget body. The body holds the settings form, either an error line or one
        /// block per data index, and finally the AutoRefresh output. The script and the body both
        /// loop over data.Count and index chartdata, ticks, legend, agentslist, agentdata,
        /// slapercentage, subscriptions and the timing lists with the same i. Each of those must
        /// hold at least data.Count entries.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            // Class name ends in TabControlID, so the box style applies only to this instance's
            // agent blocks. The script later equalizes heights by the same class.
            @__w.Write("\r\n<style type=\"text/css\">\r\n    .trackerpart");
            
            #line 159 ""
            
                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" \r\n    {\r\n        float: left; \r\n        padding: 5px; \r\n        border: s" +
                    "olid 1px #ccc; \r\n        box-shadow: 1px 1px 1px #ddd; \r\n        margin-right" +
                    ": 10px; \r\n        margin-bottom: 10px; \r\n        min-width: 350px; \r\n     " +
                    "   width: 96%;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(docu" +
                    "ment).ready(function() {\r\n        $(\'#WTitle");
            
            #line 173 ""
            
                // Sets the title element for this instance in the top-level document. The script
                // reaches up through window.top, so the title sits outside this page's own
                // document.
                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\', window.top.document).text(\'");
            
            #line 173 ""
            
                                                                             // Title prefix: the "Agent tracker" caption, using
                                                                             // the JS encoding argument, when the report value is
                                                                             // "0", otherwise the report item's text. The suffix
                                                                             // in brackets is the selected rangeselect text when
                                                                             // rangeTypeAT1 is checked, else "datestart -
                                                                             // dateend". With report 2 and explicit dates A and B
                                                                             // the title reads "Ticket types solved (A - B)".
                                                                             @__w.Write(selectreport.SelectedValue == "0" ? LS.Tr.Do("Agent tracker", LS.Tr.TranslationEncoding.@__js) : selectreport.SelectedItem.Text);

            
            #line default
            #line hidden
            @__w.Write(" (\' + ($(\"#widget");
            
            #line 173 ""
            
                                                                                                                                                                                                                                                     @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #rangeTypeAT1\").prop(\'checked\') ? $(\"#widget");
            
            #line 173 ""
            
                                                                                                                                                                                                                                                                                                                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #rangeselect option:selected\").text() : \'");
            
            #line 173 ""
            
                                                                                                                                                                                                                                                                                                                                                                           @__w.Write(datestart);

            
            #line default
            #line hidden
            @__w.Write(" - ");
            
            #line 173 ""
            
                                                                                                                                                                                                                                                                                                                                                                                                   @__w.Write(dateend);

            
            #line default
            #line hidden
            @__w.Write("\') + \')\');\r\n        \r\n        $(\"#widget");
            
            #line 175 ""
            
                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #txtstartdate");
            
            #line 175 ""
            
                                                 @__w.Write(TabControlID);

            
            #line default
            #line hidden
            // maxDate 0 keeps both date pickers from offering any day after today.
            @__w.Write("\").datepicker({\r\n            maxDate: 0,\r\n            dateFormat: \'");
            
            #line 176 ""
            
                            // Date format and first weekday come from the current user. The picker
                            // then matches the format the other pages use for that user.
                            @__w.Write(LS.User.Current().JDateFormat);

            
            #line default
            #line hidden
            @__w.Write("\',\r\n            onSelect: function(selected) {\r\n                $(\"#enddate" +
                    "");
            
            #line 178 ""
            
                                                    @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\").datepicker(\"option\", \"minDate\", selected);\r\n            },\r\n            fi" +
                    "rstDay: \'");
            
            #line 180 ""
            
                              @__w.Write(LS.User.Current().Firstdayofweek);

            
            #line default
            #line hidden
            @__w.Write("\'\r\n        });\r\n        \r\n        $(\"#widget");
            
            #line 183 ""
            
                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #txtenddate");
            
            #line 183 ""
            
                                               @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\").datepicker({\r\n            maxDate: 0,\r\n            dateFormat: \'");
            
            #line 184 ""
            
                            @__w.Write(LS.User.Current().JDateFormat);

            
            #line default
            #line hidden
            @__w.Write("\',\r\n            onSelect: function(selected) {\r\n                $(\"#startda" +
                    "te");
            
            #line 186 ""
            
                                                        @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\").datepicker(\"option\", \"maxDate\", selected);\r\n            },\r\n            fi" +
                    "rstDay: \'");
            
            #line 188 ""
            
                              @__w.Write(LS.User.Current().Firstdayofweek);

            
            #line default
            #line hidden
            // A click anywhere on the body closes every date picker. Clicks inside an input or
            // picker are stopped before they reach the body. Without that stop, the click that
            // opens a picker would bubble up and close it at once.
            @__w.Write("\'\r\n        });\r\n        \r\n        $(document).on(\'click\',\'body\', function" +
                    "() {\r\n            $(\".hasDatepicker\").datepicker(\"hide\");\r\n        });\r\n   " +
                    "     \r\n        $(document).on(\'click\',\'.hasDatepicker, .ui-datepicker\', functi" +
                    "on(event){\r\n            event.stopPropagation();\r\n        });\r\n        \r\n  " +
                    "      ");
            
            #line 199 ""
            
            // Writes one chart setup script per data index. Each block reassigns the same
            // JavaScript variable names (winhei, showlegend, data, ticks, legend), and jqplot is
            // called right after them. Each chart therefore reads the values set just above it.
            for (int i = 0; i < data.Count; i++) {

            
            #line default
            #line hidden
            
            #line 200 ""
            
                // Writes a chart only when the data set has rows and chartdata[i] has at least one
                // element. Otherwise no script is written for that index, and the empty chart div
                // stays as it is.
                if ((data[i].Rows.Count > 0) && (chartdata[i].Count() > 0)) {


            
            #line default
            #line hidden
            
            #line 202 ""
            
                    // Caps the chart div at 70 pixels less than the window height. A div of 800
                    // pixels in a 600-pixel window becomes 530 pixels high.
                    @__w.Write("\r\n                //CHECK height > window\r\n                var wi" +
                        "nhei = $(window).height() - 70;\r\n                if ($(\'#chart");
            
            #line 204 ""
            
                @__w.Write(i);

            
            #line default
            #line hidden
            
            #line 204 ""
            
                    @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\').height() >= winhei) $(\'#chart");
            
            #line 204 ""
            
                                                            @__w.Write(i);

            
            #line default
            #line hidden
            
            #line 204 ""
            
                                                                     @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\').height(winhei);\r\n\r\n                //if window is not too small -> show l" +
                    "egend in east. otherwise show in south\r\n                var showlegend = \"");
            
            #line 207 ""
            
                // The legend position is HTML-encoded and then placed in a JavaScript string. The
                // allowed values are only the eight compass codes from the list.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(drplegendposition.SelectedValue));

            
            #line default
            #line hidden
            @__w.Write("\";\r\n                // if($(\'#chart");
            
            #line 208 ""
            
                
                    @__w.Write(TabControlID);

            
            #line default
            #line hidden
            
            #line 208 ""
                                    // unshift prepends, so after the seven calls the first default
                                    // series colour is "#1d72aa" and the last of the seven is
                                    // "#8baad1", the reverse of the order written.
                                    @__w.Write("\').width() < 290) showlegend = \"s\";\r\n\r\n                $.jqplot.co" +
                        "nfig.enablePlugins = true;\r\n                $.jqplot.config.defaultColors.u" +
                        "nshift(\"#8baad1\");\r\n                $.jqplot.config.defaultColors.unshif" +
                        "t(\"#f38533\");\r\n                $.jqplot.config.defaultColors.unshift(\"#009" +
                        "9b2\");\r\n                $.jqplot.config.defaultColors.unshift(\"#795892\");\r" +
                        "\n                $.jqplot.config.defaultColors.unshift(\"#8cbb4e\");\r\n          " +
                        "      $.jqplot.config.defaultColors.unshift(\"#c44440\");\r\n                $." +
                        "jqplot.config.defaultColors.unshift(\"#1d72aa\");\r\n\r\n                var data = " +
                        "[");
            
            #line 218 ""
            
                // The first element of chartdata[i] is written verbatim between brackets. It must
                // already be valid JavaScript array content, since jqplot receives it as its data
                // argument.
                @__w.Write(chartdata[i].First());

            
            #line default
            #line hidden
            
            #line 218 ""
            
                                               @__w.Write("]; \r\n                ");
            
            #line 219 ""
            
                // Ticks and legend labels are declared only for non-pie charts, and they are
                // written verbatim. Pie setup never refers to them, so leaving them out keeps the
                // pie script free of those names.
                if (charttype.SelectedValue.ToLower() != "pie") {

            
            #line default
            #line hidden
            @__w.Write("\r\n                var ticks = ");
            
            #line 220 ""
            
                @__w.Write(ticks[i]);

            
            #line default
            #line hidden
            @__w.Write(";\r\n                var legend = ");
            
            #line 221 ""
            
                @__w.Write(legend[i]);

            
            #line default
            #line hidden
            @__w.Write(";\r\n                ");
            
            #line 222 ""
            
                }

            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                var plot");
            
            #line 224 ""
            
                // The chart is drawn into the div whose id is "chart" followed by the data index
                // and TabControlID. The body loop writes exactly that id for the same i.
                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" = jQuery.jqplot(\'chart");
            
            #line 224 ""
            
                                                                @__w.Write(i);

            
            #line default
            #line hidden
            
            #line 224 ""
            
                                                                        @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\', data,\r\n                    {\r\n                        ");
            
            #line 226 ""
            
                        // Pie charts get zero grid padding so the pie fills the div.
                        if (charttype.SelectedValue.ToLower() == "pie") {

            
            #line default
            #line hidden
            @__w.Write("\r\n                        gridPadding: { top: 0, right: 0, bottom: 0, left: " +
                        "0 },\r\n                        ");
            
            #line 228 ""
            
                        }

            
            #line default
            #line hidden
            // Animation is turned off when jqPlot is running on excanvas. The grid has no border,
            // shadow or coloured background.
            @__w.Write("\r\n                        grid: {\r\n                            borderWidt" +
                        "h: 0,\r\n                            drawBorder: false,\r\n                 " +
                        "           shadow: false,\r\n                            background: \"#FFFFF" +
                        "F\"\r\n                        },//FFFFFF\r\n                     " +
                        "   animate: !$.jqplot.use_excanvas,\r\n                        highlighter:" +
                        " {\r\n                            show: true,\r\n                            size" +
                        "Adjust: 7.5,\r\n                            tooltipAxes: \'both\',\r\n             " +
                        "               tooltipSeparator: \', \',\r\n                            tooltip" +
                        "Offset: 2,\r\n                            tooltipLocation: \"ne\",\r\n            " +
                        "                bringSeriesToFront: false,\r\n                            show" +
                        "Marker: false,\r\n                            textColor: \"#000000\"\r\n         " +
                        "               },\r\n                        cursor: {\r\n                 " +
                        "           show: false\r\n                        },\r\n                        " +
                        "seriesDefaults: {\r\n                            shadow: false,\r\n                " +
                        "            rendererOptions: {\r\n                                smooth: tru" +
                        "e,\r\n                                animation: { show: true }\r\n              " +
                        "                  ");
            
            #line 258 ""
            
                                  // Bar charts keep the shared smooth and animation options and
                                  // add a horizontal bar direction inside the same rendererOptions
                                  // object.
                                  if (charttype.SelectedValue.ToLower() == "bar") {

            
            #line default
            #line hidden
            @__w.Write(",\r\n                                barDir" +
                        "ection: \'horizontal\'\r\n                                ");
            
            #line 261 ""
            
                                }

            
            #line default
            #line hidden
            @__w.Write("\r\n                            },\r\n                            pointLabels" +
                        ": { show: false }\r\n                            ");
            
            #line 264 ""
            
                // chartoptions is written inside seriesDefaults right after pointLabels, so it
                // must be empty or begin with a comma for the object literal to stay valid.
                @__w.Write(chartoptions);

            
            #line default
            #line hidden
            @__w.Write("\r\n                        ");
            
            #line 265 ""
            
                        // For pie, a second rendererOptions key follows in the same object
                        // literal. The later key wins, so pie charts get slice margin and data
                        // labels, and the shared one above is replaced.
                        if (charttype.SelectedValue.ToLower() == "pie") {

            
            #line default
            #line hidden
            @__w.Write(",\r\n                            rendererOptions" +
                        ": {\r\n                                sliceMargin: 4,\r\n                        " +
                        "        showDataLabels: true,\r\n                                smooth: tr" +
                        "ue,\r\n                                animation: { show: true }\r\n                    " +
                        "        }\r\n                        ");
            
            #line 271 ""
            
                        }

            
            #line default
            #line hidden
            @__w.Write("\r\n                        },\r\n                        ");
            
            #line 273 ""
            
                        // Column and line charts get a category x-axis built from ticks, with
                        // canvas tick labels at 0 degrees, and a y-axis showing one decimal place.
                        if (charttype.SelectedValue.ToLower() != "pie" && charttype.SelectedValue.ToLower() != "bar") {

            
            #line default
            #line hidden
            @__w.Write("\r\n                        axes: {\r\n                            xaxis: {\r\n" +
                        "                                renderer: $.jqplot.CategoryAxisRenderer,\r\n" +
                        "                                labelRenderer: $.jqplot.CanvasAxisLabelRenderer,\r\n" +
                        "                                tickRenderer: $.jqplot.CanvasAxisTickRenderer,\r\n" +
                        "                                ticks: ticks,\r\n" +
                        "                                tickOptions: {\r\n" +
                        "                                    angle: 0,\r\n" +
                        "                                    fontFamily: \'Courier New\',\r\n" +
                        "                                    fontSize: \'9pt\'\r\n" +
                        "                                }\r\n" +
                        "                            },\r\n" +
                        "                            yaxis: {\r\n" +
                        "                                tickOptions: {\r\n" +
                        "                                          formatString: \'%.1f\'\r\n" +
                        "                                        }\r\n" +
                        "                            }\r\n" +
                        "                        },\r\n                        ");
            
            #line 293 ""
            
                        }
                        else if (charttype.SelectedValue.ToLower() == "bar") {

            
            #line default
            #line hidden
            // Bar charts place the category ticks on the y-axis, matching the horizontal bars.
            @__w.Write("\r\n                        axes: {\r\n                            yaxis: {\r\n " +
                        "                               renderer: $.jqplot.CategoryAxisRenderer,\r\n   " +
                        "                             ticks: ticks,\r\n                                t" +
                        "ickOptions: {\r\n                                          formatString: \'%" +
                        ".1f\'\r\n                                        }\r\n                         " +
                        "   }\r\n                        },\r\n                        ");
            
            #line 302 ""
            
                        }

            
            #line default
            #line hidden
            @__w.Write("\r\n                        legend: {\r\n                            show: ");
            
            #line 304 ""
            
                                  // Writes the literal true or false into legend.show, depending
                                  // on the server-side Checked state of the legend box.
                                  if (chkShowlegend.Checked) {

            
            #line default
            #line hidden
            @__w.Write("true");
            
            #line 304 ""
            
                                                             }
                                                            else {

            
            #line default
            #line hidden
            @__w.Write("false");
            
            #line 306 ""
            
                                                             }

            
            #line default
            #line hidden
            @__w.Write(",\r\n                            placement: \"insideGrid\",\r\n                  " +
                        "          location: showlegend \r\n                            ");
            
            #line 309 ""
            
                            // Legend labels come from the legend array only for non-pie charts.
                            // Pie legends use jqPlot's own slice labels.
                            if (charttype.SelectedValue.ToLower() != "pie") {

            
            #line default
            #line hidden
            @__w.Write("\r\n                            ,labels: legend\r\n" +
                        "                            ");
            
            #line 311 ""
            
                            }

            
            #line default
            #line hidden
            @__w.Write("\r\n                        }\r\n                    }\r\n                );\r\n\r\n" +
                        "\r\n                //Capture mouse position for highlighter\r\n" +
                        "                $(\"#chart");
            
            #line 320 ""
            
                @__w.Write(i);

            
            #line default
            #line hidden
            
            #line 320 ""
            
                      @__w.Write(TabControlID);

            
            #line default
            #line hidden
            // mousemove is unbound before binding, so rendering the same script again does not
            // stack handlers on this chart div.
            @__w.Write("\").off(\"mousemove\");\r\n                $(\"#chart");
            
            #line 321 ""
            
                    @__w.Write(i);

            
            #line default
            #line hidden
            
            #line 321 ""
                          @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\").on(\"mousemove\", function(event) {\r\n                    window.mousex = eve" +
                        "nt.clientX - $(this).offset().left + 10 + $(window).scrollLeft();\r\n         " +
                        "           ;\r\n                    window.mousey = event.clientY - $(this" +
                        ").offset().top - 20 + $(window).scrollTop();\r\n            \r\n              " +
                        "      /* handle too big legend */\r\n                    var legendTable = $" +
                        "(\'#chart");
            
            #line 325 ""
            
                @__w.Write(i);

            
            #line default
            #line hidden
            
            #line 325 ""
                        @__w.Write(TabControlID);

            
            #line default
            #line hidden
            // On each mouse move, a legend taller than its container less 30 pixels becomes a
            // scrolling block 35 pixels shorter than the container. With a 200-pixel container and
            // a 180-pixel legend, 210 is greater than 200, so the legend is set to 165px and
            // scrolls.
            @__w.Write("\').find(\'table.jqplot-table-legend\');    \r\n                    if(legendTabl" +
                    "e.height() + 30 > legendTable.parent().height()) {\r\n                        lege" +
                    "ndTable.css(\'display\', \'block\');\r\n                        legendTable.css(\'z" +
                    "-index\', 5);\r\n                        legendTable.css(\'height\', legendTable.pa" +
                    "rent().height() - 35 + \'px\');\r\n                        legendTable.css(\'overf" +
                    "low-y\', \'scroll\');\r\n                        legendTable.css(\'top\', \'5px\');\r\n " +
                    "                   }\r\n                });\r\n        //On resize-> recalculat" +
                    "e plot\r\n\r\n\r\n                $(\"#widget");
            
            #line 336 ""
            
                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            // When the enclosing .drbox is resized, the plot is redrawn with its axes reset to fit
            // the new size.
            @__w.Write("\").closest(\'.drbox\').resize(function(event) {\r\n                    plot");
            
            #line 337 ""
            
                 @__w.Write(TabControlID);

            
            #line default
            #line hidden
            // The loop writes this block once per chart. Unbinding first leaves a single click
            // handler on .submit elements, not one per chart.
            @__w.Write(".replot({ resetAxes: true });\r\n                });\r\n\r\n\r\n                $(\".s" +
                    "ubmit\").off(\"click\");\r\n                $(\".submit\").on(\"click\", function(even" +
                    "t) {\r\n                    event.preventdefault();\r\n\r\n                    $(" +
                    "this).closest(\'form\').submit();\r\n                });\r\n        \r\n             " +
                    "   /* handle too big legend (ie9... still propblem) */\r\n                var le" +
                    "gendTable = $(\'#chart");
            
            #line 347 ""
            
            @__w.Write(i);

            
            #line default
            #line hidden
            
            #line 347 ""
                                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            // The same overflow check runs once right after plotting, without the 30-pixel margin,
            // and also prepends an empty header row to the legend table.
            @__w.Write("\').find(\'table.jqplot-table-legend\');    \r\n                if(legendTable.hei" +
                    "ght() > legendTable.parent().height()) {\r\n                    legendTable.prepe" +
                    "nd(\'<thead><tr><th><\\/th><\\/tr><\\/thead>\');\r\n                    legendTable." +
                    "css(\'display\', \'block\');\r\n                    legendTable.css(\'z-index\', 5);\r" +
                    "\n                    legendTable.css(\'height\', legendTable.parent().height() - " +
                    "35 + \'px\');\r\n                    legendTable.css(\'overflow-y\', \'scroll\');\r\n       " +
                    "             legendTable.css(\'top\', \'5px\');\r\n                }\r\n           " +
                    " ");
            
            #line 353 ""
            
                }
            }

            
            #line default
            #line hidden
            @__w.Write("\r\n        \r\n        $(\'#widget");
            
            #line 356 ""
            
                // The for attribute is removed from every label in the widget. A click on a label
                // then triggers click and focus on the element just before it, so each label
                // controls the input it follows.
                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" label\').removeAttr(\'for\');\r\n        $(document).on(\'click\', \'#widget");
            
            #line 357 ""
            
                                   @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" label\', function() {\r\n            $(this).prev().trigger(\'click\');\r\n      " +
                    "      $(this).prev().trigger(\'focus\');\r\n        });\r\n        \r\n        if(" +
                    "$(\'#widget");
            
            #line 361 ""
            
                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #chktoday");
            
            #line 361 ""
            
                                             @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\').prop(\'checked\')) $(\'#widget");
            
            #line 361 ""
            
                                                                                                    // At load, the end date input is disabled when
                                                                                                    // "today" is already checked, matching the change
                                                                                                    // handler further down.
                                                                                                    @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #txtenddate");
            
            #line 361 ""
            
                                                                                                                               @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\').prop(\'disabled\', true);\r\n        else $(\'#widget");
            
            #line 362 ""
            
             @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #txtenddate");
            
            #line 362 ""
                                       @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\').prop(\'disabled\', false);\r\n\r\n        var hh = 0;\r\n        $(\'.trackerpart");
            
            #line 365 ""
            
                    // Every agent block is set to the height of the tallest one. Blocks of 120,
                    // 180 and 150 pixels all become 180 pixels, so the floated boxes line up.
                    @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\').each(function() {\r\n            if(hh < $(this).height()) hh = $(this).h" +
                    "eight();\r\n        });\r\n        $(\'.trackerpart");
            
            #line 367 ""
            
            @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\').css(\'height\', hh + \'px\');\r\n\r\n        var detheight = 0;\r\n        $(\'.extrade" +
                    "tails");
            
            #line 369 ""
            
            // The detail tables are equalized the same way, to their tallest height.
            @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\').each(function() {\r\n            if($(this).height() > detheight) detheight = " +
                    "$(this).height();\r\n        });\r\n        $(\'.extradetails");
            
            #line 371 ""
            
            @__w.Write(TabControlID);

            
            #line default
            #line hidden
            // Both helpers run once at load, so the agent rows and the range inputs match the
            // posted values before the user changes anything.
            @__w.Write("\').css(\'height\', detheight + \'px\');\r\n        \r\n        teamselect();\r\n\r\n  " +
                    "      rangeEnabling(\'");
            
            #line 374 ""
            
                     @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\');\r\n    });\r\n    \r\n    $(document).on(\'change\', \'#widget");
            
            #line 377 ""
            
                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            // When the second agent equals the first, it is reset to 0, so a comparison against
            // the same agent is undone in the browser.
            @__w.Write(" #selectagent2\', function (e) {\r\n        if ($(\'#widget");
            
            #line 378 ""
            
                                                                     @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #selectagent\').val() == $(\'#widget");
            
            #line 378 ""
            
                                                                                                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #selectagent2\').val()) {\r\n            $(\'#widget");
            
            #line 379 ""
            
                                                         @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #selectagent2\').val(0);\r\n        }\r\n    });\r\n\r\n    $(document).on(\'change\', \'#" +
                    "widget");
            
            #line 383 ""
            
                    @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #chktoday");
            
            #line 383 ""
                                             @__w.Write(TabControlID);

            
            #line default
            #line hidden
            // Checking "today" disables the end date input, and unchecking it enables the input
            // again.
            @__w.Write("\', function() {\r\n        if($(this).prop(\'checked\')) $(\'#widget");
            
            #line 384 ""
            
                                                                        @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #txtenddate\').prop(\'disabled\', true);\r\n        else $(\'#widget");
            
            #line 385 ""
            
                 @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #txtenddate\').prop(\'disabled\', false);\r\n    });\r\n    \r\n    $(document).on(\'cha" +
                    "nge\', \'#widget");
            
            #line 388 ""
            
                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            // teamselect shows the two agent rows when the team value is '0' and hides them for
            // any other team. It runs on every team change and once at load.
            @__w.Write(" #selectteams\', function() {\r\n        teamselect();\r\n    });\r\n    function teamse" +
                    "lect() {\r\n        if($(\'#widget");
            
            #line 391 ""
            
                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #selectteams\').val() == \'0\') {\r\n            $(\'#widget");
            
            #line 392 ""
            
                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            // parent().parent() climbs from the select through its td to the table row, so the
            // whole row, caption included, is shown or hidden.
            @__w.Write(" #selectagent\').parent().parent().show();\r\n            $(\'#widget");
            
            #line 393 ""
            
                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #selectagent2\').parent().parent().show();\r\n        }\r\n        else {\r\n     " +
                    "       $(\'#widget");
            
            #line 396 ""
            
                              @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #selectagent\').parent().parent().css(\'display\', \'none\');\r\n            $(" +
                    "\'#widget");
            
            #line 397 ""
            
                                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #selectagent2\').parent().parent().css(\'display\', \'none\');\r\n        }   \r\n" +
                    "    }\r\n    \r\n    $(document).on(\'change\', \'#widget");
            
            #line 401 ""
            
                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #rangeTypeAT1, #widget");
            
            #line 401 ""
                                                   @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write(" #rangeTypeAT2\', function() {\r\n        rangeEnabling(\'");
            
            #line 402 ""
            
                     @__w.Write(TabControlID);

            
            #line default
            #line hidden
            // rangeEnabling takes the TabControlID as tab and builds every selector from it.
            // Preset mode disables "today", start and end and enables rangeselect. Explicit mode
            // does the reverse, but leaves the end date disabled while "today" is checked.
            @__w.Write("\');\r\n    });\r\n    function rangeEnabling(tab) {\r\n        if($(\'#widget\' + tab " +
                    "+ \' #rangeTypeAT1\').prop(\'checked\')) {\r\n            $(\'#widget\' + tab + \' #c" +
                    "htoday\' + tab).prop(\'disabled\', \'disabled\');\r\n            $(\'#widget\' + tab " +
                    "+ \' #txtstartdate\'  + tab).prop(\'disabled\', \'disabled\');\r\n            $(\'#w" +
                    "idget\' + tab + \' #txtenddate\'  + tab).prop(\'disabled\', \'disabled\');\r\n        " +
                    "    $(\'#widget\' + tab + \' #rangeselect\').prop(\'disabled\', \'\');\r\n        }\r" +
                    "\n        else {\r\n            $(\'#widget\' + tab + \' #chktoday\'  + tab).prop(\'dis" +
                    "abled\', \'\');\r\n            $(\'#widget\' + tab + \' #txtstartdate\'  + tab).prop(" +
                    "\'disabled\', \'\');\r\n            if(!$(\'#widget\' + tab + \' #chktoday\'  + tab).pr" +
                    "op(\'checked\')) $(\'#widget\' + tab + \' #txtenddate\' + tab).prop(\'disabled\', \'\');\r" +
                    "\n            $(\'#widget\' + tab + \' #rangeselect\').prop(\'disabled\', \'disabled\');\r\n" +
                    "        }\r\n    }\r\n</script>\r\n<style type=\"text/css\">\r\n    #tabledatax tr:f" +
                    "irst-child, #tabledatay tr:first-child\r\n    {\r\n        font-weight: bold;\r\n" +
                    "        background-color: #D5D5D5;\r\n    }\r\n</style>\r\n<div class=\"dragbox-cont" +
                    "ent\" id=\"widget");
            
            #line 429 ""
            
                // The widget body div carries "widget" plus TabControlID, the prefix every
                // selector in the script starts from.
                @__w.Write(TabControlID);

            
            #line default
            #line hidden
            @__w.Write("\">\r\n    ");
            
            #line 430 ""
            
                // Controls[0] of the page is the settings form, written before any agent block.
                parameterContainer.Controls[0].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n    <div style=\"float: left; width: 100%; margin-bottom: 10px;\">\r\n    " +
                    "    ");
            
            #line 433 ""
            
                 // A non-empty error replaces all agent blocks with one encoded message. The loop
                 // below runs only when error is empty.
                 if (error != "") { 
                @__w.Write("<span class=\"rred\">");
                
                #line 433 ""
                @__w.Write(System.Web.HttpUtility.HtmlEncode(error));
                
                #line default
                #line hidden
                @__w.Write("</span>");
                
                #line 433 ""
                                                                     }
                else {
                    
                    #line default
                    #line hidden
                    
                    #line 435 ""
                    
                    		// One block per data index. agentslist[i] supplies the user id, and
                    		// every other per-agent list is read at the same i.
                    		for (int i = 0; i < data.Count; i++) {
                    		
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n            <div class=\"trackerpart");
                    
                    #line 437 ""
                    
                        @__w.Write(TabControlID);

                    
                    #line default
                    #line hidden
                    @__w.Write("\">\r\n                ");
                    
                    #line 438 ""
                    
                        // Reads the user's id, name, username, domain and image with agentslist[i]
                        // bound to @p1. The first row is taken directly, so agentslist[i] must
                        // name an existing user.
                        DataRow user = LS.DB.ExecuteDataset("SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htblusers.img FROM htblusers WHERE userid = @p1", LS.DB.NewDBParameter("@p1", agentslist[i])).Rows[0];

                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                <table>\r\n                    <tr>\r\n                 " +
                            "       <td>\r\n                            <img src=\"");
                    
                    #line 441 ""
                    
                        // The avatar comes from Thumbnail.aspx with the username and domain
                        // URL-encoded and a size of 20. The encoded image name follows.
                        @__w.Write(LS.General.PathPrefix());

                    
                    #line default
                    #line hidden
                    @__w.Write("Thumbnail.aspx?user=");
                    
                    #line 441 ""
                    
                                                             @__w.Write(System.Web.HttpUtility.UrlEncode(user["username"].ToString()));

                    
                    #line default
                    #line hidden
                    @__w.Write("&amp;domain=");
                    
                    #line 441 ""
                    
                                                                                                            @__w.Write(System.Web.HttpUtility.UrlEncode(user["userdomain"].ToString()));

                    
                    #line default
                    #line hidden
                    @__w.Write("&amp;size=20&amp;file=");
                    
                    #line 441 ""
                    
                                                                                                                                                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(user["img"]));

                    
                    #line default
                    #line hidden
                    
                    #line 441 ""
                    
                                                                                                                                                                                            // The result of GetUserImageVersion is appended
                                                                                                                                                                                            // right after the file name, unencoded and with no
                                                                                                                                                                                            // separator added here.
                                                                                                                                                                                            @__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", user["userdomain"].ToString(), user["username"].ToString()));

                    
                    #line default
                    #line hidden
                    @__w.Write("\" alt=\"\" width=\"20\" height=\"20\" hspace=\"6\" style=\"margin: 0px;\" class" +
                            "=\"avatar\">\r\n                        </td>\r\n                        <td>" +
                            "\r\n                            ");
                    
                    #line 443 ""
                    
                                  // Only the exact pair of domain ".." and username
                                  // "Unauthenticated" falls through to the "Built-in Admin" label.
                                  // Any other combination gets a name link or span.
                                  if ((user["userdomain"].ToString() != "..") || (user["username"].ToString() != "Unauthenticated")) {

                    
                    #line default
                    #line hidden
                    
                    #line 444 ""
                    
                        // Users in the AgentAccess role get a link to user.aspx with a
                        // "u||domain||username" popup key. Others get a plain span keyed
                        // "hdu||userid".
                        if (LS.User.Current().IsInRole(LS.Enums.Permission.AgentAccess)) {

                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                    <a class=\"popup clientname\" re" +
                            "l=\"u||");
                    
                    #line 446 ""
                    
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(user["userdomain"]));

                    
                    #line default
                    #line hidden
                    @__w.Write("||");
                    
                    #line 446 ""
                    
                                                              @__w.Write(System.Web.HttpUtility.HtmlEncode(user["username"]));

                    
                    #line default
                    #line hidden
                    @__w.Write("\" style=\"margin-left: 10px; color: #0084B4;\" href=\"");
                    
                    #line 446 ""
                    
                                                                                                                         @__w.Write(LS.General.PathPrefix());

                    
                    #line default
                    #line hidden
                    @__w.Write("user.aspx?username=");
                    
                    #line 446 ""
                    
                                                                                                                                                                @__w.Write(System.Web.HttpUtility.UrlEncode(user["username"].ToString()));

                    
                    #line default
                    #line hidden
                    @__w.Write("&amp;userdomain=");
                    
                    #line 446 ""
                    
                                                                                                                                                                                                @__w.Write(System.Web.HttpUtility.UrlEncode(user["userdomain"].ToString()));

                    
                    #line default
                    #line hidden
                    @__w.Write("\">");
                    
                    #line 446 ""
                    
                                                                                                                                                                                                                                                           @__w.Write(System.Web.HttpUtility.HtmlEncode(user["name"]));

                    
                    #line default
                    #line hidden
                    @__w.Write("</a>\r\n                                ");
                    
                    #line 447 ""
                    
                        }
                        else {

                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                    <span class=\"popup\" href=\"#\" r" +
                            "el=\"hdu||");
                    
                    #line 449 ""
                    
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(user["userid"]));

                    
                    #line default
                    #line hidden
                    @__w.Write("\" style=\"font-weight: bold; cursor: pointer; margin-left: 10px; white-" +
                            "space: nowrap;\">");
                    
                    #line 449 ""
                    
                                                                                                                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(user["name"]));

                    
                    #line default
                    #line hidden
                    @__w.Write("</span>\r\n                                ");
                    
                    #line 450 ""
                    
                        }
                    }
                    else {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                <b style=\"white-space: nowrap;\">Bui" +
                            "lt-in Admin</b>\r\n                            ");
                    
                    #line 452 ""
                    
                    }

                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                        </td>\r\n                        <td width=\"1" +
                            "00%\"></td>\r\n                    </tr>\r\n                </table>\r\n" +
                            "\r\n                ");
                    
                    #line 457 ""
                    
                    				// The statistics and details are written only when "Show agent
                    				// data" is checked. This branch reads agentdata[i] rows 0 and
                    				// 1, so each such table needs at least two rows.
                    				if (chkagentdata.Checked) { 
                    				
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                        <table class=\"agentticketstbl");
                    
                    #line 458 ""
                    
                                                @__w.Write(TabControlID);

                    
                    #line default
                    #line hidden
                    @__w.Write("\" style=\"margin-left: 15px; margin-top: 7px;\" cellpadding=\"2\">\r\n        " +
                            "                    <tr>\r\n                                <td>\r\n      " +
                            "                              <span style=\"font-weight: bold; font-si" +
                            "ze: 24px; margin-right: 5px; color: #000000;\">");
                    
                    #line 461 ""
                    
                        // Row 1 of agentdata[i] holds the assigned count, shown first. Row 0, the
                        // resolved count, follows in the next cell.
                        @__w.Write(agentdata[i].Rows[1]["cnt"]);

                    
                    #line default
                    #line hidden
                    @__w.Write("</span>\r\n                                    ");
                    
                    #line 462 ""
                    
                    								// The drill-down arrow appears only when the count's
                    								// text is not "0". It links to Tickets.aspx with the
                    								// user id and the date1 and date2 range.
                    								if (agentdata[i].Rows[1]["cnt"].ToString() != "0") {
                    
                    
                    #line default
                    #line hidden
                    @__w.Write("<a href=\"");
                    
                    #line 462 ""
                    
                                                                                                                                                                                        @__w.Write(LS.General.PathPrefix());

                    
                    #line default
                    #line hidden
                    @__w.Write("helpdesk/Tickets.aspx?uid=");
                    
                    #line 462 ""
                    
                                                                                                                                                                                                                                    @__w.Write(user["userid"]);

                    
                    #line default
                    #line hidden
                    @__w.Write("&date1=");
                    
                    #line 462 ""
                    
                                                                                                                                                                                                                                                                              @__w.Write(date1);

                    
                    #line default
                    #line hidden
                    @__w.Write("&date2=");
                    
                    #line 462 ""
                    
                                                                                                                                                                                                                                                                                                                       @__w.Write(date2);

                    
                    #line default
                    #line hidden
                    @__w.Write("\" style=\"font-weight: bold; font-size: 24px; margin-right: 5px; color: #" +
                            "0084B4;\"><img alt=\"\" src=\"");
                    
                    #line 462 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                                                          @__w.Write(LS.General.PathPrefix());

                    
                    #line default
                    #line hidden
                    @__w.Write("images/arrow-045.png\"/></a>");
                    
                    #line 462 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                                                                                                   }
                    								
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                    <br/>\r\n                     " +
                            "               <span  style=\"margin-right: 5px;\">");
                    
                    #line 464 ""
                    
                                                                @__w.Write(LS.Tr.Do("Assigned", LS.Tr.TranslationEncoding.@__htutility));

                    
                    #line default
                    #line hidden
                    @__w.Write("</span>\r\n                                </td>\r\n                            " +
                            "    <td style=\"border-left: solid 1px #ccc;\">\r\n                         " +
                            "           <span style=\"font-weight: bold; font-size: 24px; margin-le" +
                            "ft: 5px; color: #000000;\">");
                    
                    #line 467 ""
                    
                        @__w.Write(agentdata[i].Rows[0]["cnt"]);

                    
                    #line default
                    #line hidden
                    @__w.Write("</span>\r\n                                    ");
                    
                    #line 468 ""
                    
                                                                                                      if (agentdata[i].Rows[0]["cnt"].ToString() != "0") {
                    
                    
                    #line default
                    #line hidden
                    @__w.Write("<a href=\"");
                    
                    #line 468 ""
                    
                                                                                                                                                                                        @__w.Write(LS.General.PathPrefix());

                    
                    #line default
                    #line hidden
                    @__w.Write("helpdesk/Tickets.aspx?uid=");
                    
                    #line 468 ""
                    
                                                                                                                                                                                                                                    @__w.Write(user["userid"]);

                    
                    #line default
                    #line hidden
                    // The resolved link differs from the assigned one only by the extra tst=1
                    // query value.
                    @__w.Write("&tst=1&date1=");
                    
                    #line 468 ""
                    
                                                                                                                                                                                                                                                                               @__w.Write(date1);

                    
                    #line default
                    #line hidden
                    @__w.Write("&date2=");
                    
                    #line 468 ""
                    
                                                                                                                                                                                                                                                                                                                        @__w.Write(date2);

                    
                    #line default
                    #line hidden
                    @__w.Write("\" style=\"font-weight: bold; font-size: 24px; margin-left: 5px; color: #0" +
                            "084B4;\"><img alt=\"\" src=\"");
                    
                    #line 468 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                                                           @__w.Write(LS.General.PathPrefix());

                    
                    #line default
                    #line hidden
                    @__w.Write("images/arrow-045.png\"/></a>");
                    
                    #line 468 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                                                                                                    }
                    								
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                    <br/>\r\n                             " +
                            "       <span style=\"margin-left: 5px;\">");
                    
                    #line 470 ""
                    
                                                              @__w.Write(LS.Tr.Do("Resolved", LS.Tr.TranslationEncoding.@__htutility));

                    
                    #line default
                    #line hidden
                    @__w.Write("</span>\r\n                                </td>\r\n                       " +
                            "         <td style=\"border-left: solid 1px #ccc; position: relative;" +
                            "\">\r\n                                    <span style=\"position: abso" +
                            "lute; left: 45px; top: 2px;\"><b>");
                    
                    #line 473 ""
                    
                                                 // slapercentage[i] is written as a whole-number
                                                 // percent over a bar.
                                                 @__w.Write(slapercentage[i]);

                    
                    #line default
                    #line hidden
                    @__w.Write("%</b></span>\r\n                                    <span style=\"margin" +
                            "-left: 5px; background: url(\'");
                    
                    #line 474 ""
                    
                                                               @__w.Write(LS.General.PathPrefix());

                    
                    #line default
                    #line hidden
                    @__w.Write("images/red_gradient.png\') repeat-x; float: left; width: 100px;\">\r\n      " +
                            "                                  <img style=\"float: left;\" height=" +
                            "\"15\" src=\"");
                    
                    #line 475 ""
                    
                        @__w.Write(LS.General.PathPrefix());

                    
                    #line default
                    #line hidden
                    @__w.Write("images/green_gradient.png\" width=\"");
                    
                    #line 475 ""
                    
                                                                                                    // The green image width equals the percentage in
                                                                                                    // pixels over a 100-pixel red strip, so 73 gives 73
                                                                                                    // green pixels and 27 red pixels showing.
                                                                                                    @__w.Write(slapercentage[i]);

                    
                    #line default
                    #line hidden
                    @__w.Write("\" />\r\n                                    </span>\r\n                   " +
                            "                 ");
                    
                    #line 477 ""
                    
                    								// The red arrow to the sla=1 ticket list appears
                    								// whenever compliance is below 100.
                    								if (slapercentage[i] != 100) {
                    
                    
                    #line default
                    #line hidden
                    @__w.Write("<a style=\"margin-left: 5px;\" href=\"");
                    
                    #line 477 ""
                    
                                                                                                                                                                                                             @__w.Write(LS.General.PathPrefix());

                    
                    #line default
                    #line hidden
                    @__w.Write("helpdesk/Tickets.aspx?uid=");
                    
                    #line 477 ""
                    
                                                                                                                                                                                                                                                        @__w.Write(user["userid"]);

                    
                    #line default
                    #line hidden
                    @__w.Write("&sla=1&date1=");
                    
                    #line 477 ""
                    
                                                                                                                                                                                                                                                                                                                      @__w.Write(date1);

                    
                    #line default
                    #line hidden
                    @__w.Write("&date2=");
                    
                    #line 477 ""
                    
                                                                                                                                                                                                                                                                                                                                                               @__w.Write(date2);

                    
                    #line default
                    #line hidden
                    @__w.Write("\"><img alt=\"\" src=\"");
                    
                    #line 477 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                                          @__w.Write(LS.General.PathPrefix());

                    
                    #line default
                    #line hidden
                    @__w.Write("images/arrow-045-red.png\"/></a>");
                    
                    #line 477 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                                                                                                 }
                    								
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                    <br/>\r\n                             " +
                            "       <span style=\"margin-left: 5px;\">");
                    
                    #line 479 ""
                    
                                                              @__w.Write(LS.Tr.Do("SLA compliance", LS.Tr.TranslationEncoding.@__htutility));

                    
                    #line default
                    #line hidden
                    @__w.Write("</span>\r\n                                </td>\r\n                       " +
                            "     </tr>\r\n                        </table>\r\n                      " +
                            "  <table class=\"extradetails");
                    
                    #line 483 ""
                    
                    @__w.Write(TabControlID);

                    
                    #line default
                    #line hidden
                    @__w.Write("\" style=\"margin-left: 15px;\">\r\n                            ");
                    
                    #line 484 ""
                    
                            // The subscriptions row is written only when the table has rows. Each
                            // cell is skipped when its cnt text is "0".
                            if (subscriptions[i].Rows.Count > 0) {

                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                <tr>\r\n                             " +
                            "       <td>");
                    
                    #line 486 ""
                    
                                    @__w.Write(LS.Tr.Do("Subscriptions", LS.Tr.TranslationEncoding.@__htutility));

                    
                    #line default
                    #line hidden
                    @__w.Write(": </td>\r\n                                    ");
                    
                    #line 487 ""
                    
                                    foreach (DataRow row in subscriptions[i].Rows)
                                    {
                                        if (row["cnt"].ToString() != "0") {

                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                            <td title=\"");
                    
                    #line 490 ""
                    
                                                // Type "1" gets the "Secondary agent" title and type
                                                // "2" the internal-notes title. Any other type falls
                                                // through to "Can only view tickets". The icon below
                                                // follows the same three-way split.
                                                @__w.Write(row["type"].ToString() == "1" ? LS.Tr.Do("Secondary agent", LS.Tr.TranslationEncoding.@__htutility) : row["type"].ToString() == "2" ? LS.Tr.Do("Limited to internal notes", LS.Tr.TranslationEncoding.@__htutility) :
                                                LS.Tr.Do("Can only view tickets", LS.Tr.TranslationEncoding.@__htutility));

                    
                    #line default
                    #line hidden
                    @__w.Write("\">\r\n                                                <table>\r\n       " +
                            "                                             <tr>\r\n                " +
                            "                                        <td><img alt=\"\" src=\"");
                    
                    #line 494 ""
                    
                                                                    @__w.Write(LS.General.PathPrefix());

                    
                    #line default
                    #line hidden
                    @__w.Write("images/");
                    
                    #line 494 ""
                    
                                                                                              @__w.Write(row["type"].ToString() == "1" ? "agent.png" : row["type"].ToString() == "2" ? "note.gif" : "eye.png");

                    
                    #line default
                    #line hidden
                    @__w.Write("\"/></td>\r\n                                                        <td><" +
                            "b>");
                    
                    #line 495 ""
                    
                                                         @__w.Write(row["cnt"]);

                    
                    #line default
                    #line hidden
                    @__w.Write("</b></td>\r\n                                                    </tr>\r\n" +
                            "                                                </table>\r\n              " +
                            "                              </td>\r\n                                 " +
                            "       ");
                    
                    #line 499 ""
                    
                                                }
                                    }

                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                </tr>\r\n                            ");
                    
                    #line 501 ""
                    
                            }

                    
                    #line default
                    #line hidden
                    
                    #line 502 ""
                    
                    							// A value of -1 means no work time, and the row is
                    							// then left out. t is a number of minutes, and it is
                    							// split into whole days, the remaining hours and the
                    							// leftover minutes. For example, 1565 gives 1565/60
                    							// = 26, 26/24 = 1 ("1d"), 26 - 24 = 2 ("2h"), and
                    							// 1565 - (1440 + 120) = 5 ("5m").
                    							if (avgwork[i] != -1) {
                    								// t is already an int, so parsing its string form
                    								// gives back the same number.
                    								int t = avgwork[i];
                    								int minutes = int.Parse(t.ToString());
                    								int days = (minutes / 60) / 24;
                    								int hours = (minutes / 60) - (days * 24);
                    								minutes = minutes - ((days * 24 * 60) + (hours * 60));
                    							
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                <tr>\r\n                                    <td" +
                            ">");
                    
                    #line 507 ""
                    
                                    @__w.Write(LS.Tr.Do("Average time worked on tickets", LS.Tr.TranslationEncoding.@__htutility));

                    
                    #line default
                    #line hidden
                    @__w.Write(":</td>\r\n                                    <td>");
                    
                    #line 508 ""
                    
                                     @__w.Write(days > 0 ? days + "d " : "");

                    
                    #line default
                    #line hidden
                    
                    #line 508 ""
                                                          @__w.Write(hours > 0 ? hours + "h " : "");

                    
                    #line default
                    #line hidden
                    
                    #line 508 ""
                                                                                        // Minutes are shown when non-zero, or when days and
                                                                                        // hours are both zero. 0 gives "0m" and 120 gives
                                                                                        // "2h " with no minute part.
                                                                                        @__w.Write(minutes > 0 || days == 0 && hours == 0 ? minutes + "m" : "");

                    
                    #line default
                    #line hidden
                    @__w.Write("</td>\r\n                                </tr>\r\n                            ");
                    
                    #line 510 ""
                    
                    							}
                    							// Item1 holds "minutes,ticketid". The text "0, 0"
                    							// means there is nothing to show, so the row is left
                    							// out.
                    							if (leastworkedon[i].Item1 != "0, 0") { 
                    								// A negative minute count hides the row here, though
                    								// the link data is present.
                    								if(int.Parse(leastworkedon[i].Item1.Split(',')[0].ToString()) >= 0) { 
                    								int t = int.Parse(leastworkedon[i].Item1.Split(',')[0].ToString());
                    								int minutes = t;
                    								int days = (minutes / 60) / 24;
                    								int hours = (minutes / 60) - (days * 24);
                    								minutes = minutes - ((days * 24 * 60) + (hours * 60));
                    								
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                <tr>\r\n                                    <td" +
                            ">");
                    
                    #line 514 ""
                    
                                    @__w.Write(LS.Tr.Do("Least worked on", LS.Tr.TranslationEncoding.@__htutility));

                    
                    #line default
                    #line hidden
                    @__w.Write("&nbsp;(");
                    
                    #line 514 ""
                    
                                                                  @__w.Write(days > 0 ? days + "d " : "");

                    
                    #line default
                    #line hidden
                    
                    #line 514 ""
                                                                                        @__w.Write(hours > 0 ? hours + "h " : "");

                    
                    #line default
                    #line hidden
                    
                    #line 514 ""
                                                                                                              @__w.Write(minutes > 0 || days == 0 && hours == 0 ? minutes + "m" : "");

                    
                    #line default
                    #line hidden
                    @__w.Write("):</td>\r\n                                    <td style=\"text-overflow: ellips" +
                            "is; max-width: 200px; word-wrap: break-word;\"><a style=\"display: block; ov" +
                            "erflow: hidden; text-decoration: none; text-overflow: \'...\'; word-wrap: br" +
                            "eak-word;\" href=\"");
                    
                    #line 515 ""
                    
                                                                                                                                                                             @__w.Write(LS.General.PathPrefix());

                    
                    #line default
                    #line hidden
                    @__w.Write("helpdesk/ticket.aspx?tid=");
                    
                    #line 515 ""
                    
                                                                                                                                                                                                                        // The part after the comma goes into the ticket link
                                                                                                                                                                                                                        // and title unchanged. Item2, HTML-encoded, follows
                                                                                                                                                                                                                        // it in the title and text.
                                                                                                                                                                                                                        @__w.Write(leastworkedon[i].Item1.Split(',')[1]);

                    
                    #line default
                    #line hidden
                    @__w.Write("\" title=\"#");
                    
                    #line 515 ""
                    
                                                                                                                                                                                                                                                                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(leastworkedon[i].Item1.Split(',')[1].Replace("\"", "&quot;")));

                    
                    #line default
                    #line hidden
                    @__w.Write(": ");
                    
                    #line 515 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                                                                       @__w.Write(System.Web.HttpUtility.HtmlEncode(leastworkedon[i].Item2));

                    
                    #line default
                    #line hidden
                    @__w.Write("\">#");
                    
                    #line 515 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                                                                                                               @__w.Write(leastworkedon[i].Item1.Split(',')[1]);

                    
                    #line default
                    #line hidden
                    @__w.Write(": ");
                    
                    #line 515 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode(leastworkedon[i].Item2));

                    
                    #line default
                    #line hidden
                    @__w.Write("</a></td>\r\n                                </tr>\r\n                      " +
                            "      ");
                    
                    #line 517 ""
                    
                    								}
                    							}
                    							// Same layout as the least-worked row, but there is
                    							// no check on a negative minute count: any Item1
                    							// other than "0, 0" is shown.
                    							if (mostworkedon[i].Item1 != "0, 0") { 
                    								int t = int.Parse(mostworkedon[i].Item1.Split(',')[0].ToString());
                    								int minutes = t;
                    								int days = (minutes / 60) / 24;
                    								int hours = (minutes / 60) - (days * 24);
                    								minutes = minutes - ((days * 24 * 60) + (hours * 60));
                    								
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                <tr>\r\n                                    <td" +
                            ">");
                    
                    #line 524 ""
                    
                                    @__w.Write(LS.Tr.Do("Most worked on", LS.Tr.TranslationEncoding.@__htutility));

                    
                    #line default
                    #line hidden
                    @__w.Write("&nbsp;(");
                    
                    #line 524 ""
                    
                                                                 @__w.Write(days > 0 ? days + "d " : "");

                    
                    #line default
                    #line hidden
                    
                    #line 524 ""
                                                                                       @__w.Write(hours > 0 ? hours + "h " : "");

                    
                    #line default
                    #line hidden
                    
                    #line 524 ""
                                                                                                             @__w.Write(minutes > 0 || days == 0 && hours == 0 ? minutes + "m" : "");

                    
                    #line default
                    #line hidden
                    @__w.Write("):</td>\r\n                                    <td style=\"text-overflow: ellip" +
                            "sis; max-width: 200px; word-wrap: break-word;\"><a style=\"display: block;" +
                            " overflow: hidden; text-decoration: none; text-overflow: \'...\'; word-wrap:" +
                            " break-word;\" href=\"");
                    
                    #line 525 ""
                    
                                                                                                                                                                              @__w.Write(LS.General.PathPrefix());

                    
                    #line default
                    #line hidden
                    @__w.Write("helpdesk/ticket.aspx?tid=");
                    
                    #line 525 ""
                    
                                                                                                                                                                                                                         @__w.Write(mostworkedon[i].Item1.Split(',')[1]);

                    
                    #line default
                    #line hidden
                    @__w.Write("\" title=\"#");
                    
                    #line 525 ""
                    
                                                                                                                                                                                                                                                                                                  @__w.Write(System.Web.HttpUtility.HtmlEncode(mostworkedon[i].Item1.Split(',')[1]));

                    
                    #line default
                    #line hidden
                    @__w.Write(": ");
                    
                    #line 525 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                  @__w.Write(System.Web.HttpUtility.HtmlEncode(mostworkedon[i].Item2));

                    
                    #line default
                    #line hidden
                    @__w.Write("\">#");
                    
                    #line 525 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                                                                                         @__w.Write(mostworkedon[i].Item1.Split(',')[1]);

                    
                    #line default
                    #line hidden
                    @__w.Write(": ");
                    
                    #line 525 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(mostworkedon[i].Item2));

                    
                    #line default
                    #line hidden
                    @__w.Write("</a></td>\r\n                                </tr>\r\n                        " +
                            "    ");
                    
                    #line 527 ""
                    
                    						}
                    						
                    						// Unlike average work time, which uses -1, here 0
                    						// marks the case with nothing to show, so an average
                    						// of zero minutes hides the row.
                    						if (avgresponse[i] != 0) {
                    							int t = avgresponse[i];
                    							int minutes = int.Parse(t.ToString());
                    							int days = (minutes / 60) / 24;
                    							int hours = (minutes / 60) - (days * 24);
                    							minutes = minutes - ((days * 24 * 60) + (hours * 60));
                    							
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                <tr>\r\n                                    <td" +
                            ">");
                    
                    #line 535 ""
                    
                                    @__w.Write(LS.Tr.Do("Average initial response", LS.Tr.TranslationEncoding.@__htutility));

                    
                    #line default
                    #line hidden
                    @__w.Write(":</td>\r\n                                    <td>");
                    
                    #line 536 ""
                    
                                     @__w.Write(days > 0 ? days + "d " : "");

                    
                    #line default
                    #line hidden
                    
                    #line 536 ""
                                                          @__w.Write(hours > 0 ? hours + "h " : "");

                    
                    #line default
                    #line hidden
                    
                    #line 536 ""
                                                                                       @__w.Write(minutes > 0 || days == 0 && hours == 0 ? minutes + "m" : "");

                    
                    #line default
                    #line hidden
                    @__w.Write("</td>\r\n                                </tr>\r\n                            " +
                            "");
                    
                    #line 538 ""
                    
                    						}
                    						// Best response follows the least-worked rule: the "0,
                    						// 0" sentinel and a negative minute count both hide
                    						// the row.
                    						if (bestresponse[i].Item1 != "0, 0") { 
                    							if(int.Parse(bestresponse[i].Item1.Split(',')[0].ToString()) >= 0) {
                    								int t = int.Parse(bestresponse[i].Item1.Split(',')[0].ToString());
                    								int minutes = t;
                    								int days = (minutes / 60) / 24;
                    								int hours = (minutes / 60) - (days * 24);
                    								minutes = minutes - ((days * 24 * 60) + (hours * 60));
                    							
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                <tr>\r\n                                    <td" +
                            ">");
                    
                    #line 545 ""
                    
                                    @__w.Write(LS.Tr.Do("Best initial response", LS.Tr.TranslationEncoding.@__htutility));

                    
                    #line default
                    #line hidden
                    @__w.Write("&nbsp;(");
                    
                    #line 545 ""
                    
                                                                      @__w.Write(days > 0 ? days + "d " : "");

                    
                    #line default
                    #line hidden
                    
                    #line 545 ""
                                                                                        @__w.Write(hours > 0 ? hours + "h " : "");

                    
                    #line default
                    #line hidden
                    
                    #line 545 ""
                                                                                                              // Same minute rule as the other rows. This row alone
                                                                                                              // writes a space before "m", so 35 minutes reads "35
                                                                                                              // m".
                                                                                                              @__w.Write(minutes > 0 || days == 0 && hours == 0
                                                                                                                            ? minutes + " m"
                                                                                                                            : "");

                    
                    #line default
                    #line hidden
                    @__w.Write("):</td>\r\n                                    <td style=\"text-overflow: ellips" +
                            "is; max-width: 200px; word-wrap: break-word;\"><a style=\"display: block;" +
                            " overflow: hidden; text-decoration: none; text-overflow: \'...\'; word-wrap:" +
                            " break-word;\" href=\"");
                    
                    #line 547 ""
                    
                                                                                                                                                                              @__w.Write(LS.General.PathPrefix());

                    
                    #line default
                    #line hidden
                    @__w.Write("helpdesk/ticket.aspx?tid=");
                    
                    #line 547 ""
                    
                                                                                                                                                                                                                         @__w.Write(bestresponse[i].Item1.Split(',')[1]);

                    
                    #line default
                    #line hidden
                    @__w.Write("\" title=\"#");
                    
                    #line 547 ""
                    
                                                                                                                                                                                                                                                                                                  @__w.Write(System.Web.HttpUtility.HtmlEncode(bestresponse[i].Item1.Split(',')[1].Replace("\"", "&quot;")));

                    
                    #line default
                    #line hidden
                    @__w.Write(": ");
                    
                    #line 547 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                           @__w.Write(System.Web.HttpUtility.HtmlEncode(bestresponse[i].Item2));

                    
                    #line default
                    #line hidden
                    @__w.Write("\">#");
                    
                    #line 547 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                                                                                       @__w.Write(bestresponse[i].Item1.Split(',')[1]);

                    
                    #line default
                    #line hidden
                    @__w.Write(": ");
                    
                    #line 547 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                         @__w.Write(System.Web.HttpUtility.HtmlEncode(bestresponse[i].Item2));

                    
                    #line default
                    #line hidden
                    @__w.Write("</a></td>\r\n                                </tr>\r\n                        " +
                            "    ");
                    
                    #line 549 ""
                    
                    						}
                    					}
                    					// Worst response, like most worked on, is shown for any
                    					// Item1 other than "0, 0", with no sign check.
                    					if (worstresponse[i].Item1 != "0, 0") {
                    						int t = int.Parse(worstresponse[i].Item1.Split(',')[0].ToString());
                    						int minutes = t;
                    						int days = (minutes / 60) / 24;
                    						int hours = (minutes / 60) - (days * 24);
                    						minutes = minutes - ((days * 24 * 60) + (hours * 60));
                    						
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                <tr>\r\n                                    <td" +
                            ">");
                    
                    #line 557 ""
                    
                                    @__w.Write(LS.Tr.Do("Worst initial response", LS.Tr.TranslationEncoding.@__htutility));

                    
                    #line default
                    #line hidden
                    @__w.Write("&nbsp;(");
                    
                    #line 557 ""
                    
                                                                    @__w.Write(days > 0 ? days + "d " : "");

                    
                    #line default
                    #line hidden
                    
                    #line 557 ""
                                                                                      @__w.Write(hours > 0 ? hours + "h " : "");

                    
                    #line default
                    #line hidden
                    
                    #line 557 ""
                                                                                                            @__w.Write(minutes > 0 || days == 0 && hours == 0 ? minutes + "m" : "");

                    
                    #line default
                    #line hidden
                    @__w.Write("):</td>\r\n                                    <td style=\"text-overflow: elli" +
                            "psis; max-width: 200px; word-wrap: break-word;\"><a style=\"display: block" +
                            "; overflow: hidden; text-decoration: none; text-overflow: \'...\'; word-wra" +
                            "p: break-word;\" href=\"");
                    
                    #line 558 ""
                    
                                                                                                                                                                               @__w.Write(LS.General.PathPrefix());

                    
                    #line default
                    #line hidden
                    @__w.Write("helpdesk/ticket.aspx?tid=");
                    
                    #line 558 ""
                    
                                                                                                                                                                                                                           @__w.Write(worstresponse[i].Item1.Split(',')[1]);

                    
                    #line default
                    #line hidden
                    @__w.Write("\" title=\"#");
                    
                    #line 558 ""
                    
                                                                                                                                                                                                                                                                                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(worstresponse[i].Item1.Split(',')[1]));

                    
                    #line default
                    #line hidden
                    @__w.Write(": ");
                    
                    #line 558 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                       @__w.Write(System.Web.HttpUtility.HtmlEncode(worstresponse[i].Item2));

                    
                    #line default
                    #line hidden
                    @__w.Write("\">#");
                    
                    #line 558 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                                                                                               @__w.Write(worstresponse[i].Item1.Split(',')[1]);

                    
                    #line default
                    #line hidden
                    @__w.Write(": ");
                    
                    #line 558 ""
                    
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode(worstresponse[i].Item2));

                    
                    #line default
                    #line hidden
                    @__w.Write("</a></td>\r\n                                </tr>\r\n                        " +
                            "    ");
                    
                    #line 560 ""
                    
                    					}
                    					
                    					// Average resolution uses 0 as its "nothing to show"
                    					// value. 1500 minutes gives "1d 1h ".
                    					if (avgresolution[i] != 0) {
                    							
                    							int t = int.Parse(avgresolution[i].ToString());
                    							int minutes = t;
                    							int days = (minutes / 60) / 24;
                    							int hours = (minutes / 60) - (days * 24);
                    							minutes = minutes - ((days * 24 * 60) + (hours * 60));
                    					
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                <tr>\r\n                                    <td" +
                            ">");
                    
                    #line 567 ""
                    
                                    @__w.Write(LS.Tr.Do("Average resolution", LS.Tr.TranslationEncoding.@__htutility));

                    
                    #line default
                    #line hidden
                    @__w.Write(":</td>\r\n                                    <td>");
                    
                    #line 568 ""
                    
                                     @__w.Write(days > 0 ? days + "d " : "");

                    
                    #line default
                    #line hidden
                    
                    #line 568 ""
                                                          @__w.Write(hours > 0 ? hours + "h " : "");

                    
                    #line default
                    #line hidden
                    
                    #line 568 ""
                                                                                       @__w.Write(minutes > 0 || days == 0 && hours == 0 ? minutes + "m" : "");

                    
                    #line default
                    #line hidden
                    @__w.Write("</td>\r\n                                </tr>\r\n                            " +
                            "");
                    
                    #line 570 ""
                    
                    						} 

                    
                    #line default
                    #line hidden
                    @__w.Write(" \r\n                        </table>\r\n                    ");
                    
                    #line 572 ""
                    
                    				} 

                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                \r\n                <div id=\"chart");
                    
                    #line 575 ""
                    
                    @__w.Write(i);

                    
                    #line default
                    #line hidden
                    
                    #line 575 ""
                       @__w.Write(TabControlID);

                    
                    #line default
                    #line hidden
                    @__w.Write("\" ");
                    
                    #line 575 ""
                                          // The chart div gets full width and a 200-pixel minimum
                                          // height only when the data set has rows. An empty set
                                          // leaves an unsized div with a single space in it.
                                          if (data[i].Rows.Count > 0) { 
                    
                    #line default
                    #line hidden
                    @__w.Write("style=\"width:100%; min-height: 200px;\"");
                    
                    #line 575 ""
                                                                                                                       }
                    
                    #line default
                    #line hidden
                    @__w.Write("> </div>\r\n                <div id=\"dataTable");
                    
                    #line 576 ""
                    
                    @__w.Write(i);

                    
                    #line default
                    #line hidden
                    
                    #line 576 ""
                        @__w.Write(TabControlID);

                    
                    #line default
                    #line hidden
                    @__w.Write("\" style=\"margin-top: 5px;\">\r\n                ");
                    
                    #line 577 ""
                    
                		// The table is written only when the box is checked and the set has at
                		// least two columns. Only the first two columns are shown, and any others
                		// are ignored.
                		if(chkdatatable.Checked && data[i].Columns.Count > 1) { 
                		
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                    <table class=\"configtable\" style=\"width: 100%;\">\r\n" +
                            "                        <thead>\r\n                            <tr>\r\n   " +
                            "                             <th>");
                    
                    #line 580 ""
                    
                                    // Column names become the two header cells, HTML-encoded.
                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(data[i].Columns[0].ColumnName));

                    
                    #line default
                    #line hidden
                    @__w.Write("</th>\r\n                                <th>");
                    
                    #line 581 ""
                    
                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(data[i].Columns[1].ColumnName));

                    
                    #line default
                    #line hidden
                    @__w.Write("</th>\r\n                            </tr>\r\n                        </th" +
                            "ead>\r\n                        <tbody>\r\n                            ");
                    
                    #line 584 ""
                    
                                // One row per data row, both cells HTML-encoded.
                                foreach (DataRow row in data[i].Rows)
                                {

                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                <tr>\r\n                             " +
                            "       <td>");
                    
                    #line 587 ""
                    
                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(row[0]));

                    
                    #line default
                    #line hidden
                    @__w.Write("</td>\r\n                                    <td>");
                    
                    #line 588 ""
                    
                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(row[1]));

                    
                    #line default
                    #line hidden
                    @__w.Write("</td>\r\n                                </tr>\r\n                        " +
                            "    ");
                    
                    #line 590 ""
                    
                                }

                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                        </tbody>\r\n                    </table>\r\n  " +
                            "              ");
                    
                    #line 593 ""
                    
                		} 

                    
                    #line default
                    #line hidden
                    @__w.Write(" \r\n                </div>\r\n            </div>\r\n            ");
                    
                    #line 596 ""
                    
                    		}
                    	} 
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n    </div>\r\n    ");
                    
                    #line 598 ""
                    
                // The base AutoRefresh output, called with 500, is written after the blocks and
                // still inside the widget div.
                @__w.Write(base.AutoRefresh(500));

                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n</div>\r\n");
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Runs when the page is created. The base setup goes first, then the control tree is
        /// built, so the fields exist before any event or render code reads them.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Registers the shared dependency list from the first constructor, so a change to
            // either listed file invalidates this page.
            this.AddWrappedFileDependencies(global::ASP.widgets_agenttracker_aspx.@__fileDependencies);
            // Turns on request validation, so posted form values, query string and cookies are
            // checked when they are first read, not here.
            this.Request.ValidateInput();
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Returns a fixed hash for this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            return -899580426;
        }
        
        #line default
        #line hidden
        
        #line 1 "/inetpub/ralvorix/ng/Widgets/AgentTracker.aspx.cs"
        /// <summary>
        /// Hands the request to the base Page pipeline, which runs FrameworkInitialize and the
        /// render delegates above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
