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

        /// <summary>
        /// Lastchanged under the name the scan code uses.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public DateTime? LastChanged
        {
            get => Lastchanged;
            set => Lastchanged = value;
        }

        /// <summary>
        /// The database's tables as the scan read them (not stored).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public System.Collections.Generic.List<SqlServerTableInfo> TableInfoList { get; set; }

        /// <summary>
        /// The database's backups as the scan read them (not stored).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public System.Collections.Generic.List<SqlServerBackupSet> BackupSetList { get; set; }
    }
}
