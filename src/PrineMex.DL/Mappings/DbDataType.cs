namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class DbDataType
    {
        public const string Bit = "bit";
        public const string Int = "int";
        public const string NVarChar = "nvarchar";
        public const string SmallDateTime = "smalldatetime";
        public const string UniqueIdentifier = "uniqueidentifier";
    }
}
