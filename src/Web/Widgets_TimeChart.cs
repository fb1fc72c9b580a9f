/*
 * Loads one widget's saved settings, selected by Guid, into protected fields and the settings
 * form, then loads chart data. The Init handlers for charttype and report fill their lists first,
 * so that Page_Load, through get_options, can select the saved values in them. Page_Load reads the
 * settings and pushes them into the controls. It calls get_Data only if the database access check
 * passes and otherwise sets Error. It then disconnects the WidgetLib.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using LS.Widgets;
using System.Web.Script.Serialization;

public partial class Widgets_TimeChart : WidgetPage {

    /// <summary>
    /// Stays empty unless the database access check in Page_Load fails.
    /// </summary>
    protected string Error = "";
    protected string Title = "";

    protected string Height = ""; 
    
    //define chart type
    protected int Charttype { get; set; } = 1;
    //define options
    protected Boolean Averages = false; 
    protected Boolean Totals = false;
    //define legendposition
    protected string Legendposition = "east";
    protected Boolean Showlegend = false;
    
    protected string Chartoptions = ""; //bars are on top of eachother
    
    protected Highcharts.tabledata Data = new Highcharts.tabledata(); //tableinformation

    protected LS.Widgets.TimeChart.TimeRange timeRange;

    protected DateTime startdate;
    protected DateTime enddate;

    protected void Page_Load(object sender, EventArgs e) {

        // http://forum.highcharts.com/highcharts-usage/heatmap-tooltip-t19042/
        // http://www.highcharts.com/demo/pie-drilldown
        // http://www.highcharts.com/demo/bar-stacked/brownsea
        // http://www.highcharts.com/demo/dynamic-update/dark-unica


        //No clue if this does anything in the widget itself but it might so lets leave it.
        CultureInfo ci = new CultureInfo("en-US");
        // Later conversions on this thread use this culture, so DateTime.Parse reads dates in
        // en-US order (month before day).
        ci.NumberFormat.NumberDecimalSeparator = ".";
        System.Threading.Thread.CurrentThread.CurrentCulture = ci;

        //get basic details of webpage
        Data = new Highcharts.tabledata();
        WidgetLib TimeChart = new WidgetLib(Guid);
        Title = TimeChart.Get("Title");
        Height = getHeight();

        // Keeps the raw "junk" query value in session under "Widget_<Guid>_hash", separately for
        // each widget instance.
        this.Session["Widget_" + Guid + "_hash"] = Request.QueryString["junk"];
        
        // Convert.ToInt32 turns a null setting into 0 but throws FormatException on non-numeric
        // text.
        Limit = Convert.ToInt32(TimeChart.Get("Limit"));
        Amount = Convert.ToInt32(TimeChart.Get("Amount"));
        Itemsize = Convert.ToInt32(TimeChart.Get("widgetWidth"));
        // The cast does not check the range, so an unknown stored number becomes an unnamed
        // TimeRange value.
        timeRange = (LS.Widgets.TimeChart.TimeRange)Convert.ToInt32(TimeChart.Get("TimeRange"));
        // DateTime.Parse throws if the stored start or end date is missing or cannot be parsed.
        startdate = DateTime.Parse(TimeChart.Get("StartDate"));
        enddate = DateTime.Parse(TimeChart.Get("EndDate"));

        //set charttype
        Charttype = Convert.ToInt32(TimeChart.Get("Charttype"));
        //set legendsettings
        Legendposition = TimeChart.Get("Legendposition");
        // Any positive stored value turns the legend on, while 0 or a negative value turns it off.
        Showlegend = Convert.ToInt32(TimeChart.Get("Showlegend")) > 0;

        //set charttypes
        get_options(TimeChart);

        //get data
        if(Ralvorix.General.CheckDBAccess(Session["connection_error"], Filter, false)) {
            // Chart data is fetched only when CheckDBAccess succeeds, so Data stays the empty
            // table created above when it does not.
            get_Data(TimeChart);
        } else {
            Error = "Not enough database rights";
        }
        
        TimeChart.Disconnect();
    }

    protected Boolean get_options(WidgetLib TimeChart) {
        //get advanced options

        Averages = Convert.ToInt32(TimeChart.Get("Averages")) > 0;
        Totals = Convert.ToInt32(TimeChart.Get("Totals")) > 0;

        // Works only because charttype_Init has already filled the list; a saved value that is not
        // in the list makes SelectedValue throw.
        charttype.SelectedValue = Charttype.ToString();
        report.SelectedValue = TimeChart.Get("ReportID");
        chkAverages.Checked = Averages;
        chkTotals.Checked = Totals;
        // Runs after Page_Load has read Showlegend and Legendposition, so the box and the list show
        // the saved legend settings.
        chkShowlegend.Checked = Showlegend;
        txtheight.Text = Height;

        //fill combobox
        drplegendposition.Items.Add("---");
        drplegendposition.Items.Add(new ListItem(LS.Tr.Do("Left", LS.Tr.TranslationEncoding.HtmlEncode), "west"));
        drplegendposition.Items.Add(new ListItem(LS.Tr.Do("Top", LS.Tr.TranslationEncoding.HtmlEncode), "north"));
        drplegendposition.Items.Add(new ListItem(LS.Tr.Do("Right", LS.Tr.TranslationEncoding.HtmlEncode), "east"));
        drplegendposition.Items.Add(new ListItem(LS.Tr.Do("Bottom",LS.Tr.TranslationEncoding.HtmlEncode), "south"));
        // The saved position must be one of the five values just added, or the assignment throws.
        drplegendposition.SelectedValue = Legendposition;
        
        save.Text = LS.Tr.Do("Save", LS.Tr.TranslationEncoding.HtmlEncode);
        return true;
    }

    protected void charttype_Init(object sender, EventArgs e) {
        // Each value from "1" to "3" matches a Charttype number, and the image file is read from
        // img/<name>.gif.
        View[] Charts = new View[3];
        Charts[0] = new View(LS.Tr.Do("Column", LS.Tr.TranslationEncoding.HtmlEncode), "1", "columntimechart");
        Charts[1] = new View(LS.Tr.Do("Line", LS.Tr.TranslationEncoding.HtmlEncode), "2", "linetimechart");
        Charts[2] = new View(LS.Tr.Do("Area", LS.Tr.TranslationEncoding.HtmlEncode), "3", "areatimechart");

        foreach(View view in Charts) {
            ListItem li = new ListItem(view.label, view.value);
            li.Attributes.Add("type", "image");
            li.Attributes.Add("src", "img/" + view.image + ".gif");
            charttype.Items.Add(li);
        }

        // This default is replaced by the saved chart type when get_options runs during Load.
        charttype.SelectedValue = "1";
    }

    protected void report_Init(object sender, EventArgs e) {
        //select widget connection
        List<LS.Selections.Report.Item> configs = LS.Selections.Report.Get();
        // "-3" marks the Default entry, and a saved ReportID must equal "-3" or one of the listed
        // report IDs.
        report.Items.Add(new ListItem(LS.Tr.Do("Default", LS.Tr.TranslationEncoding.HtmlEncode), "-3"));
        foreach (LS.Selections.Report.Item config in configs) {
            report.Items.Add(new ListItem(config.Name, config.ID.ToString()));
        }
        report.SelectedValue = "-3";
    }
    
}
