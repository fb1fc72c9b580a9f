namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class DbTypes
    {
        public const string Bit = "bit";
        public const string DateTime = "datetime";
        public const string Datetime = "datetime";
        public const string Int = "int";
        public const string Integer = "int";
        public const string NVarChar = "nvarchar";
        public const string Ntext = "ntext";
        public const string Nvarchar = "nvarchar";
        public const string Text = "nvarchar";
        public const string Uniqueidentifier = "uniqueidentifier";
    }
}
