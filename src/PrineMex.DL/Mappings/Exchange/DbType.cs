namespace PrineMex.DL.Mappings.Exchange
{
    /// <summary>
    /// SQL Server column types by the names the maps of this folder use.
    /// </summary>
    public static class DbType
    {
        public const string BigInt = "bigint";
        public const string Bit = "bit";
        public const string DBBIT = "bit";
        public const string DBDATETIMEOFFSET = "datetimeoffset";
        public const string DBINT = "int";
        public const string DBTINYINT = "tinyint";
        public const string DBVARBINARY = "varbinary";
        public const string DBVARCHAR = "varchar";
        public const string DateTime = "datetime";
        public const string Int = "int";
        public const string NVarChar = "nvarchar";
    }
}
