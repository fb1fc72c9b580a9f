/*
 * Reads a site id from the request and, when it parses, uses one controller to load both the
 * site's SccmSite details and a DataTable of its assets; otherwise both fields keep their empty
 * defaults.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS.Controllers.Sccm;
using LS.DAL;
using LS.Models.Sccm;

public partial class Asset_SCCM_SummarySections_SccmSiteDetails : System.Web.UI.Page
{
    public int sccmSiteId;
    public SccmSite sccmSiteInfo = new SccmSite();
    public DataTable sccmSiteAssets = new DataTable();
    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs before the id check, so the controller is built even when parsing fails.
        var sccmController = new SccmController(new SccmRepository());
        if (int.TryParse(Request["sccmsiteid"], out sccmSiteId))
        {
            sccmSiteAssets = sccmController.GetAssetsForSccmSiteId(sccmSiteId);
            sccmSiteInfo = sccmController.GetSccmSiteInfoBySccmSiteId(sccmSiteId);
        }

    }
}
