using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.DAL;
using LS.Models;

namespace LS.CF
{
    /// <summary>
    /// The server options dialogs: choose the fetcher server (addautoupdatefetcher) and the
    /// update installation time frame of the requested server.
    /// </summary>
    public static class ServerOptionsActions
    {
        public static void Load(ref List<ScanServer> fetchers, ref string action, ref int scanServerCount, ref string currentServerName,
            ref string version, ref string periodStart, ref string periodEnd)
        {
            HttpRequest request = HttpContext.Current.Request;
            action = request["action"];
            fetchers = new ScanServerController(new ScanServerRepository()).GetScanServers(0, 0);
            scanServerCount = fetchers.Count;
            currentServerName = request["server"] ?? "";
            string name = currentServerName;
            ScanServer current = fetchers.FirstOrDefault(s => string.Equals(s.ServerName, name, System.StringComparison.OrdinalIgnoreCase));
            version = current == null ? "" : current.Version;
            periodStart = current == null ? "" : current.AvailableUpdateInstallationTimeFrameStart ?? "";
            periodEnd = current == null ? "" : current.AvailableUpdateInstallationTimeFrameEnd ?? "";
        }
    }
}
