using System;
using System.Collections.Generic;
using System.Linq;
using LS.Enums;
using LS.Extensions;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A calendar notice for a user: a reminder of an event, or that it was deleted or removed;
    /// User is the one who changed it.
    /// </summary>
    [Serializable]
    public class EventNotification
    {
        public EventNotification()
        {
            ReminderTypes = new List<EventInfoType>();
            ReminderTypeTexts = new List<string>();
        }

        public Event Event { get; set; }
        public List<EventInfoType> ReminderTypes { get; set; }
        public List<string> ReminderTypeTexts { get; set; }
        public Client User { get; set; }
        public DateTime ChangeDate { get; set; }

        /// <summary>
        /// Fills ReminderTypeTexts with the reminder types in the user's language.
        /// </summary>
        public void TranslateReminderTypes()
        {
            ReminderTypeTexts = ReminderTypes.Select(t => Tr.Do(t.GetDescription(), Tr.TranslationEncoding.Raw)).ToList();
        }
        public int ReminderID { get; set; }
        public DateTime DueDate { get; set; }

        /// <summary>
        /// The reminder types as one translated text, e.g. "Reminder, Changed".
        /// </summary>
        public string ReminderTypeString
        {
            get { return string.Join(", ", ReminderTypeTexts); }
        }

        /// <summary>
        /// When the event is due, relative to now, e.g. "Due in 2 hours" or "Overdue by 3 days".
        /// </summary>
        public string DueString
        {
            get
            {
                DateTime start = Event == null ? DueDate : Event.Start;
                TimeSpan left = start - DateTime.Now;
                TimeSpan amount = left.Duration();
                string text = amount.TotalDays >= 1 ? (int)amount.TotalDays + " " + Tr.Do("days") : amount.TotalHours >= 1 ? (int)amount.TotalHours + " " + Tr.Do("hours") : (int)amount.TotalMinutes + " " + Tr.Do("minutes");
                return left.Ticks >= 0 ? Tr.Do("Due in") + " " + text : Tr.Do("Overdue by") + " " + text;
            }
        }
    }
}
