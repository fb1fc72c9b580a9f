namespace LS.Enums
{
    /// <summary>
    /// What a hover popup (hoverasset.aspx) shows: an asset, an AD user, a helpdesk contact, a
    /// ticket, a calendar event or the steps of a ticket.
    /// </summary>
    public enum HoverType
    {
        None = 0,
        Device = 1,
        User = 2,
        Contact = 3,
        Ticket = 4,
        Event = 5,
        Steps = 6
    }
}
