/*
 * Page whose load step hands off to CF.HelpdeskUsersActions.Load, passing both tables by reference
 * so that call can replace them.
 */
using System;
using System.Data;
using System.Web;
using LS;

public partial class configuration_HelpdeskUsers_HelpdeskUsersActions : NoViewStatePage
{
    public DataTable data = new DataTable();
    public DataTable userdoms = new DataTable();

    /// <summary>
    /// Read from the cache whenever a page instance is created, before Page_Load runs.
    /// </summary>
    public License license = (License)Controllers.CacheController.GetFromCache(Enums.CacheItem.License);

    protected void Page_Load(object sender, EventArgs e)
    {
        CF.HelpdeskUsersActions.Load(sender, e, ref data, ref userdoms);
    }
}
