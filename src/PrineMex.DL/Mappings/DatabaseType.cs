namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class DatabaseType
    {
        public const string Bit = "bit";
        public const string DateTime = "datetime";
        public const string Decimal = "decimal";
        public const string Int = "int";
        public const string String = "nvarchar";
        public const string StringMax = "nvarchar(max)";
    }
}
