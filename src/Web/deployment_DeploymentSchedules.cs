/*
 * Page that checks the current user's deployment permission on load and holds a license object
 * taken from the cache.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Controllers;
using LS;
using LS.Enums;

public partial class deployment_DeploymentSchedules : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Deployment);
    }

    /// <summary>
    /// This initializer runs when the page instance is constructed, so it runs before Page_Load and
    /// its permission check.
    /// </summary>
    public License license = (License)CacheController.GetFromCache(CacheItem.License);
}
