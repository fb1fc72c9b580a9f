using System.Data;
using System.Linq;
using LS.DAL;
using LS.DAL.Windows;
using LS.IDAL.Windows;
using LS.Models.WindowsCluster;

namespace LS.Controllers.WindowsCluster
{
    /// <summary>
    /// The Windows cluster an asset is a node of, and the nodes of a cluster.
    /// </summary>
    public class WindowsClusterNodeController
    {
        private readonly IWindowsClusterNodeRepository _repository;

        public WindowsClusterNodeController() : this(new WindowsClusterNodeRepository())
        {
        }

        public WindowsClusterNodeController(IWindowsClusterNodeRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// The node the asset is, with its cluster when includeWindowsCluster is set; null when
        /// the asset is no cluster node.
        /// </summary>
        public WindowsClusterNode GetWindowsClusterNodeByAssetId(int assetId, bool includeWindowsCluster)
        {
            DataTable nodes = _repository.GetWindowsClusterNodeByAssetId(assetId);
            if (nodes.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = nodes.Rows[0];
            var node = new WindowsClusterNode
            {
                WindowsClusterNodeId = row.Value<int>("windowscluster_nodeid"),
                WindowsClusterId = row.Value<int>("windowsclusterid"),
                AssetId = row.Value<int>("assetid"),
                AssetName = row.Value<string>("assetname"),
                LastChanged = row.Value<System.DateTime>("lastchanged")
            };
            if (includeWindowsCluster)
            {
                node.WindowsCluster = _repository.GetWindowsClusterById(node.WindowsClusterId).Rows.Cast<DataRow>().Select(cluster => new Models.WindowsCluster.WindowsCluster
                {
                    WindowsClusterId = cluster.Value<int>("WindowsClusterId"),
                    Name = cluster.Value<string>("Name"),
                    Fqdn = cluster.Value<string>("Fqdn"),
                    IpAddress = cluster.Value<string>("IpAddress")
                }).FirstOrDefault();
            }
            return node;
        }

        public DataTable GetWindowsClusterNodesByWindowsClusterId(int windowsClusterId)
        {
            return _repository.GetWindowsClusterNodesByWindowsClusterId(windowsClusterId);
        }
    }
}
