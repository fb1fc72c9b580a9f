namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class AppConstants
    {
        public const string DBTYPE_BIT = "bit";
        public const string DBTYPE_DATETIME = "datetime";
        public const string DBTYPE_INT = "int";
        public const string DBTYPE_NVARCHAR = "nvarchar";
        public const string SCHEMA_WEB = "web";
    }
}
