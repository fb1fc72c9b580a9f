using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A ticket that no agent has taken yet, as listed in the page header.
    /// </summary>
    [Serializable]
    public class UnassignedNotification
    {
        public int TicketID { get; set; }
        public string Subject { get; set; }
        public DateTime Date { get; set; }
        public TicketType TicketType { get; set; }
        public Priority Priority { get; set; }
        public string Icon { get; set; }
    }
}
