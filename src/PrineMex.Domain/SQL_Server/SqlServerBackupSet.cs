using System;

namespace PrineMex.Domain.SQL_Server
{
    /// <summary>
    /// A backup of a SQL Server database as the scan reads it.
    /// </summary>
    public class SqlServerBackupSet
    {
        public DateTime? LastChanged { get; set; }
    }
}
