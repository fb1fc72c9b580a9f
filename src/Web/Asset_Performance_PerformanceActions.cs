using System;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using Newtonsoft.Json;

/// <summary>
/// Code-behind of ~/Asset/Performance/PerformanceActions.aspx: the data of one chart
/// (performanceMetricType) of an asset (assetId) for the chosen range (hours), as JSON, for the
/// chart's range buttons.
/// </summary>
public class Asset_Performance_PerformanceActions : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        int assetId = int.Parse(Request["assetId"]);
        var metricType = (PerformanceMetricType)int.Parse(Request["performanceMetricType"]);
        int hours = int.Parse(Request["hours"]);

        Response.ContentType = "application/json";
        Response.Write(JsonConvert.SerializeObject(new PerformanceController(new PerformanceCounterRepository()).GetPerformanceMetricChartData(assetId, metricType, hours)));
    }
}
