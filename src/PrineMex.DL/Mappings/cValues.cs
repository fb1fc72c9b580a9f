namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class cValues
    {
        public const string BIGINT = "bigint";
        public const string BIT = "bit";
        public const string INT = "int";
        public const string NVARCHAR = "nvarchar";
        public const string dbo = "dbo";
    }
}
