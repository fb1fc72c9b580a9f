namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class DbDataTypes
    {
        public const string Boolean = "bit";
        public const string Integer = "int";
        public const string LongDate = "datetime";
        public const string String = "nvarchar";
    }
}
