using System.Collections.Generic;

namespace RalvorixTempDataManager
{
    /// <summary>
    /// Helpdesk facts of the older configuration pages.
    /// </summary>
    public static class Helpdesk
    {
        /// <summary>
        /// The actions an e-mail rule can run, in the order of their action type ids (1 = set
        /// ticket type ... 9 = assign to agent and subscribe the previous agent), as the service's
        /// mail dispatcher carries them out.
        /// </summary>
        public static List<string> GetAvailableActions()
        {
            return new List<string>
            {
                "Set Ticket Type",
                "Set State",
                "Set Priority",
                "Assign to Team",
                "Assign to Agent",
                "Add Event",
                "Set follow up",
                "Set personal",
                "Assign to Agent and subscribe previous Agent"
            };
        }
    }
}
