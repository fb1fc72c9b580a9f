/*
 * Each load fetches the cached license and the Azure data-count row for the request's asset,
 * storing both in public fields.
 */
using System;

public partial class Asset_SummarySections_AzureVirtualMachine : System.Web.UI.Page
{

    #region Fields

    public LS.License License;
    public System.Data.DataRow DataCount;

    #endregion

    #region Events

    /// <summary>
    /// int.Parse throws if the assetID request value is missing or not an integer.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //get license
        License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

        //initialize azure controller
        LS.Controllers.Azure.AzureController azureController = new LS.Controllers.Azure.AzureController(new LS.DAL.AzureRepository());

        //get assetID
        int assetId = int.Parse(Request["assetID"]);

        //get data count
        DataCount = azureController.CheckForAzureMainPageData(assetId);
    }

    #endregion
}
