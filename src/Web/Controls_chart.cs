using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Widgets;

/// <summary>
/// Code-behind of ~/Widgets/Chart.aspx: a dashboard widget that draws a custom report as a pie,
/// bar or line chart. The report's first column names the slices or bars, the first numeric
/// column gives their size; rows with the same name are added up. The settings (chart type,
/// report, top rows, height, table and legend) are the widget's own.
/// </summary>
public class Controls_chart : LS.BaseControl
{
    protected RadioButtonList charttype;
    protected DropDownList report;
    protected TextBox txtshowtop;
    protected TextBox txtheight;
    protected CheckBox chkdatatable;
    protected CheckBox chkShowlegend;
    protected DropDownList drplegendposition;
    protected Button save;
    protected HtmlForm WidgetForm;
    protected DataGrid tabledata;

    public string error = "";
    public string title = "";
    public List<string> chartdata = new List<string>();
    public string charttypeselected = "pie";
    public string ticks = "[]";
    public string legend = "[]";
    public string chartoptions = "";
    public bool showlegend;
    public string legendposition = "ne";
    public bool showdata;
    public string height = "auto";

    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();
        WidgetSettings settings = WidgetSettings.ForRequest();
        charttype.Items.Clear();
        charttype.Items.Add(new ListItem(Tr.Do("Pie"), "pie"));
        charttype.Items.Add(new ListItem(Tr.Do("Bar"), "bar"));
        charttype.Items.Add(new ListItem(Tr.Do("Line"), "line"));
        report.DataSource = DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports ORDER BY Reporttitle");
        report.DataTextField = "Reporttitle";
        report.DataValueField = "Reportquery";
        report.DataBind();
        chkdatatable.Text = Tr.Do("Show data table");
        chkShowlegend.Text = Tr.Do("Show legend");
        save.Text = Tr.Do("Save Settings");
        WidgetForm.Action = FormAction;

        if (IsPostBack)
        {
            settings.Set("charttype", Request.Form[charttype.UniqueID] ?? "pie");
            settings.Set("report", Request.Form[report.UniqueID] ?? "");
            settings.Set("top", Request.Form[txtshowtop.UniqueID] ?? "");
            settings.Set("height", Request.Form[txtheight.UniqueID] ?? "");
            settings.Set("showdata", Request.Form[chkdatatable.UniqueID] != null);
            settings.Set("showlegend", Request.Form[chkShowlegend.UniqueID] != null);
            settings.Set("legendposition", Request.Form[drplegendposition.UniqueID] ?? "");
            settings.Save();
        }

        charttypeselected = settings.Get("charttype", "pie");
        SelectValue(charttype.Items, charttypeselected);
        string reportQuery = settings.Get("report");
        SelectValue(report.Items, reportQuery);
        int top = settings.GetInt("top", 10);
        txtshowtop.Text = top.ToString(CultureInfo.InvariantCulture);
        height = settings.Get("height", "auto");
        txtheight.Text = height;
        showdata = settings.GetBool("showdata", false);
        chkdatatable.Checked = showdata;
        showlegend = settings.GetBool("showlegend", true);
        chkShowlegend.Checked = showlegend;
        legendposition = settings.Get("legendposition", "ne");
        SelectValue(drplegendposition.Items, legendposition);

        if (reportQuery == "")
        {
            error = HttpUtility.HtmlEncode(Tr.Do("No report selected"));
            return;
        }
        try
        {
            DataTable data = LS.WS.Reportaspx.GetReportData(reportQuery, Request);
            title = LS.WS.Reportaspx.GetReportTitle(reportQuery, null);
            DataColumn valueColumn = data.Columns.Cast<DataColumn>().Skip(1).FirstOrDefault(c => IsNumeric(c.DataType));
            if (data.Columns.Count == 0)
            {
                error = HttpUtility.HtmlEncode(Tr.Do("The report has no columns"));
                return;
            }
            List<KeyValuePair<string, double>> points = data.Rows.Cast<DataRow>()
                .GroupBy(r => LS.WS.Reportaspx.FormatCell(r[0]))
                .Select(g => new KeyValuePair<string, double>(g.Key, valueColumn == null ? g.Count() : g.Sum(r => r[valueColumn] == DBNull.Value ? 0 : Convert.ToDouble(r[valueColumn], CultureInfo.InvariantCulture))))
                .OrderByDescending(p => p.Value)
                .Take(top > 0 ? top : int.MaxValue)
                .ToList();
            if (points.Count == 0)
            {
                error = HttpUtility.HtmlEncode(Tr.Do("The report has no results"));
                return;
            }
            if (charttypeselected == "pie")
            {
                chartdata.Add("[" + string.Join(",", points.Select(p => "[" + JsString(p.Key) + "," + JsNumber(p.Value) + "]")) + "]");
            }
            else
            {
                chartdata.Add("[" + string.Join(",", points.Select(p => JsNumber(p.Value))) + "]");
                ticks = "[" + string.Join(",", points.Select(p => JsString(p.Key))) + "]";
                legend = "[" + JsString(title) + "]";
            }
            if (showdata)
            {
                var table = new DataTable();
                table.Columns.Add(data.Columns[0].ColumnName);
                table.Columns.Add(valueColumn == null ? Tr.Do("Count") : valueColumn.ColumnName);
                foreach (KeyValuePair<string, double> point in points)
                {
                    table.Rows.Add(point.Key, point.Value.ToString(CultureInfo.InvariantCulture));
                }
                tabledata.DataSource = table;
                tabledata.DataBind();
            }
        }
        catch (Exception ex)
        {
            ErrorLogging.LogToFile(ex, "Chart widget " + reportQuery);
            error = HttpUtility.HtmlEncode(ex.Message);
        }
    }

    private static void SelectValue(ListItemCollection items, string value)
    {
        ListItem item = items.FindByValue(value ?? "");
        if (item != null)
        {
            items.Cast<ListItem>().ToList().ForEach(i => i.Selected = false);
            item.Selected = true;
        }
    }

    private static bool IsNumeric(Type type)
    {
        return type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte) || type == typeof(decimal) || type == typeof(double) || type == typeof(float);
    }

    private static string JsString(string value)
    {
        return "\"" + HttpUtility.JavaScriptStringEncode(value ?? "") + "\"";
    }

    private static string JsNumber(double value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
}
