using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A calendar event.
    /// </summary>
    [Serializable]
    public class Event : CachedModel
    {
        public int EventID { get; set; }
        public int EventTypeID { get; set; }
        /// <summary>
        /// The ticket the event belongs to.
        /// </summary>
        public int TicketID { get; set; }
        public string Title { get; set; }
        public string Summary { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool IsAllDay { get; set; }
        public bool IsRepeating { get; set; }
        public string Description { get; set; }
        public EventType EventType { get; set; }
        public System.Collections.Generic.Dictionary<int, EventAgent> Agents { get; set; }
        public Ticket Ticket { get; set; }
        public int EndType { get; set; }
        public int Occurences { get; set; }
        public DateTime RepeatEndDate { get; set; }
        public int RepeatType { get; set; }
        public int RepeatInterval { get; set; }

        public Event Clone()
        {
            return (Event)CloneModel();
        }

        /// <summary>
        /// How the event repeats, e.g. "repeats every 2 weeks, 5 times" (EndType 1 never ends, 2
        /// ends after Occurences times, 3 ends on RepeatEndDate).
        /// </summary>
        public string GetRepeatSummary()
        {
            if (!IsRepeating)
            {
                return "";
            }
            string[] units = { "days", "weeks", "months", "years" };
            string unit = units[Math.Max(0, Math.Min(units.Length - 1, RepeatType))];
            string summary = Tr.Do("repeats every") + " " + (RepeatInterval > 1 ? RepeatInterval + " " + Tr.Do(unit) : Tr.Do(unit.TrimEnd('s')));
            switch (EndType)
            {
                case 2:
                    return summary + ", " + Occurences + " " + Tr.Do("times");
                case 3:
                    return summary + " " + Tr.Do("until") + " " + RepeatEndDate.ToString(User.Current().DateFormat);
                default:
                    return summary;
            }
        }
    }
}
