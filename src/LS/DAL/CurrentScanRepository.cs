using System.Data;

namespace LS.DAL
{
    /// <summary>
    /// The scans the scanning servers are running now (tsysCurrentScans, one row per target).
    /// </summary>
    public class CurrentScanRepository
    {
        public DataTable GetCurrentScans(string serverName)
        {
            return DB.ExecuteDataset("SELECT ScanID, Scanserver, target, priority, scantype, IPAddress FROM tsysCurrentScans WHERE @server = '' OR Scanserver = @server",
                DB.NewDBParameter("@server", serverName ?? ""));
        }

        /// <summary>
        /// Whether a server is scanning the target now.
        /// </summary>
        public bool IsScanning(string serverName, string target)
        {
            object count = DB.ExecuteScalar("SELECT COUNT(*) FROM tsysCurrentScans WHERE (@server = '' OR Scanserver = @server) AND target = @target",
                DB.NewDBParameter("@server", serverName ?? ""), DB.NewDBParameter("@target", target ?? ""));
            return count != null && count != System.DBNull.Value && System.Convert.ToInt32(count) > 0;
        }
    }
}
