using System.Collections.Generic;

namespace LS.Models.SQL_Server
{
    /// <summary>
    /// A SQL Server instance found on an asset (table sql_server) with its services, databases
    /// and, for a clustered instance, its cluster.
    /// </summary>
    public class SqlServer
    {
        public SqlServer()
        {
            Services = new List<SqlServerService>();
            Databases = new List<SqlServerDatabase>();
        }

        public long SqlServerId { get; set; }
        public int AssetId { get; set; }
        public string InstanceId { get; set; }
        public string InstanceName { get; set; }
        public string ServiceName { get; set; }
        public string SkuName { get; set; }
        public string Version { get; set; }
        public string DisplayVersion { get; set; }
        public string FileVersion { get; set; }
        public int? SpLevel { get; set; }
        public int? IsWow64 { get; set; }
        public string LanguageName { get; set; }
        public string InstallPath { get; set; }
        public string DataPath { get; set; }

        /// <summary>
        /// The authentication mode (SqlServerAuthentication).
        /// </summary>
        public int Authentication { get; set; }
        public bool IsClustered { get; set; }
        public SqlServerCluster Cluster { get; set; }
        public List<SqlServerService> Services { get; set; }
        public List<SqlServerDatabase> Databases { get; set; }
    }
}
