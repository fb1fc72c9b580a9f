namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// SQL Server column types by their SqlDbType names, for the maps that name them as
    /// Enum.SqlDbType.X.
    /// </summary>
    public static class Enum
    {
        public static class SqlDbType
        {
            public const string Bit = "bit";
            public const string DateTime = "datetime";
            public const string DateTime2 = "datetime2";
            public const string Int = "int";
            public const string NVarChar = "nvarchar";
        }
    }
}
