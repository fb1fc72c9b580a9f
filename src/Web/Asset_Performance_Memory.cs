using System.Collections.Generic;
using LS;
using LS.Controllers;
using LS.Controllers.AirWatch;
using LS.Controllers.Aws;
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
using LS.Models;
using LS.Models.PerformanceCounters;

/// <summary>
/// Code-behind of ~/Asset/Performance/Memory.aspx, the memory chart of an asset; the same as
/// the Disks and Network pages for the memory metric.
/// </summary>
public class Asset_Performance_Memory : RalvorixWebPageAsset
{
    /// <summary>
    /// Metrics this page charts; each becomes a PerformanceChart.aspx include, in this order.
    /// </summary>
    public List<PerformanceMetricType> MetricsToRender = new List<PerformanceMetricType>
    {
        PerformanceMetricType.UsedMemory
    };

    public Dictionary<PerformanceMetricType, PerformanceChart> MetricData;
    public int AssetId;
    public License License;
    public List<AssetMenuItem> MenuItems;
    public int AssetType;

    protected override void InitializeCulture()
    {
        base.InitializeCulture();

        Title = "Memory";
        Selected = PageNum.AssetPerformanceMemory;
    }

    protected override int? HeadTab { get; set; }

    protected void Page_Load(object sender, System.EventArgs e)
    {
        AssetId = int.Parse(Request["assetId"]);

        var performanceController = new PerformanceController(new PerformanceCounterRepository());
        // 720 hours back: the widest ("1M") range of the chart.
        MetricData = performanceController.GetPerformanceMetricChartsData(AssetId, MetricsToRender, 720);
        License = (License)CacheController.GetFromCache(CacheItem.License);
        MenuItems = performanceController.GetMenuItems(AssetId);
        AssetType = new AssetController(new AssetRepository(), new VmwareRepository(), new LsAgentRepository(),
            new AssetMacAddressRepository(), new OidRepository(),
            new AzureController(new AzureRepository()),
            new IntuneController(new IntuneRepository()),
            new AwsController(new AwsRepository()),
            new AssetRelationController(new AssetRelationRepository()),
            new ChromeOsController(new ChromeOsRepository()),
            new WindowsClusterNodeController(new WindowsClusterNodeRepository()),
            new WindowsClusterLogController(new WindowsClusterLogRepository()),
            new WindowsClusterController(new WindowsClusterRepository()),
            new HyperVGuestController(new HyperVGuestRepository(), new WindowsClusterLogRepository(), new HyperVLogRepository()),
            new HyperVLogController(new HyperVLogRepository()),
            new AirWatchController(new AirWatchRepository()),
            new SccmController(new SccmRepository())).GetAssetType(AssetId);
    }
}
