using System;
using PrineMex.Domain.SQL_Server;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Entity mapped by SqlServerDatabaseMap.
    /// </summary>
    public class SqlServerDatabase
    {
        public long SqlDatabaseId { get; set; }

        public int? DataFilesSizeKb { get; set; }

        public int? LogFilesSizeKb { get; set; }

        public int? LogFilesUsedSizeKb { get; set; }

        public string Name { get; set; }

        public DateTime? Lastchanged { get; set; }

        public long SqlServerId { get; set; }

        public virtual SqlServer SqlServer { get; set; }
    }
}
