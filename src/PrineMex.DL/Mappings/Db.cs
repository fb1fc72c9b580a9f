namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class Db
    {
        public const string INT = "int";
        public const string NVARCHAR = "nvarchar";
        public const string UNIQUE_IDENTIFIER = "uniqueidentifier";
    }
}
