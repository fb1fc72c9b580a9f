using System;
using System.Data;
using System.Web;
using LS.Controllers;

namespace LS.CF
{
    /// <summary>
    /// The scanning queue of a scanning server (request "server"; the first server when none),
    /// from the service's current scans (dbo.tsysCurrentScans): the IP range scan queue
    /// (ScanType 3 queued, 4 running) and the Windows scan queue (1 queued, 2 running).
    /// </summary>
    public static class ScanningQueue
    {
        public static void Load(ref DataTable ipscanp, ref int ipscanproc, ref string scanserver, ref DataRow serverinfo, ref DataTable servers,
            ref DataTable windowsscanning, ref int windowsscanproc, ref string license)
        {
            servers = DB.ExecuteDataset("SELECT Servername, ConcurrentThreads, IpScanThreads, Servicelastpolled FROM tsysASServers ORDER BY Servername");
            scanserver = HttpContext.Current.Request["server"];
            if (string.IsNullOrEmpty(scanserver) && servers.Rows.Count > 0)
            {
                scanserver = servers.Rows[0]["Servername"].ToString();
            }
            serverinfo = null;
            foreach (DataRow row in servers.Rows)
            {
                if (string.Equals(row["Servername"].ToString(), scanserver, StringComparison.OrdinalIgnoreCase))
                {
                    serverinfo = row;
                }
            }
            ipscanp = Queue(scanserver, 3, 4);
            ipscanproc = Count(scanserver, 4);
            windowsscanning = Queue(scanserver, 1, 2);
            windowsscanproc = Count(scanserver, 2);
            var licence = (License)CacheController.GetFromCache(Enums.CacheItem.License);
            license = licence == null ? "" : licence.Edition.ToString();
        }

        private static DataTable Queue(string server, int queued, int running)
        {
            return DB.ExecuteDataset(@"SELECT ScanID, target AS Target, IPaddress, Priority, ScanType, CASE WHEN ScanType = @running THEN 1 ELSE 0 END AS InProcess
FROM dbo.tsysCurrentScans WHERE Scanserver = @server AND ScanType IN (@queued, @running) ORDER BY ScanType DESC, Priority DESC, ScanID",
                DB.NewDBParameter("@server", server ?? ""), DB.NewDBParameter("@queued", queued), DB.NewDBParameter("@running", running));
        }

        private static int Count(string server, int scanType)
        {
            object count = DB.ExecuteScalar("SELECT COUNT(1) FROM dbo.tsysCurrentScans WHERE Scanserver = @server AND ScanType = @type",
                DB.NewDBParameter("@server", server ?? ""), DB.NewDBParameter("@type", scanType));
            return count == null ? 0 : Convert.ToInt32(count);
        }
    }
}
