using System;

namespace PrineMex.Domain
{
    /// <summary>
    /// An event log entry that matched an event alert, waiting to be mailed to the alert's
    /// recipients.
    /// </summary>
    public class EventAlert
    {
        public string Alertname { get; set; }

        /// <summary>The computer as "domain\name".</summary>
        public string AssetUnique { get; set; }

        public string Eventcode { get; set; }

        public string Eventtype { get; set; }

        public string Logfile { get; set; }

        /// <summary>Addresses separated by ';'.</summary>
        public string MailRecipients { get; set; }

        public string Message { get; set; }

        public string Sourcename { get; set; }

        public DateTime Timegenerated { get; set; }

        public string User { get; set; }
    }
}
