namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class Resources
    {
        public const string Column_AirWatch_Users_ContactNumber = "ContactNumber";
        public const string Column_AirWatch_Users_CustomAttribute1 = "CustomAttribute1";
        public const string Column_AirWatch_Users_CustomAttribute2 = "CustomAttribute2";
        public const string Column_AirWatch_Users_CustomAttribute3 = "CustomAttribute3";
        public const string Column_AirWatch_Users_CustomAttribute4 = "CustomAttribute4";
        public const string Column_AirWatch_Users_CustomAttribute5 = "CustomAttribute5";
        public const string Column_AirWatch_Users_DeviceStagingEnabled = "DeviceStagingEnabled";
        public const string Column_AirWatch_Users_Email = "Email";
        public const string Column_AirWatch_Users_EmailUserName = "EmailUserName";
        public const string Column_AirWatch_Users_EnrolledDevicesCount = "EnrolledDevicesCount";
        public const string Column_AirWatch_Users_ExternalId = "ExternalId";
        public const string Column_AirWatch_Users_FirstName = "FirstName";
        public const string Column_AirWatch_Users_Group = "Group";
        public const string Column_AirWatch_Users_Id = "Id";
        public const string Column_AirWatch_Users_LastChanged = "LastChanged";
        public const string Column_AirWatch_Users_LastName = "LastName";
        public const string Column_AirWatch_Users_MessageType = "MessageType";
        public const string Column_AirWatch_Users_MobileNumber = "MobileNumber";
        public const string Column_AirWatch_Users_OrganizationGroupId = "OrganizationGroupId";
        public const string Column_AirWatch_Users_SecurityType = "SecurityType";
        public const string Column_AirWatch_Users_StagingMode = "StagingMode";
        public const string Column_AirWatch_Users_Status = "Status";
        public const string Column_AirWatch_Users_UserName = "UserName";
        public const string Column_AirWatch_Users_Uuid = "Uuid";
        public const string Schema_Plugins = "Plugins";
        public const string SqlDataType_Bit = "bit";
        public const string SqlDataType_DateTime = "datetime";
        public const string SqlDataType_Int = "int";
        public const string SqlDataType_nvarchar = "nvarchar";
        public const string Table_AirWatch_Users = "tblAirWatchUser";

        public static class Mapper
        {
            public static class Schema
            {
                public const string Default = "dbo";
            }

            public static class Table
            {
                public const string NewFeatureTable = "NewFeature";

                public static class Mac
                {
                    public const string ApplicationId = "ApplicationId";
                    public const string AssetId = "AssetId";
                    public const string Id = "Id";
                    public const string InstallDate = "InstallDate";
                    public const string LastChanged = "LastChanged";
                    public const string MacApplicationTable = "tblMacApplications";
                    public const string MacOsTable = "tblMacOSInfo";
                    public const string SoftId = "SoftId";
                    public const string SystemVersion = "SystemVersion";
                    public const string Version = "Version";
                }

                public static class NewFeature
                {
                    public const string Icon = "Icon";
                    public const string Id = "Id";
                    public const string IsGated = "IsGated";
                    public const string Link = "Link";
                    public const string Name = "Name";
                    public const string PermissionId = "PermissionId";
                    public const string Version = "Version";
                }

                public static class Notifications
                {
                    public const string CategoryName = "CategoryName";
                    public const string Id = "Id";
                    public const string IsSelected = "IsSelected";
                    public const string NotificationCategoriesTable = "NotificationCategories";
                }

                public static class Software
                {
                    public const string LastChanged = "LastChanged";
                }
            }

            public static class Types
            {
                public const string Bit = "bit";
                public const string DateTime = "datetime";
                public const string Int = "int";
                public const string Varchar = "varchar";
            }
        }
    }
}
