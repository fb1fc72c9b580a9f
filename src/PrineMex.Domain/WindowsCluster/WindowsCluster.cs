using System.Collections.Generic;

namespace PrineMex.Domain.WindowsCluster
{
    /// <summary>
    /// Entity mapped by WindowsClusterMap.
    /// </summary>
    public class WindowsCluster
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Fqdn { get; set; }

        public string IpAddress { get; set; }

        public virtual ICollection<WindowsClusterNode> ClusterNodes { get; set; } = new List<WindowsClusterNode>();
    }
}
