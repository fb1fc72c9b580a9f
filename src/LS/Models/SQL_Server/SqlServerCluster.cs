using System.Collections.Generic;

namespace LS.Models.SQL_Server
{
    /// <summary>
    /// The failover cluster of a clustered SQL Server instance (table tblSQLClusters).
    /// </summary>
    public class SqlServerCluster
    {
        public SqlServerCluster()
        {
            ClusterNodes = new List<SqlServerClusterNode>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public List<SqlServerClusterNode> ClusterNodes { get; set; }
    }
}
