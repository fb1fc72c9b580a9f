/*
 * Builds the report address that a Hyper-V log page shows for one asset. On load it reads the
 * asset id and the subdet value from the request and looks up the Hyper-V guest for that asset. It
 * then puts either a guest-keyed or an asset-keyed report query into reportUrl.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using LS;

using LS.Controllers;
using LS.Controllers.HyperV;
using LS.DAL.HyperV;
using LS.DAL.Windows;
using LS.IDAL.HyperV;
using LS.IDAL.Windows;
using LS.Models.HyperV;

public partial class Asset_HyperVLog_ConfigDataTableView : System.Web.UI.Page
{
    /// <summary>
    /// Stays null when subdet matches neither case.
    /// </summary>
    public string reportUrl;
    public License Licence;

    protected void Page_Load(object sender, EventArgs e)
    {
        Licence = (License)CacheController.GetFromCache(Enums.CacheItem.License);
        // int.Parse throws if assetId is missing or not a whole number, so the page fails before
        // any lookup.
        int assetId = int.Parse(Request["assetId"]);
        var hyperVGuestController = new HyperVGuestController(new HyperVGuestRepository(), new WindowsClusterLogRepository(), new HyperVLogRepository());
        HyperVGuest hyperVGuest = hyperVGuestController.GetHyperVGuestByGuestAssetId(assetId);

        switch (Strings.LCase(Request["subdet"]))
        {
            case "hypervlogforguest":
                // The one-argument Redirect ends the response, so the guest-keyed URL below is
                // never built from a null guest.
                if (hyperVGuest == null)
                    Response.Redirect(General.PathPrefix() + "asset.aspx?AssetID=" + assetId);
                // Example: guest id 7 yields
                // ReportInsert.aspx?det=web50GetHyperVLogByHyperVGuestId&@HyperVGuestId=7&title=Hyper-V%20log.
                reportUrl = "ReportInsert.aspx?det=web50GetHyperVLogByHyperVGuestId&@HyperVGuestId=" + hyperVGuest.HyperVGuestId + "&title=Hyper-V%20log";
                break;
            case "hypervlog":
                reportUrl = "ReportInsert.aspx?det=web50GetHyperVLogByAssetId&@AssetId=" + assetId + "&title=Hyper-V%20log";
                break;
        }
    }
}
