namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class Sysobjects
    {
        public const string CITRIX_POOL_OTHER_CONFIGURATION = "citrix_pool_other_configuration";
        public const string CITRIX_POOL_PATCH = "citrix_pool_patch";
        public const string CITRIX_POOL_RESTRICTION = "citrix_pool_restriction";
        public const string DEFAULT_SCHEMA = "dbo";
    }
}
