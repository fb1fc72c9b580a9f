/*
 * Resolves the Hyper-V guest for the requested asset and, when subdet asks for its Windows cluster
 * log, sets reportUrl to a ReportInsert.aspx query keyed by the guest's id.
 */
using System;
using LS;
using LS.Controllers.HyperV;
using LS.DAL.HyperV;
using LS.DAL.Windows;

public partial class Asset_WindowsCluster_ConfigDataTableView : System.Web.UI.Page
{
    public string reportUrl;
    public LS.License Licence;

    protected void Page_Load(object sender, EventArgs e)
    {
        Licence = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

        var assetId = int.Parse(Request["assetId"]);
        var hyperVGuestController = new HyperVGuestController(new HyperVGuestRepository(), new WindowsClusterLogRepository(), new HyperVLogRepository());
        var hyperVGuestModel = hyperVGuestController.GetHyperVGuestByGuestAssetId(assetId);

        // Matching is on the lowercased subdet, and any other value leaves reportUrl null.
        switch (Strings.LCase(Request["subdet"]))
        {
            case "windowsclusterlogforguest":
                if (hyperVGuestModel == null)
                {
                    // The one-argument Redirect ends the response, so a missing guest never
                    // reaches the reportUrl line below.
                    Response.Redirect(LS.General.PathPrefix() + "asset.aspx?AssetID=" + assetId);
                }

                reportUrl = "ReportInsert.aspx?det=web50HyperVGetWindowsClusterLogByHyperVGuestId&@HyperVGuestId=" + hyperVGuestModel.HyperVGuestId + "&title=Windows%20cluster%20log";
                break;
        }
    }
}
