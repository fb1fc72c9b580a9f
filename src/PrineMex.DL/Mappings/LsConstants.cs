namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class LsConstants
    {
        public const string Schema = "ec2";

        public static class SqlServerColumnTypes
        {
            public const string Bit = "bit";
            public const string DateTime2 = "datetime2";
            public const string Int = "int";
            public const string NvarChar = "nvarchar";
        }
    }
}
