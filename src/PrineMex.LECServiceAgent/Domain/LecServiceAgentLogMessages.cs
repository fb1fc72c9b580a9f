namespace PrineMex.LECServiceAgent.Domain
{
    /// <summary>
    /// Texts stored as the connection test result of the cloud configuration and written to the
    /// log by the licence manager.
    /// </summary>
    public static class LecServiceAgentLogMessages
    {
        public const string LicenseTokenValid = "License token is valid.";

        public const string LicenseTokenInvalid = "License token is invalid.";

        public const string LicenseTokenExpired = "License token has expired.";

        public const string LicenseTokenSignatureInvalid = "License token signature is invalid.";

        public const string InvalidLicenseToken = "No valid license token could be retrieved.";

        public const string RequestNewLicenseTokenCouldntConnectToEnterprise = "Requesting a new license token failed: the cloud platform could not be reached.";

        /// <summary>
        /// {0}: the error, {1}: whether it was a refresh.
        /// </summary>
        public const string LicenseTokenRequestFailed = "Requesting a new license token failed: {0} (refresh: {1}).";

        public const string ErrorMessage = "the request returned an error";
    }
}
