using System.Collections.Generic;

namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// An event log alert: its name, who gets the mail and the conditions an event has to meet.
    /// </summary>
    public class EventAlertDefinition
    {
        public int ID { get; set; }

        public string Alertname { get; set; }

        public string MailRecipients { get; set; }

        public List<EventAlertFilter> Filters { get; set; } = new List<EventAlertFilter>();
    }
}
