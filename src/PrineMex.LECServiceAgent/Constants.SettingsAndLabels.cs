namespace PrineMex.LECServiceAgent
{
    /// <summary>
    /// Names the agent uses for settings, log context labels and record keys.
    /// </summary>
    public static partial class Constants
    {
        /// <summary>
        /// Names of the remote configuration settings that override the AwsSettings defaults.
        /// </summary>
        public static readonly string DbSettingLecSqsServiceUrl = "AwsSqsServiceUrl";

        public static readonly string DbSettingLecSqsAccessKey = "AwsSqsAccessKey";

        public static readonly string DbSettingLecSqsSecretKey = "AwsSqsSecretKey";

        public static readonly string DbSettingLecAuth0EndPoint = "Auth0EndPoint";

        public static readonly string DbSettingLecAuth0Audience = "Auth0Audience";

        /// <summary>
        /// Labels handed to the database context factory to name who opened a context.
        /// </summary>
        public static readonly string ServiceName = "PrineMex";

        public static readonly string AssetListLogAppName = "AssetList";

        public static readonly string AssetWarrantyLogAppName = "AssetWarranty";

        public static readonly string CloudUI = "CloudUI";

        public static readonly string RemoteControl = "RemoteControl";

        public static readonly string ComponentRalvorixAgent = "RalvorixAgent";

        /// <summary>
        /// Service time in file names, e.g. 20240131_140307.
        /// </summary>
        public static readonly string FileNameDateFormat = "yyyyMMdd_HHmmss";

        /// <summary>
        /// The app setting with the minutes between two checks of the database size limit.
        /// </summary>
        public static readonly string CloudConfigurationKeySizeOfJournalDatabaseCheckIntervalInMinutes = "SizeOfJournalDatabaseCheckIntervalInMinutes";

        /// <summary>
        /// The tables whose database size decides whether the SQL Server Express limit is near.
        /// </summary>
        public static readonly string DatabaseTablesToCheckDatabaseSize = "tblAssetJournal";

        /// <summary>
        /// Kinesis partition key: the key name, the client key and the install key.
        /// </summary>
        public static readonly string RecordsPartitionKey = "records";

        public static readonly string RecordsPartitionKeyFormat = "{0}-{1}-{2}";
    }
}
