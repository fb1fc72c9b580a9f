/*
 * Page code-behind that checks the current user's configuration permission on load and exposes the
 * cached license object.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;

public partial class Scanning_CustomOidScanning_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Config);
    }

    /// <summary>
    /// Set when each page instance is constructed, before Page_Load runs; a cached item of another
    /// type makes the cast throw.
    /// </summary>
    public LS.License License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
}
