namespace PrineMex.DL.Mappings.ActiveDirectory
{
    /// <summary>
    /// SQL Server column types by the names the maps of this folder use.
    /// </summary>
    public static class DbType
    {
        public const string INT = "int";
        public const string STRING_50 = "nvarchar";
    }
}
