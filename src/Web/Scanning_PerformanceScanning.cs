/*
 * Checks a permission, then loads performance targets and the requested scan server into public
 * fields.
 */
using LS.Controllers;
using LS.Models.PerformanceCounters;
using LS.DAL;
using System.Collections.Generic;
using System;
using System.Web.UI;

public partial class Scanning_PerformanceScanning : System.Web.UI.Page
{
    /// <summary>
    /// Field initializer runs for each page instance before Page_Load and casts whatever the cache
    /// holds for the license item.
    /// </summary>
    public LS.License License = (LS.License)CacheController.GetFromCache(LS.Enums.CacheItem.License);
    public List<PerformanceTarget> PerformanceTargets;
    public string ScanServer; 

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before the repository query.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AllowScanningTopologyView);
        var controller = new PerformanceTargetController(new PerformanceTargetRepository());
        // Null when no request value is named Server.
        ScanServer = Request["Server"];
        PerformanceTargets = controller.GetPerformanceTargets();
    }
}
