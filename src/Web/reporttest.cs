/*
 * Serves a report page that first checks the current user holds report permission, then reads the
 * requested server and loads the scan server list. For the two asset radar log report keys, it
 * flags the page and puts an "All Scanservers" entry first when more than one server exists.
 * Report_Load then fills the public report fields.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using LS;
using LS.Models;
using LS.DAL;
using LS.Enums;
using LS.WS;
using System.Web.UI.WebControls;
using LS.Controllers;
using System.Data;

public class reporttest : LS.NoViewStatePage, IReadOnlySessionState, IRequiresSessionState
{
    public string url;
    public string title;
    public string reportname;
    public string dbparams;
    public bool isreadonly;
    public DataTable dschanges;
    public int licensedAssets = 0;
    public bool showExport;
    public string Servername;
    public List<ScanServer> ScanServers = new List<ScanServer>();
    public bool IsAssetRadar;

    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    /// <summary>
    /// Read from the cache when the page instance is built, before Page_Load runs.
    /// </summary>
    public License license = (License)CacheController.GetFromCache(CacheItem.CurrentLicense);

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.Reports);

        HttpContext context = HttpContext.Current;

        Servername = context.Request["@server"];

        ScanServers = new ScanServerController(new ScanServerRepository()).GetScanServers(0, 0, false);

        if (Request["det"] == "web50AssetRadarLogForServer" || Request["det"] == "web50AssetRadarLogForAllServers")
        {
            IsAssetRadar = true;

            // With zero or one server the list stays as loaded, with no combined entry.
            if (ScanServers.Count > 1)
            {
                ScanServers.Insert(0, new ScanServer { ServerName = "All Scanservers" });
            }
        }

        // Each ref argument lets Report_Load overwrite the matching public field.
        Reportaspx.Report_Load(sender, e, ref url, ref title, ref reportname, ref dbparams, ref isreadonly, ref dschanges, ref licensedAssets, ref showExport);
    }
}
