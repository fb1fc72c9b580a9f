namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class Table
    {
        public const string AssetError = "tblErrors";
        public const string AssetExclusionReason = "AssetExclusionReason";
        public const string AssetTypeExclude = "tsysAssetTypesExclude";
        public const string IpExclude = "tsysIPExclude";
        public const string Schema = "dbo";
        public const string SecurityRule = "SecurityRule";
    }
}
