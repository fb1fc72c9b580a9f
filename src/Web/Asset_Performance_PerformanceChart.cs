using System;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.PerformanceCounters;

/// <summary>
/// Code-behind of ~/Asset/Performance/PerformanceChart.aspx: one chart (performanceMetricType)
/// of an asset (assetId) over the last hours (hours; 720, one month, when not given).
/// </summary>
public class Asset_Performance_PerformanceChart : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState
{
    public PerformanceChart Chart;
    public PerformanceMetricType MetricType;
    public PerformanceMetric PerformanceMetric;

    protected void Page_Load(object sender, EventArgs e)
    {
        int assetId = int.Parse(Request["assetId"]);
        MetricType = (PerformanceMetricType)int.Parse(Request["performanceMetricType"]);
        int hours = string.IsNullOrEmpty(Request["hours"]) ? 720 : int.Parse(Request["hours"]);

        PerformanceMetric = PerformanceController.GetPerformanceMetric(MetricType);
        Chart = new PerformanceController(new PerformanceCounterRepository()).GetPerformanceMetricChartData(assetId, MetricType, hours);
    }
}
