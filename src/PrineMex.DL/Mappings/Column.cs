namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class Column
    {
        public const string AFTER_APPLY_GUIDANCE = "AfterApplyGuidance";
        public const string APPLIED = "Applied";
        public const string AssetExclusionReason = "AssetExclusionReason";
        public const string AssetExclusionReasonId = "AssetExclusionReasonId";
        public const string AssetId = "AssetID";
        public const string AssetTypeId = "AssetTypeId";
        public const string CONFIG_ID = "ConfigId";
        public const string CloudId = "CloudId";
        public const string Comment = "Comment";
        public const string Configuration = "CFGname";
        public const string DESCRIPTION = "Description";
        public const string IS_CUSTOM_FIELD = "IsCustomField";
        public const string Id = "Id";
        public const string IpAddress = "IpAddress";
        public const string KEY = "Key";
        public const string Message = "Errortext";
        public const string NAME = "Name";
        public const string PATCH_ID = "PatchId";
        public const string POOL_ID = "PoolId";
        public const string RESTRICTION_ID = "RestrictionId";
        public const string SIZE = "Size";
        public const string ServerName = "ServerName";
        public const string Type = "Type";
        public const string VALUE = "Value";
        public const string VERSION = "Version";
    }
}
