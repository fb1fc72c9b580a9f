using System.Collections.Generic;

namespace PrineMex.Domain.SQL_Server
{
    /// <summary>
    /// Entity mapped by SqlServerClusterMap.
    /// </summary>
    public class SqlServerCluster
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public virtual ICollection<SqlServerClusterNode> ClusterNodes { get; set; } = new List<SqlServerClusterNode>();
    }
}
