using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A kind of ticket activity with the state a ticket gets by default after it
    /// (htblactivitystatustypes).
    /// </summary>
    [Serializable]
    public class ActivityStatusType : CachedModel
    {
        public int ActivityStatusTypeID { get; set; }
        public string Name { get; set; }
        public int? DefaultTicketStateID { get; set; }
    }
}
