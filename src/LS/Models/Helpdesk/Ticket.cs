using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A helpdesk ticket (htblticket).
    /// </summary>
    [Serializable]
    public class Ticket : CachedModel
    {
        public int TicketID { get; set; }
        public string Subject { get; set; }
        public int TicketTypeID { get; set; }
        public int TicketStateID { get; set; }
        public int PriorityID { get; set; }
        public int SourceID { get; set; }
        public int FromUserID { get; set; }
        public int? AgentID { get; set; }
        public DateTime Date { get; set; }
        public bool Spam { get; set; }
    }
}
