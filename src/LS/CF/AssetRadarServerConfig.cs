using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.DAL;
using LS.Models;
using LS.Models.AssetRadar;

namespace LS.CF
{
    /// <summary>
    /// The Asset Radar pages: the scanning servers to choose from, the network interfaces
    /// Asset Radar listens on, and one server's Asset Radar state.
    /// </summary>
    public static class AssetRadarServerConfig
    {
        public static void LoadDefault(ref string serverName, ref List<ScanServer> servers, ref License licence)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.Administrator);
            servers = new ScanServerController(new ScanServerRepository()).GetScanServers(0, 0);
            serverName = HttpContext.Current.Request["server"] ?? (servers.Count > 0 ? servers[0].ServerName : "");
            licence = (License)CacheController.GetFromCache(Enums.CacheItem.License);
        }

        /// <summary>
        /// The interfaces of the requested scanning server ("server"; all servers when none).
        /// </summary>
        public static void LoadInterfaces(ref List<InitialNetworkInterface> interfaces, ref License licence)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.Administrator);
            string server = HttpContext.Current.Request["server"] ?? "";
            DataTable rows = DB.ExecuteDataset(@"SELECT SystemInitialNetworkInterfaceId, Name, Description, IpFrom, IpTo, Subnet, Machine, ScanServer, enabledForAssetRadar
FROM SystemInitialNetworkInterface WHERE @server = '' OR ScanServer = @server ORDER BY Name", DB.NewDBParameter("@server", server));
            interfaces = rows.Rows.Cast<DataRow>().Select(row => new InitialNetworkInterface
            {
                InterfaceId = row.Value<int>("SystemInitialNetworkInterfaceId"),
                Name = row.Value<string>("Name"),
                Description = row.Value<string>("Description"),
                IpStart = row.Value<string>("IpFrom"),
                IpEnd = row.Value<string>("IpTo"),
                IpSubnet = row.Value<string>("Subnet"),
                IpMachine = row.Value<string>("Machine"),
                ScanServer = row.Value<string>("ScanServer"),
                EnabledForAssetRadar = row.Value<bool>("enabledForAssetRadar")
            }).ToList();
            licence = (License)CacheController.GetFromCache(Enums.CacheItem.License);
        }

        /// <summary>
        /// The Asset Radar state of the requested scanning server ("server"), or null.
        /// </summary>
        public static void LoadSingleServer(ref AssetRadarServer singleServer, ref License licence)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.Administrator);
            string server = HttpContext.Current.Request["server"] ?? "";
            singleServer = Linq.Database.Current.AssetRadarServers.FirstOrDefault(s => string.Equals(s.ServerName, server, StringComparison.OrdinalIgnoreCase));
            licence = (License)CacheController.GetFromCache(Enums.CacheItem.License);
        }
    }
}
