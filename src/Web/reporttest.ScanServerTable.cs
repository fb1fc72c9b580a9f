/*
 * Checks that the current user may access reports, then hands the page's public fields to a shared
 * report loader, which fills them by reference for the page to use.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;

public partial class reporttest : LS.NoViewStatePage
{
    public string url;
    public string title;
    public string reportname;
    public string dbparams;
    public bool isreadonly;
    public DataTable dschanges;
    public DataTable ScanServers;
    /// <summary>
    /// Read from the cache and cast when the page object is created, before Page_Load runs.
    /// </summary>
    public LS.License license = (License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
    public int licensedAssets;
    public bool showExport;



    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before the report loader so the permission check precedes any report loading.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.CanAccessReport);
        LS.WS.Reportaspx.Report_Load(sender, e, ref url, ref title, ref reportname, ref dbparams, ref isreadonly, ref dschanges, ref licensedAssets, ref showExport);
    }
}
