using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A kind of calendar event (htbleventtypes).
    /// </summary>
    [Serializable]
    public class EventType : TranslatedModel
    {
        public int EventTypeID { get; set; }
        public string Color { get; set; }

        public EventType Clone()
        {
            return (EventType)CloneTranslated();
        }
    }
}
