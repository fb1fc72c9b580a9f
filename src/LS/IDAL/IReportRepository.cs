using System.Data;

namespace LS.IDAL
{
    /// <summary>
    /// Reads the reports (tsysreports).
    /// </summary>
    public interface IReportRepository
    {
        DataTable GetReportsWithAssets();
        DataTable GetReport(string reportQuery);
    }
}
