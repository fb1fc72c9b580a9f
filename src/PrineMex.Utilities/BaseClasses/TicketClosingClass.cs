namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// One ticket queued for an automatic closing notice: which notice (1 follow-up, 2 waiting for
    /// the client), the user whose reply settings and resources address it, its subject, and
    /// whether the ticket's internal notes are added to the mail.
    /// </summary>
    public class TicketClosingClass
    {
        public TicketClosingClass(int autoCloseId, int userId, string subject, bool addHistory)
        {
            AutoCloseId = autoCloseId;
            UserId = userId;
            Subject = subject;
            AddHistory = addHistory;
        }

        public int AutoCloseId { get; set; }

        public int UserId { get; set; }

        public string Subject { get; set; }

        public bool AddHistory { get; set; }
    }
}
