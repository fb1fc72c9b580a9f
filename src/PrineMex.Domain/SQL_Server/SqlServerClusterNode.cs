namespace PrineMex.Domain.SQL_Server
{
    /// <summary>
    /// Entity mapped by SqlServerClusterNodeMapping.
    /// </summary>
    public class SqlServerClusterNode
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public virtual SqlServerCluster Cluster { get; set; }

        public int ClusterId { get; set; }
    }
}
