using System;

namespace PrineMex.Domain.Privacy
{
    /// <summary>
    /// Entity mapped by PrivacyConfigurationMap.
    /// </summary>
    public class PrivacyConfiguration
    {
        public int Id { get; set; }

        public string ServerName { get; set; }

        public bool AllowMetrics { get; set; }

        public int WebServer { get; set; }

        public string LastError { get; set; }

        public DateTime? LastSentDate { get; set; }
    }
}
