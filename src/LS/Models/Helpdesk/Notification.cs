using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A change to one of the agent's tickets that the agent has not seen yet.
    /// </summary>
    [Serializable]
    public class Notification
    {
        public int TicketID { get; set; }
        public string Subject { get; set; }
        public DateTime Date { get; set; }
        public int HistoryID { get; set; }
        public int UserID { get; set; }
        public string Name { get; set; }
        public int TypeID { get; set; }
        public string Type { get; set; }
        public string Action { get; set; }
        public string ActionName { get; set; }
        public string RuleName { get; set; }
        public string IconColor { get; set; }
        public bool IsNew { get; set; }
    }
}
