using System.Data;
using LS.IDAL;

namespace LS.DAL
{
    /// <summary>
    /// Reads the reports (tsysreports) of a SQL Server database. Reports that list assets are
    /// the ones whose view has an AssetID column.
    /// </summary>
    public class ReportRepositorySqlServer : IReportRepository
    {
        public virtual DataTable GetReportsWithAssets()
        {
            return DB.ExecuteDataset(@"SELECT r.Reportquery, r.Reporttitle AS ReportTitle, r.Total FROM tsysreports r
WHERE EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS c WHERE c.TABLE_NAME = r.Reportquery AND c.COLUMN_NAME = 'AssetID')
ORDER BY r.Reporttitle");
        }

        public DataTable GetReport(string reportQuery)
        {
            return DB.ExecuteDataset("SELECT r.Reportquery, r.Reporttitle AS ReportTitle, r.Total FROM tsysreports r WHERE r.Reportquery = @reportQuery",
                DB.NewDBParameter("@reportQuery", reportQuery));
        }
    }
}
