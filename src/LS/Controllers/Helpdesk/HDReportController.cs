using System.Collections.Generic;
using System.Linq;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The helpdesk reports (HD_Queries with hd = 1), cached by id.
    /// </summary>
    public static class HDReportController
    {
        internal static object Load()
        {
            return ModelLoader.Load<HDReport>(DB.ExecuteDataset("SELECT Id, ReportName FROM HD_Queries WHERE hd = 1 ORDER BY ReportName"), "ReportID=Id").ToDictionary(x => x.ReportID);
        }

        public static Dictionary<int, HDReport> GetClonedCachedReports()
        {
            return HelpdeskCache.Clone<HDReport>(CacheItem.HelpdeskReports, x => x.Clone());
        }
    }
}
