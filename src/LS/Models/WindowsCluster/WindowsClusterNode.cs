using System;

namespace LS.Models.WindowsCluster
{
    /// <summary>
    /// An asset that is a node of a Windows cluster (table assets.windowscluster_node).
    /// </summary>
    public class WindowsClusterNode
    {
        public int WindowsClusterNodeId { get; set; }
        public int WindowsClusterId { get; set; }
        public int AssetId { get; set; }
        public string AssetName { get; set; }
        public DateTime LastChanged { get; set; }

        /// <summary>
        /// The node's cluster, when it was asked for.
        /// </summary>
        public WindowsCluster WindowsCluster { get; set; }
    }
}
