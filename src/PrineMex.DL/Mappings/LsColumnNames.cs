namespace PrineMex.DL.Mappings
{
    /// <summary>
    /// Names used by the EF maps of the data layer: SQL Server column types, schemas, tables and columns.
    /// </summary>
    public static class LsColumnNames
    {
        public const string Created = "Created";
        public const string Enabled = "Enabled";
        public const string ErrorID = "ErrorID";
        public const string ErrorMsg = "ErrorMsg";
        public const string ErrorType = "ErrorType";
        public const string Id = "Id";
        public const string LastChanged = "LastChanged";
        public const string LastConfigSync = "LastConfigSync";
        public const string LastDataSync = "LastDataSync";
        public const string OverrideAvailable = "OverrideAvailable";
        public const string RelayErrorMessage = "RelayErrorMessage";
        public const string RequestDisable = "RequestDisable";
        public const string RequestOverride = "RequestOverride";
        public const string RequestValidation = "RequestValidation";
        public const string RetrySendAttempts = "RetrySendAttempts";
        public const string RetrySendTime = "RetrySendTime";
        public const string Scanserver = "Scanserver";
        public const string SortOrder = "SortOrder";
        public const string Url = "Url";
    }
}
