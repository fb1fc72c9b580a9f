using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// An agent invited to a calendar event (nt_agents_events) and the agent's answer.
    /// </summary>
    [Serializable]
    public class EventAgent
    {
        public int EventID { get; set; }
        public Agent Agent { get; set; }
        public int Status { get; set; }
    }
}
