namespace LS.Models.Helpdesk
{
    /// <summary>
    /// The values of a ticket source to add or change (TicketSourceController).
    /// </summary>
    public class TicketSource
    {
        public string Name { get; set; }
        public int Position { get; set; }
        public int Hide { get; set; }
    }
}
