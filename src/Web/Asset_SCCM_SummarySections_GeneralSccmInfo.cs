/*
 * Reads an asset id from the request and, only when it parses as an integer, replaces the empty
 * default SccmAsset with the one the controller returns for that id.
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

public partial class Asset_SCCM_SummarySections_GeneralSccmInfo : System.Web.UI.Page
{
    public int assetId;
    public SccmServer sccmServerInfo = new SccmServer();
    public SccmAsset sccmAssetInfo = new SccmAsset();
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing or non-numeric value skips the lookup, leaving assetId at 0 and the default
        // model in place.
        if (int.TryParse(Request["assetid"], out assetId))
        {
            var sccmController = new SccmController(new SccmRepository());
            sccmAssetInfo = sccmController.GetSccmInfoByAssetId(assetId);
        }
    }
}
