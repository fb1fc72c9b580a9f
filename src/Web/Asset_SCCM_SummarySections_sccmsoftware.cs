/*
 * Parses the assetid request value as an integer and, only on success, replaces the empty default
 * SccmAsset with the controller's result for that id.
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

public partial class Asset_SCCM_SummarySections_sccmsoftware : System.Web.UI.Page
{
    public int assetId;
    public SccmAsset sccmAssetInfo = new SccmAsset();

    protected void Page_Load(object sender, EventArgs e)
    {
        // When parsing fails, TryParse sets assetId to 0.
        if (int.TryParse(Request["assetid"], out assetId))
        {
            var sccmController = new SccmController(new SccmRepository());
            sccmAssetInfo = sccmController.GetSccmInfoByAssetId(assetId);
        }
    }
}
