/*
 * Master page that runs a website access check on each load, then sets IsAssetRadar when the "det"
 * request value names either asset radar log view.
 */
using LS;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public partial class Scanning_Scanning : System.Web.UI.MasterPage
{
    public string url = LS.Utils.GetEncodedQueryString();

    public bool IsAssetRadar = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckUserWebsiteAccess();

        // Request["det"] also searches form, cookies and server variables; missing or other values
        // leave IsAssetRadar false.
        if (!String.IsNullOrEmpty(Request["det"]))
        {
            if (Request["det"] == "web50AssetRadarLogForServer" || Request["det"] == "web50AssetRadarLogForAllServers")
            {
                IsAssetRadar = true;
            }
        }
    }
}
