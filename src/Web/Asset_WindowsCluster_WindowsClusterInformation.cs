/*
 * Loads the cluster that owns the requested asset's node and fetches all nodes of that cluster as
 * a DataTable. It then prepares link data for the page: the link column name plus each row's
 * AssetId, after which the AssetId column is dropped from the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LS;
using LS.Controllers.WindowsCluster;
using LS.DAL.Windows;
using LS.Enums;
using LS.IDAL.Windows;
using LS.Models.WindowsCluster;

public partial class Asset_WindowsCluster_WindowsClusterInformation : System.Web.UI.Page
{
    public DataTable dataTable;
    /// <summary>
    /// Filled by PrepareUrls, urlDetails holds one entry per dataTable row, in row order.
    /// </summary>
    public List<string> urlColumns = new List<string>();
    public List<string> urlDetails = new List<string>();
    public string imagePath;
    public string title;
    public WindowsCluster windowsCluster;
    private WindowsClusterNodeController _windowsClusterNodeController = new WindowsClusterNodeController((IWindowsClusterNodeRepository)new WindowsClusterNodeRepository());
    public LS.License Licence;

    protected void Page_Load(object sender, EventArgs e)
    {
        Licence = (LS.License)LS.Controllers.CacheController.GetFromCache(CacheItem.License);

        FillObjectWithWindowsCluster();
    }

    private void FillObjectWithWindowsCluster()
    {
        var assetId = int.Parse(Request["assetId"]);
        var windowsClusterNode = _windowsClusterNodeController.GetWindowsClusterNodeByAssetId(assetId, true);

        windowsCluster = windowsClusterNode.WindowsCluster;

        var windowsClusterNodeController = new LS.Controllers.WindowsCluster.WindowsClusterNodeController();
        dataTable = windowsClusterNodeController.GetWindowsClusterNodesByWindowsClusterId(windowsClusterNode.WindowsClusterId);

        imagePath = LS.General.GetImagePath("cluster16.png");
        
        // Must run after dataTable is filled, since PrepareUrls reads its rows.
        PrepareUrls("cluster node", "AssetId");
    }

    private void PrepareUrls(string urlColumn, string urlDetail, bool hideUrlDetail = true)
    {
        urlColumns.Add(urlColumn);

        foreach (DataRow row in dataTable.Rows)
        {
            urlDetails.Add(row[urlDetail].ToString());
        }

        // Values are read before the column is removed, so three node rows give three AssetId
        // strings and a table without AssetId.
        if (hideUrlDetail)
        {
            dataTable.Columns.Remove(urlDetail);
        }
    }
}
