using System.Collections.Generic;
using System.Web;
using LS.Controllers;
using LS.DAL;
using LS.Models.PerformanceCounters;

namespace LS.CF
{
    /// <summary>
    /// The last scans of one performance target (request value "id"), per scanning server.
    /// </summary>
    public static class PerformanceLastScans
    {
        public static void Load(ref List<PerformanceTargetScan> scans)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.AllowScanningTopologyView);
            int id;
            if (int.TryParse(HttpContext.Current.Request["id"], out id))
            {
                scans = new PerformanceTargetController(new PerformanceTargetRepository()).GetPerformanceTargetScans(id);
            }
        }
    }
}
