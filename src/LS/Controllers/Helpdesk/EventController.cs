using System.Collections.Generic;
using System.Linq;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The calendar events (nt_tickets_events, the tasks the service plans for tickets) with their
    /// event type, cached by id.
    /// </summary>
    public static class EventController
    {
        internal static object Load()
        {
            Dictionary<int, EventType> types = EventTypeController.GetClonedCachedEventTypes();
            Dictionary<int, Event> events = ModelLoader.Load<Event>(DB.ExecuteDataset("SELECT * FROM nt_tickets_events ORDER BY Date"),
                "EventTypeID=TypeId", "Start=Date", "End=EndDate", "IsAllDay=AllDay").ToDictionary(x => x.EventID);
            foreach (Event calendarEvent in events.Values)
            {
                EventType type;
                if (types.TryGetValue(calendarEvent.EventTypeID, out type))
                {
                    calendarEvent.EventType = type;
                }
            }
            return events;
        }

        public static Dictionary<int, Event> GetClonedCachedEvents()
        {
            return HelpdeskCache.Clone<Event>(CacheItem.HelpdeskEvents, x => x.Clone());
        }

        /// <summary>
        /// The event with the id, or null when there is none.
        /// </summary>
        public static Event GetCachedEvent(int eventId)
        {
            return HelpdeskCache.GetOne<Event>(CacheItem.HelpdeskEvents, eventId, x => x.Clone());
        }

        /// <summary>
        /// Whether the user may change the event: an agent with the calendar permission who is
        /// one of its agents (any agent when it has none), or an administrator.
        /// </summary>
        public static bool IsEventEditable(Event ev)
        {
            User user = User.Current();
            if (ev == null || !user.IsAgent() || !user.IsInRole(Permission.Calendar))
            {
                return false;
            }
            return user.IsInRole(Permission.Administrator) || ev.Agents == null || ev.Agents.Count == 0 || ev.Agents.ContainsKey(user.AgentId);
        }
    }
}
