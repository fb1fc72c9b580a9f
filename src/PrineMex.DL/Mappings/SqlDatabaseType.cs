namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class SqlDatabaseType
    {
        public const string DateTime = "datetime";
        public const string Int = "int";
        public const string NVarChar = "nvarchar";
        public const string UniqueIdentifier = "uniqueidentifier";
    }
}
