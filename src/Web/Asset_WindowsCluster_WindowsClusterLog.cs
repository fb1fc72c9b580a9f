/*
 * Looks up the Windows cluster node for the requested asset and exposes its cluster id and node id
 * as strings for the page to use.
 */
using System;
using LS;
using LS.Controllers.WindowsCluster;
using LS.DAL.Windows;

public partial class Asset_WindowsCluster_WindowsClusterLog : System.Web.UI.Page
{
    public string windowsClusterId;
    public string windowsClusterNodeId;
    public LS.License Licence;

    protected void Page_Load(object sender, EventArgs e)
    {
        Licence = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

        // int.Parse throws if assetId is missing or not an integer, so the page fails before any
        // lookup.
        var assetId = int.Parse(Request["assetId"]);
        var windowsClusterNodeController = new WindowsClusterNodeController(new WindowsClusterNodeRepository());
        var windowsClusterNode = windowsClusterNodeController.GetWindowsClusterNodeByAssetId(assetId, true);

        windowsClusterId = windowsClusterNode.WindowsClusterId.ToString();
        windowsClusterNodeId = windowsClusterNode.WindowsClusterNodeId.ToString();
    }
}
