using System;
using System.Data;
using LS.DAL;
using LS.Models;

namespace LS.Controllers
{
    /// <summary>
    /// Describes the installation's scanning server (the one that polled the database last).
    /// </summary>
    public class ScanserverInfoController
    {
        private readonly ScanServerRepository _scanServerRepository;
        private readonly CurrentScanRepository _currentScanRepository;
        private readonly AssetRepository _assetRepository;

        public ScanserverInfoController(ScanServerRepository scanServerRepository, CurrentScanRepository currentScanRepository, AssetRepository assetRepository)
        {
            _scanServerRepository = scanServerRepository;
            _currentScanRepository = currentScanRepository;
            _assetRepository = assetRepository;
        }

        /// <summary>
        /// Is64bit tells whether the server runs a 64-bit operating system (the web console and
        /// the scanning service share the machine).
        /// </summary>
        public ScanserverInfo GetScanserverInfo()
        {
            var server = new ScanServer { Is64bit = Environment.Is64BitOperatingSystem };
            DataTable servers = _scanServerRepository.GetScanServers();
            DataRow latest = null;
            foreach (DataRow row in servers.Rows)
            {
                if (latest == null || row.Value<DateTime>("Servicelastpolled") > latest.Value<DateTime>("Servicelastpolled"))
                {
                    latest = row;
                }
            }
            if (latest != null)
            {
                server.ServerName = latest.Value<string>("Servername");
                server.ServiceLastPolled = latest.Value<DateTime>("Servicelastpolled");
                server.Version = latest.Value<string>("Version") ?? "";
            }
            return new ScanserverInfo
            {
                Scanserver = server,
                CurrentScans = _currentScanRepository.GetCurrentScans(server.ServerName ?? "").Rows.Count,
                AssetCount = _assetRepository.GetAssetCount()
            };
        }
    }
}
