/*
 * Loads the cached license and the Intune device action results for the asset given by the assetID
 * request value into public fields.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.Controllers;
using LS.Controllers.Intune;
using LS.DAL;
using LS.Models.Intune;

public partial class Asset_Intune_SummarySections_IntuneDeviceActionResults : System.Web.UI.Page
{
    public License License;
    public List<IntuneDeviceActionResult> ActionResults;

    protected void Page_Load(object sender, EventArgs e)
    {
        License = (License)CacheController.GetFromCache(LS.Enums.CacheItem.License);
        IntuneController intune = new IntuneController(new IntuneRepository());
        // Int32.Parse throws when assetID is missing or non-numeric, stopping the load before any
        // lookup.
        int assetId = Int32.Parse(Request["assetID"]);

        ActionResults = intune.GetDeviceActionResultsForDeviceByAssetId(assetId);
    }
}
