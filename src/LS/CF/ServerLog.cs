using System.Data;
using System.Web;

namespace LS.CF
{
    /// <summary>
    /// The scanning servers' error log (dbo.Error, columns as the scanning service maps them) of
    /// the requested server ("server"; the first server when none is asked for).
    /// </summary>
    public static class ServerLog
    {
        public static void Load(ref DataTable servers, ref string scanserver, ref DataTable result)
        {
            servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            scanserver = HttpContext.Current.Request["server"];
            if (string.IsNullOrEmpty(scanserver) && servers.Rows.Count > 0)
            {
                scanserver = servers.Rows[0]["Servername"].ToString();
            }
            result = DB.ExecuteDataset(@"SELECT CASE ErrorErrorType WHEN 1 THEN 'error.png' WHEN 2 THEN 'warning.png' ELSE 'info.png' END AS icon,
    ErrorErrorID AS ID, ErrorErrorMsg AS Message, ErrorScanserver AS Scanserver
FROM dbo.Error WHERE ErrorScanserver = @server ORDER BY ErrorErrorID DESC", DB.NewDBParameter("@server", scanserver ?? ""));
        }
    }
}
