/*
 * Fetches an asset's row by the request's AssetID on each load, then builds its data table from
 * that row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using LS;
using LS.Old;

public partial class location : Page
{
    protected string relationoffset = "0;0";
    protected DataTable assetdata;

    protected static string ParentAssetId
    {
        // Defaults to "58" when the request has no parentAssetId value.
        get { return HttpContext.Current.Request["parentAssetId"] ?? "58"; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        DataRow assetRow = Asset.Retrieve(Request["AssetID"], false);
        assetdata = Asset.RetrieveData(assetRow, false);
    }
}
