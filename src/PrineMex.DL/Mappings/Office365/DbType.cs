namespace PrineMex.DL.Mappings.Office365
{
    /// <summary>
    /// SQL Server column types by the names the maps of this folder use.
    /// </summary>
    public static class DbType
    {
        public const string Boolean = "bit";
        public const string DateTime = "datetime";
        public const string Guid = "uniqueidentifier";
        public const string Int32 = "int";
        public const string Integer = "int";
        public const string String = "nvarchar";
        public const string VarChar = "varchar";
    }
}
