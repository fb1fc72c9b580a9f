/*
 * Runs a role check for the echo-assets view permission when the page loads, and exposes a license
 * read from the cache.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;

public partial class Scanning_Echo_EchoAssets : System.Web.UI.Page
{
    /// <summary>
    /// Set when each page instance is created, before Page_Load runs; the cast throws if the cached
    /// item is not a License.
    /// </summary>
    public License License = (License)Controllers.CacheController.GetFromCache(Enums.CacheItem.License);
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.ViewSCEchoAssets);
    }
}
