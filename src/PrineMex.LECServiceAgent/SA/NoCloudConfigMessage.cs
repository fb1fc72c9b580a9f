namespace PrineMex.LECServiceAgent.SA
{
    /// <summary>
    /// Error texts of the enterprise calls made without a cloud configuration.
    /// </summary>
    public static class NoCloudConfigMessage
    {
        private const string Prefix = "No cloud configuration is available to ";

        public const string ForReadInstallation = Prefix + "read the installation.";
        public const string ForUpdateInstallation = Prefix + "update the installation.";
        public const string ForUnlinkInstallation = Prefix + "unlink the installation.";
        public const string ForUnsyncInstallation = Prefix + "unsync the installation.";
        public const string ForResyncInstallation = Prefix + "resync the installation.";
        public const string ForGetLicenseToken = Prefix + "request a license token.";
        public const string ForRetrieveDynamicSettings = Prefix + "retrieve the dynamic credentials.";
        public const string ForNewDynamicSettingsAvailable = Prefix + "check for new dynamic credentials.";
        public const string ForInitialPushProgress = Prefix + "read the initial push progress.";
    }
}
