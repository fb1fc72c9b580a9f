/*
 * Parses the assetid request value and, on success, fetches the SccmServer for that asset into a
 * public field.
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

public partial class Asset_SCCM_SummarySections_SccmSites : System.Web.UI.Page
{
    public int assetId;
    public SccmServer sccmServerInfo = new SccmServer();
    protected void Page_Load(object sender, EventArgs e)
    {
        // On failure assetId becomes 0 and the empty default server stays.
        if (int.TryParse(Request["assetid"], out assetId))
        {
            var sccmController = new SccmController(new SccmRepository());
            sccmServerInfo = sccmController.GetSccmServerByAssetId(assetId);
        }
    }
}
