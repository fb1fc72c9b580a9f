namespace LS.Models.SQL_Server
{
    /// <summary>
    /// A Windows service of a SQL Server instance (table sql_server_service).
    /// </summary>
    public class SqlServerService
    {
        public string Name { get; set; }
        public int? State { get; set; }
        public int? StartupType { get; set; }
    }
}
