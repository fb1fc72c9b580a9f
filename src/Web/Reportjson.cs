/*
 * Serves report data as JSON to users who hold ViewReports or are agents. Anyone else is sent to
 * the no-access page, which names the required permissions.
 */
using LS;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Reportjson : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!User.Current().IsInRole(Enums.Permission.ViewReports) && !User.Current().IsAgent())
        {
            Response.Redirect(General.PathPrefix() + "noaccess.aspx?failed=1&permissions="
                + Models.WebUser.GetPermissionDescription(Enums.Permission.ViewReports)
                + "%20or%20Agent%20Permissions");
        }
        // Only permitted users get here, because Response.Redirect(url) ends the response.
        WS.Reportaspx.JSON_Load(sender, e);
    }    
}
