namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class SqlConstants
    {
        public static class Types
        {
            public const string Bool = "bit";
            public const string Date = "datetime";
            public const string Numeric = "numeric";
            public const string Text = "nvarchar";
        }
    }
}
