using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using LS;

/// <summary>
/// The data part of the time chart widget: how many assets were first seen in each hour, day or
/// month of the chosen period, for all assets (report -3) or the assets of one report.
/// </summary>
public partial class Widgets_TimeChart
{
    private const string DefaultReport = "-3";

    // The settings form posts to the widget, which keeps them (WidgetLib reads them as Data).
    protected override void OnLoad(EventArgs e)
    {
        LS.Widgets.WidgetSettings.KeepFormData(this);
        base.OnLoad(e);
    }

    protected void get_Data(WidgetLib settings)
    {
        DateTime start;
        DateTime end;
        if (timeRange == LS.Widgets.TimeChart.TimeRange.Custom)
        {
            start = startdate.Date;
            end = enddate.Date.AddDays(1);
        }
        else
        {
            LS.Widgets.TimeChart.GetPeriod(timeRange, DateTime.Now, (DayOfWeek)(LS.User.Current().Firstdayofweek % 7), out start, out end);
        }

        string report = settings.Get("ReportID");
        string seriesName = "Assets";
        string assetFilter = "";
        if (!string.IsNullOrEmpty(report) && report != DefaultReport)
        {
            // Only a report of tsysreports is queried; its view name comes from there.
            object title = DB.ExecuteScalar("SELECT Reporttitle FROM tsysreports WHERE Reportquery = @report", DB.NewDBParameter("@report", report));
            if (title == null || title == DBNull.Value)
            {
                Error = "Report not found";
                return;
            }
            seriesName = title.ToString();
            assetFilter = " AND AssetID IN (SELECT AssetID FROM [" + report.Replace("]", "]]") + "])";
        }

        DataTable assets = DB.ExecuteDataset("SELECT Firstseen FROM tblAssets WHERE Firstseen >= @start AND Firstseen < @end" + assetFilter,
            DB.NewDBParameter("@start", start), DB.NewDBParameter("@end", end));

        // Ticks of an hour for up to two days, of a day for up to two months, else of a month.
        TimeSpan length = end - start;
        Func<DateTime, DateTime> tickOf = length.TotalDays <= 2 ? (Func<DateTime, DateTime>)(d => d.Date.AddHours(d.Hour))
            : length.TotalDays <= 62 ? (Func<DateTime, DateTime>)(d => d.Date)
            : d => new DateTime(d.Year, d.Month, 1);
        Func<DateTime, DateTime> nextTick = length.TotalDays <= 2 ? (Func<DateTime, DateTime>)(d => d.AddHours(1))
            : length.TotalDays <= 62 ? (Func<DateTime, DateTime>)(d => d.AddDays(1))
            : d => d.AddMonths(1);
        string format = length.TotalDays <= 2 ? "HH:00" : length.TotalDays <= 62 ? LS.User.Current().DateFormat : "yyyy-MM";

        var counts = new Dictionary<DateTime, int>();
        foreach (DataRow row in assets.Rows)
        {
            DateTime tick = tickOf(Convert.ToDateTime(row["Firstseen"], CultureInfo.InvariantCulture));
            int count;
            counts.TryGetValue(tick, out count);
            counts[tick] = count + 1;
        }

        Data = new Highcharts.tabledata();
        int total = 0;
        int ticks = 0;
        for (DateTime tick = tickOf(start); tick < end; tick = nextTick(tick))
        {
            int count;
            counts.TryGetValue(tick, out count);
            total += count;
            ticks++;
            var values = new Dictionary<string, double> { { seriesName, count } };
            if (Totals)
            {
                values["Total"] = total;
            }
            if (Averages)
            {
                values["Average"] = (double)total / ticks;
            }
            Data[tick.ToString(format, CultureInfo.InvariantCulture)] = values;
        }
    }
}
