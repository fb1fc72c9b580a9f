/*
 * Holds the fixed names for the cloud platform, its consumer and the settings files, plus the
 * message used when syncing is attempted before LEC settings exist.
 */
namespace PrineMex.LECServiceAgent
{
    ///<summary>
    /// Gets/sets the variables used by LEC to establish communication with Kinesis
    ///</summary>
    public static partial class Constants
    {
        public static readonly string CloudPlatform = @"LEC";

        public static readonly string CloudAbbreviation = @"LEC";

        public static readonly string ConsumerName = @"Lambda";

        public static readonly string CloudConfigurationSettings = ".crsettings";

        public static readonly string CloudConfigurationPublicSettings = ".crsettings.public";

        /// <summary>
        /// Static readonly fields initialize in textual order, so this must stay below
        /// CloudPlatform or that part of the message comes out empty.
        /// </summary>
        public static readonly string UnableToSyncWithCloudPlatformMessage = "Unable to sync with " + CloudPlatform +
                                                                             ", please setup your LEC settings first.";
    }
}
