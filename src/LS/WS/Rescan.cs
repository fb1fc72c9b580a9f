using System;
using System.Web;
using LS.Controllers;
using LS.DAL;

namespace LS.WS
{
    /// <summary>
    /// rescan.aspx?type=...&amp;scantarget=...&amp;scanserver=...: asks the asset's scanning
    /// server to rescan it (type 1), fully rescan it (type 2) or wake it on LAN (type 5) through
    /// the scan queue.
    /// </summary>
    public static class Rescan
    {
        public static void Load(object sender, EventArgs e, AssetController assetController, ScanningTargetRepository scanningTargetRepository)
        {
            HttpContext context = HttpContext.Current;
            int type;
            int assetId;
            if (!int.TryParse(context.Request["type"], out type) || (type != 1 && type != 2 && type != 5)
                || !int.TryParse(context.Request["scantarget"], out assetId) || assetController.GetAssetType(assetId) == -1)
            {
                context.Response.StatusCode = 400;
                return;
            }
            scanningTargetRepository.QueueScan(context.Request["scanserver"] ?? "", type, assetId.ToString(System.Globalization.CultureInfo.InvariantCulture));
            context.Response.Write(Tr.Do(type == 5 ? "Wake on LAN sent" : "Rescan queued"));
        }
    }
}
