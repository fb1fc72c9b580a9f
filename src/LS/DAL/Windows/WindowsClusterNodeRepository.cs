using System.Data;
using LS.IDAL.Windows;

namespace LS.DAL.Windows
{
    /// <summary>
    /// Reads the Windows clusters the scanning service finds: nodes from its EF map of
    /// WindowsClusterNode (assets.windowscluster_node), clusters from tblWindowsCluster (the
    /// table beside tblWindowsClusterLog).
    /// </summary>
    public class WindowsClusterNodeRepository : IWindowsClusterNodeRepository
    {
        public DataTable GetWindowsClusterNodeByAssetId(int assetId)
        {
            return DB.ExecuteDataset(@"SELECT windowscluster_nodeid, windowsclusterid, assetid, assetname, lastchanged
FROM assets.windowscluster_node WHERE assetid = @assetId", DB.NewDBParameter("@assetId", assetId));
        }

        public DataTable GetWindowsClusterById(int windowsClusterId)
        {
            return DB.ExecuteDataset("SELECT WindowsClusterId, Name, Fqdn, IpAddress FROM dbo.tblWindowsCluster WHERE WindowsClusterId = @windowsClusterId",
                DB.NewDBParameter("@windowsClusterId", windowsClusterId));
        }

        /// <summary>
        /// The nodes of a cluster as the cluster section lists them: the node's asset name
        /// (column "Cluster node"), its AssetId and when it last changed.
        /// </summary>
        public DataTable GetWindowsClusterNodesByWindowsClusterId(int windowsClusterId)
        {
            return DB.ExecuteDataset(@"SELECT COALESCE(tblAssets.AssetName, n.assetname) AS [Cluster node], n.assetid AS AssetId, n.lastchanged AS [Last changed]
FROM assets.windowscluster_node n LEFT OUTER JOIN tblAssets ON tblAssets.AssetID = n.assetid
WHERE n.windowsclusterid = @windowsClusterId ORDER BY [Cluster node]", DB.NewDBParameter("@windowsClusterId", windowsClusterId));
        }
    }
}
