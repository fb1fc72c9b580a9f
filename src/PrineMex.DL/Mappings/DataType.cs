namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class DataType
    {
        public const string Bit = "bit";
        public const string DateTime = "datetime";
        public const string Int = "int";
        public const string NVarchar = "nvarchar";
        public const string NVarcharMax = "nvarchar(max)";
        public const string Nvarchar = "nvarchar";
    }
}
