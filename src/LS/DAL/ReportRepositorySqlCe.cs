using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// The report repository used while the reports need no reset (CacheItem
    /// ReportsResetRequired false). The console's database is always reached through SqlClient,
    /// so it reads the same tables; only the test for reports that list assets differs: it uses
    /// the report's stored total instead of the view's columns.
    /// </summary>
    public class ReportRepositorySqlCe : ReportRepositorySqlServer
    {
        public override DataTable GetReportsWithAssets()
        {
            return DB.ExecuteDataset("SELECT r.Reportquery, r.Reporttitle AS ReportTitle, r.Total FROM tsysreports r WHERE r.Total > 0 ORDER BY r.Reporttitle");
        }
    }
}
