/*
 * On load, reads the asset id from the request, gets the cached license, and loads the Intune
 * device linked to that asset.
 */
using LS;
using LS.Controllers;
using LS.Controllers.Intune;
using LS.DAL;
using LS.Models.Intune;
using System;
using System.Web.UI;

public partial class Asset_Intune_Device : System.Web.UI.Page
{
    //Public declarations
    public License License = null;
    public IntuneDevice Device = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        // int.Parse throws when assetId is absent or not an integer, so no lookup runs.
        int assetId = int.Parse(Request["assetId"]);
        //get the license to check if feature is enabled
        License = (License)CacheController.GetFromCache(Enums.CacheItem.License);

        IntuneController controller = new IntuneController(new IntuneRepository());
        Device = controller.GetDeviceForAssetId(assetId);
    }
}
