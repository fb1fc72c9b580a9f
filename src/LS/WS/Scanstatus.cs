using System;
using System.Data;
using System.Web;
using LS.DAL;

namespace LS.WS
{
    /// <summary>
    /// The scan state of an asset on its asset page (inc/Scanstatus.aspx?scanserver=...&amp;
    /// assetunique=...): whether its scanning server is down, scanning the asset now, or has it
    /// queued (place in the server's queue, 0 when not queued).
    /// </summary>
    public static class Scanstatus
    {
        public static void Load(object sender, EventArgs e, ref bool inprogress, ref int placeinqueue, ref bool serverdown)
        {
            HttpRequest request = HttpContext.Current.Request;
            string server = request["scanserver"] ?? "";
            string target = request["assetunique"] ?? "";
            serverdown = server != "" && General.ServiceDown(server);
            inprogress = !serverdown && new CurrentScanRepository().IsScanning(server, target);
            placeinqueue = 0;
            if (serverdown || inprogress || target == "")
            {
                return;
            }
            DataTable queue = new ScanningTargetRepository().GetTargets(server);
            for (int i = 0; i < queue.Rows.Count; i++)
            {
                if (string.Equals(Convert.ToString(queue.Rows[i]["Id"]), target, StringComparison.OrdinalIgnoreCase))
                {
                    placeinqueue = i + 1;
                    return;
                }
            }
        }
    }
}
