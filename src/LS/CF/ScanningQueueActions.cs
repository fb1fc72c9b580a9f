using System;
using System.Web;
using System.Web.UI;

namespace LS.CF
{
    /// <summary>
    /// The scanning queue's actions: remove one queued scan (removeScan, "id") or clear a
    /// server's queue of one kind (ClearQueue).
    /// </summary>
    public static class ScanningQueueActions
    {
        public static void Load(object sender, EventArgs e)
        {
            HttpRequest request = ((Page)sender).Request;
            long id;
            if (request["action"] == "removeScan" && long.TryParse(request["id"], out id))
            {
                DB.ExecuteNonQuery("DELETE FROM dbo.tsysCurrentScans WHERE ScanID = @id AND ScanType IN (1, 3, 6)", DB.NewDBParameter("@id", id));
            }
        }

        /// <summary>
        /// Removes the queued (not running) scans of a server: type 1 the Windows scan queue,
        /// 3 the IP range scan queue; a target limits it to that target.
        /// </summary>
        public static void ClearQueue(string serverName, int type, string target)
        {
            DB.ExecuteNonQuery("DELETE FROM dbo.tsysCurrentScans WHERE Scanserver = @server AND ScanType = @type AND (@target = '' OR target = @target)",
                DB.NewDBParameter("@server", serverName ?? ""), DB.NewDBParameter("@type", type), DB.NewDBParameter("@target", target ?? ""));
        }
    }
}
