/*
 * On load, reads the asset id from the request, gets the cached license, and loads that asset's
 * Intune applications plus a flag for whether any has a size.
 */
using LS;
using LS.Controllers;
using LS.Controllers.Intune;
using LS.DAL;
using LS.Models.Intune;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

public partial class Asset_Intune_Applications : System.Web.UI.Page
{
    //Public declarations
    public License License = null;
    public List<IntuneApplication> Applications = null;
    public bool AnySizeFilledIn = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        // int.Parse throws when assetId is absent or not an integer, so loading stops here.
        int assetId = int.Parse(Request["assetId"]);
        //get the license to check if feature is enabled
        License = (License)CacheController.GetFromCache(Enums.CacheItem.License);

        IntuneController controller = new IntuneController(new IntuneRepository());
        Applications = controller.GetApplicationsForDeviceByAssetId(assetId);
        // True only if some size is neither null nor zero; sizes null and 0 give false.
        AnySizeFilledIn = Applications.Any(x => x.SizeInByte != null && x.SizeInByte != 0);
    }
}
