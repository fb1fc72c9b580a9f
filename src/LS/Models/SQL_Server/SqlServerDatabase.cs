namespace LS.Models.SQL_Server
{
    /// <summary>
    /// A database of a SQL Server instance (table SQL_ServerDatabases); sizes in KB.
    /// </summary>
    public class SqlServerDatabase
    {
        public string Name { get; set; }
        public int? DataFilesSizeKb { get; set; }
        public int? LogFilesSizeKb { get; set; }
        public int? LogFilesUsedSizeKb { get; set; }
    }
}
