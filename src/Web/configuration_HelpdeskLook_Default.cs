/*
 * Checks the configuration permission, then exposes the shared helpdesk look table and the
 * server's installed font families as public fields for the page markup.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class configuration_HelpdeskLook_Default : LS.NoViewStatePage
{
    public System.Data.DataTable look;
    public System.Drawing.FontFamily[] fontFamilies;        

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        // Application-wide entry, also read by the header example page, so every session sees the
        // same table.
        look = (DataTable)Application["hdlook"];
        System.Drawing.Text.InstalledFontCollection installedFontCollection = new System.Drawing.Text.InstalledFontCollection();
        fontFamilies = installedFontCollection.Families;
    }
    
}
