using System.Configuration;
using System.Security;
using PrineMex.Utilities.Strings;

namespace PrineMex.LECServiceAgent.BL
{
    /// <summary>
    /// The AWS, Auth0 and secret store settings the agent falls back on when the remote
    /// configuration does not hold them. Each is read from the exe's appSettings under its
    /// property's name; the endpoints have no default, so they point wherever the configuration
    /// says.
    /// </summary>
    public static class AwsSettings
    {
        public static string AwsSqsServiceUrl => ConfigurationManager.AppSettings[nameof(AwsSqsServiceUrl)];

        public static SecureString AwsSqsAccessKey => (ConfigurationManager.AppSettings[nameof(AwsSqsAccessKey)] ?? string.Empty).StringToSecureString();

        public static SecureString AwsSqsSecretKey => (ConfigurationManager.AppSettings[nameof(AwsSqsSecretKey)] ?? string.Empty).StringToSecureString();

        public static string AwsRegion => ConfigurationManager.AppSettings[nameof(AwsRegion)] ?? "us-east-1";

        public static string JwtPublicKeyLocation => ConfigurationManager.AppSettings[nameof(JwtPublicKeyLocation)];

        public static string Auth0EndPoint => ConfigurationManager.AppSettings[nameof(Auth0EndPoint)];

        public static string Auth0Audience => ConfigurationManager.AppSettings[nameof(Auth0Audience)];
    }
}
