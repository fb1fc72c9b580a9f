namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class LsTableNames
    {
        public const string EchoGroup = "EchoGroup";
        public const string EchoGroupUrl = "EchoGroupUrl";
        public const string EchoRelayConfig = "EchoRelayConfig";
        public const string EchoUrl = "EchoUrl";
        public const string Error = "Error";
    }
}
