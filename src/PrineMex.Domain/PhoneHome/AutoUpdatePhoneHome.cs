using System;

namespace PrineMex.Domain.PhoneHome
{
    /// <summary>
    /// One automatic update outcome reported to the update server.
    /// </summary>
    public class AutoUpdatePhoneHome
    {
        public string ComponentDomainName { get; set; }

        public string ComponentName { get; set; }

        public int ComponentType { get; set; }

        public int Action { get; set; }

        public int ActionResult { get; set; }

        public string OrderReference { get; set; }

        public string Email { get; set; }

        public int LicenseType { get; set; }

        public Guid InstallId { get; set; }

        public string SourceVersion { get; set; }

        public string DestinationVersion { get; set; }

        public string OsBuildNumber { get; set; }

        public DateTime LastChanged { get; set; }

        public byte[] FeedbackMessage { get; set; }

        public string AutoUpdateLicenseToken { get; set; }

        public int ConfigurationEnvironment { get; set; }
    }
}
