using System;

namespace LS.Models.Helpdesk
{
    /// <summary>
    /// A helpdesk agent (htblagents): a helpdesk user who works tickets.
    /// </summary>
    [Serializable]
    public class Agent : CachedModel
    {
        public int AgentID { get; set; }
        public int UserID { get; set; }
        public bool Active { get; set; }
        public string Footer { get; set; }

        /// <summary>
        /// The helpdesk user of the agent (htblusers row of UserID).
        /// </summary>
        public Client Client { get; set; }

        public Agent Clone()
        {
            var copy = (Agent)CloneModel();
            copy.Client = Client == null ? null : Client.Clone();
            return copy;
        }
    }
}
