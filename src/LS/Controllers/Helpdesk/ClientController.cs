using System.Collections.Generic;
using System.Linq;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The helpdesk users (htblusers), cached by user id.
    /// </summary>
    public static class ClientController
    {
        internal static object Load()
        {
            return ModelLoader.Load<Client>(DB.ExecuteDataset("SELECT * FROM htblusers"), "ClientID=userid").ToDictionary(c => c.ClientID);
        }

        public static Dictionary<int, Client> GetClonedCachedClients()
        {
            return HelpdeskCache.Clone<Client>(CacheItem.HelpdeskClients, c => c.Clone());
        }

        /// <summary>
        /// A copy of the user with the given id; null when there is none.
        /// </summary>
        public static Client GetCachedClient(int clientId)
        {
            return HelpdeskCache.GetOne<Client>(CacheItem.HelpdeskClients, clientId, c => c.Clone());
        }
    }
}
