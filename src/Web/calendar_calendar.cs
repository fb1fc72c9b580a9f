using System;
using System.Collections.Generic;
using System.Data;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;

/// <summary>
/// Base of the compiled calendar page (~/Calendar/Default.aspx): the event types to filter on,
/// the helpdesk look, and the event the page opens on ("eid").
/// </summary>
public class calendar_calendar : LS.NoViewStatePage
{
    public DataRow hdlook;
    public Dictionary<int, EventType> eventtypes = new Dictionary<int, EventType>();
    /// <summary>
    /// The calendar view shown when the request names none.
    /// </summary>
    public string defview = "month";
    public Event currentEvent;
    /// <summary>
    /// The event reminder the page opens on ("reid"); reminders are kept nowhere in the web
    /// console, so it stays null.
    /// </summary>
    public EventNotification currentReminder;
    /// <summary>
    /// "eid" names an event that no longer exists.
    /// </summary>
    public bool deletedEvent;
    /// <summary>
    /// Shows the "delete demo data" block.
    /// </summary>
    public bool hasdemotickets;

    protected void Page_Load(object sender, EventArgs e)
    {
        DataTable look = Application["hdlook"] as DataTable;
        hdlook = look != null && look.Rows.Count > 0 ? look.Rows[0] : null;
        eventtypes = EventTypeController.GetClonedCachedEventTypes();
        int eventId;
        if (int.TryParse(Request["eid"], out eventId))
        {
            currentEvent = EventController.GetCachedEvent(eventId);
            deletedEvent = currentEvent == null;
        }
    }
}
