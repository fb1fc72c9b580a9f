using System;
using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A rule that closes tickets of the given types and states after a number of days without
    /// change (htblautomaticclose, htblautomaticclosetickettypes, htblautomaticcloseticketstates).
    /// </summary>
    [Serializable]
    public class AutomaticClosingRule : CachedModel
    {
        public AutomaticClosingRule()
        {
            TicketTypes = new List<int>();
            TicketStates = new List<int>();
        }

        public int AutoCloseID { get; set; }
        public string Name { get; set; }
        public int Days { get; set; }
        public bool Enabled { get; set; }
        public List<int> TicketTypes { get; set; }
        public List<int> TicketStates { get; set; }

        public AutomaticClosingRule Clone()
        {
            var copy = (AutomaticClosingRule)CloneModel();
            copy.TicketTypes = new List<int>(TicketTypes);
            copy.TicketStates = new List<int>(TicketStates);
            return copy;
        }
    }
}
