/*
 * Reads an asset id from the request and, if it is a valid integer, loads the SccmAsset for it
 * into a public field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS.Controllers.Sccm;
using LS.DAL;
using LS.Models.Sccm;

public partial class Asset_SCCM_SummarySections_sccmnetworkadapterinfo : System.Web.UI.Page
{
    public int assetId;
    public SccmAsset sccmAssetInfo = new SccmAsset();
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing or non-numeric value skips the lookup, leaving the empty default asset.
        if (int.TryParse(Request["assetid"], out assetId))
        {
            var sccmController = new SccmController(new SccmRepository());
            sccmAssetInfo = sccmController.GetSccmInfoByAssetId(assetId);
        }
    }
}
