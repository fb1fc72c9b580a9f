namespace LS.Models.SQL_Server
{
    /// <summary>
    /// A node of a SQL Server cluster (table SQL_SERVER_CLUSTER_NODES); LinkedAssetId is the
    /// asset of the same name, when there is one.
    /// </summary>
    public class SqlServerClusterNode
    {
        public string Name { get; set; }
        public int? LinkedAssetId { get; set; }
    }
}
