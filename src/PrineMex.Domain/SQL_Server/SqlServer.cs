using System;
using System.Collections.Generic;
using PrineMex.Domain.AzureScanning;

namespace PrineMex.Domain.SQL_Server
{
    /// <summary>
    /// Entity mapped by SqlServerMap.
    /// </summary>
    public class SqlServer
    {
        public long SqlServerId { get; set; }

        public int AssetId { get; set; }

        public string DataPath { get; set; }

        public string FileVersion { get; set; }

        public string InstallPath { get; set; }

        public int? IsWow64 { get; set; }

        public int? Language { get; set; }

        public string SkuName { get; set; }

        public int? SpLevel { get; set; }

        public string Version { get; set; }

        public string DisplayVersion { get; set; }

        public DateTime? LastChanged { get; set; }

        public string ServiceName { get; set; }

        public int SqlAuthenticationMode { get; set; }

        public bool IsClustered { get; set; }

        public int? ClusterId { get; set; }

        public virtual SqlServerCluster Cluster { get; set; }

        public string InstanceId { get; set; }

        public string InstanceName { get; set; }

        public virtual ICollection<SqlServerService> Services { get; set; } = new List<SqlServerService>();

        public virtual ICollection<SqlServerDatabase> Databases { get; set; } = new List<SqlServerDatabase>();
    }
}
