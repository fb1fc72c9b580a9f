using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models;

namespace LS.Controllers
{
    /// <summary>
    /// The scanning servers as the configuration and scanning pages list them.
    /// </summary>
    public class ScanServerController
    {
        private readonly ScanServerRepository _repository;

        public ScanServerController(ScanServerRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// The servers sorted by name; with a top above 0 only page number page (from 0) of top
        /// servers. exceptCloudSyncingServer leaves out the server that syncs to the cloud
        /// (the first page then shows it apart).
        /// </summary>
        public List<ScanServer> GetScanServers(int top, int page, bool exceptCloudSyncingServer = false)
        {
            string except = null;
            if (exceptCloudSyncingServer)
            {
                ScanServer syncing = GetCloudSyncingScanServer();
                except = syncing == null ? null : syncing.ServerName;
            }
            DataTable data = top > 0 ? _repository.GetScanServers(top, page, except) : _repository.GetScanServers();
            List<ScanServer> servers = ToScanServers(data);
            servers.RemoveAll(s => except != null && string.Equals(s.ServerName, except, System.StringComparison.OrdinalIgnoreCase));
            return servers;
        }

        /// <summary>
        /// The server named in the cloud link, or null when there is no link or no such server.
        /// </summary>
        public ScanServer GetCloudSyncingScanServer()
        {
            var cloud = new CloudConfigurationController(new CloudConfigurationRepository()).GetConfiguration();
            if (cloud == null || string.IsNullOrEmpty(cloud.ScanningServerName))
            {
                return null;
            }
            DataTable data = _repository.GetScanServer(cloud.ScanningServerName);
            return ToScanServers(data).FirstOrDefault();
        }

        public int GetScanServerCount()
        {
            return _repository.GetScanServerCount();
        }

        private static List<ScanServer> ToScanServers(DataTable data)
        {
            List<ScanServer> servers = ModelLoader.Load<ScanServer>(data);
            servers.ForEach(s => s.Version = s.Version ?? "");
            return servers;
        }
    }
}
