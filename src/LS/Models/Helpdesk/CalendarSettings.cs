using System;
using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// The calendar filters of a user's session: event types hidden, and the teams and agents
    /// whose events are shown.
    /// </summary>
    [Serializable]
    public class CalendarSettings
    {
        public CalendarSettings()
        {
            DisabledEventTypes = new List<int>();
            FilteredTeams = new List<int>();
            FilteredAgents = new List<int>();
        }

        public List<int> DisabledEventTypes { get; set; }
        public List<int> FilteredTeams { get; set; }
        public List<int> FilteredAgents { get; set; }
    }
}
