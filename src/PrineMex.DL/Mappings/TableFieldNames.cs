namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class TableFieldNames
    {
        public const string Action = "Action";
        public const string EventId = "EventId";
        public const string EventLevelId = "EventLevelId";
        public const string EventTimeCreated = "EventTimeCreated";
        public const string Fqdn = "Fqdn";
        public const string IpAddress = "IpAddress";
        public const string LastChanged = "LastChanged";
        public const string Name = "Name";
        public const string WindowsClusterId = "WindowsClusterId";
        public const string WindowsClusterLogId = "WindowsClusterLogId";
    }
}
