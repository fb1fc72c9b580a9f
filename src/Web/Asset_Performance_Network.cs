/*
 * Loads the data for the Network performance tab. Page_Load parses the asset id and requests chart
 * data for three network metrics with 720 as the range argument. It then reads the cached license,
 * builds the menu items and looks up the asset type, storing each result in a public field.
 */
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

public partial class Asset_Performance_Network
{
    /// <summary>
    /// Network activity plus packets received and sent, in the order they are requested.
    /// </summary>
    public List<PerformanceMetricType> MetricsToRender = new List<PerformanceMetricType>
    {
        PerformanceMetricType.NetworkActivity,
        PerformanceMetricType.PacketsReceived,
        PerformanceMetricType.PacketsSent
    };

    public Dictionary<PerformanceMetricType, PerformanceChart> MetricData;
    public int AssetId;
    public License License;
    public List<AssetMenuItem> MenuItems;
    public int AssetType;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // A missing or non-numeric assetId makes int.Parse throw before any data is fetched.
        AssetId = int.Parse(Request["assetId"]);

        var performanceController = new PerformanceController(new PerformanceCounterRepository());
        // The 720 argument matches the largest interval button on the chart page.
        MetricData = performanceController.GetPerformanceMetricChartsData(AssetId, MetricsToRender, 720);
        // Cast directly, so a cached value of another type throws.
        License = (License)CacheController.GetFromCache(CacheItem.License);
        MenuItems = performanceController.GetMenuItems(AssetId);
        // A new AssetController, with all its repositories and sub-controllers, is built per
        // request only to call GetAssetType.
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
