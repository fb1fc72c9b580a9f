using System;

namespace PrineMex.Domain.Privacy
{
    /// <summary>
    /// The basic facts about an installation sent to the metrics service.
    /// </summary>
    public class BasicMetrics
    {
        public string Email { get; set; }

        public string OrderReference { get; set; }

        public string LicenseType { get; set; }

        public string LicenseState { get; set; }

        public int NrOfAssets { get; set; }

        public string WebServer { get; set; }

        public DateTime LastCheckInDate { get; set; }

        public Guid InstallState { get; set; }

        public string CurrentVersion { get; set; }

        public string Database { get; set; }

        public int InstallationMode { get; set; }

        public string OS { get; set; }
    }
}
