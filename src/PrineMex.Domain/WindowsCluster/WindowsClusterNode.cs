using System;
using System.Collections.Generic;
using PrineMex.Domain;

namespace PrineMex.Domain.WindowsCluster
{
    /// <summary>
    /// Entity mapped by WindowsClusterNodeMap.
    /// </summary>
    public class WindowsClusterNode
    {
        public int Id { get; set; }

        public int WindowsClusterId { get; set; }

        public int? AssetId { get; set; }

        public DateTime LastChanged { get; set; }

        public string AssetName { get; set; }

        public virtual ICollection<WindowsClusterLog> WindowsClusterNodeScannedClusterLogs { get; set; } = new List<WindowsClusterLog>();

        public virtual ICollection<WindowsClusterLog> WindowsClusterNodeSourceClusterLogs { get; set; } = new List<WindowsClusterLog>();

        public virtual ICollection<WindowsClusterLog> WindowsClusterNodeDestinationClusterLogs { get; set; } = new List<WindowsClusterLog>();

        public virtual Asset Asset { get; set; }

        public virtual WindowsCluster WindowsCluster { get; set; }
    }
}
