namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class LsTypeNames
    {
        public const string Boolean = "bit";
        public const string Date = "datetime";
        public const string Guid = "uniqueidentifier";
        public const string Int = "int";
        public const string String = "nvarchar";
    }
}
