namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class DbColumns
    {
        public const string AssetUserRelations_AdObjectId = "AdObjectId";
        public const string AssetUserRelations_AssetId = "AssetId";
        public const string AssetUserRelations_Comments = "Comments";
        public const string AssetUserRelations_EndDate = "EndDate";
        public const string AssetUserRelations_Id = "Id";
        public const string AssetUserRelations_IsLocalUser = "IsLocalUser";
        public const string AssetUserRelations_LastChanged = "Lastchanged";
        public const string AssetUserRelations_OU = "Ou";
        public const string AssetUserRelations_StartDate = "StartDate";
        public const string AssetUserRelations_Type = "Type";
        public const string AssetUserRelations_Userdomain = "Userdomain";
        public const string AssetUserRelations_Username = "Username";
        public const string AutoUpdaterServer_AutoUpdateId = "AutoUpdateId";
        public const string AutoUpdaterServer_Id = "Id";
        public const string AutoUpdaterServer_InstallationDate = "InstallationDate";
        public const string AutoUpdaterServer_ScanServerName = "ScanServer";
        public const string AutoUpdaterServer_Status = "Status";
        public const string M_AssetTypes_AssetTypeIcon10 = "AssetTypeIcon10";
        public const string M_AssetTypes_AssetTypeIcon16 = "AssetTypeIcon16";
        public const string M_AssetTypes_AssetTypeIcon48 = "AssetTypeIcon48";
        public const string M_AssetTypes_Assettypename = "AssetTypename";
        public const string M_AssetTypes_Id = "AssetType";
        public const string M_AssetTypes_LastChanged = "LastChanged";
    }
}
