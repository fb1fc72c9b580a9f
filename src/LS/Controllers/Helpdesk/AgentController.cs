using System.Collections.Generic;
using System.Linq;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The helpdesk agents (htblagents) with their users, cached by agent id. An agent whose
    /// user is gone gets a client with id -1.
    /// </summary>
    public static class AgentController
    {
        internal static object Load()
        {
            Dictionary<int, Client> clients = HelpdeskCache.Get<Client>(CacheItem.HelpdeskClients);
            var agents = ModelLoader.Load<Agent>(DB.ExecuteDataset("SELECT * FROM htblagents"));
            foreach (Agent agent in agents)
            {
                Client client;
                agent.Client = clients.TryGetValue(agent.UserID, out client) ? client : new Client { ClientID = -1, Name = "" };
            }
            return agents.ToDictionary(a => a.AgentID);
        }

        public static Dictionary<int, Agent> GetClonedCachedAgents()
        {
            return HelpdeskCache.Clone<Agent>(CacheItem.HelpdeskAgents, a => a.Clone());
        }

        public static Agent GetCachedAgent(int agentId)
        {
            return HelpdeskCache.GetOne<Agent>(CacheItem.HelpdeskAgents, agentId, a => a.Clone());
        }
    }
}
