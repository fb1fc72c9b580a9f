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

        /// <summary>
        /// The helpdesk user of a domain and user name, or else of an e-mail address; added with the name when there is
        /// none. 0 when neither is given.
        /// </summary>
        public static int FindOrAdd(string domain, string username, string email, string name)
        {
            domain = (domain ?? "").Trim();
            username = (username ?? "").Trim();
            email = (email ?? "").Trim();
            object found = domain != "" && username != ""
                ? DB.ExecuteScalar("SELECT MIN(userid) FROM htblusers WHERE userdomain = @domain AND username = @username", DB.NewDBParameter("@domain", domain), DB.NewDBParameter("@username", username))
                : email != "" ? DB.ExecuteScalar("SELECT MIN(userid) FROM htblusers WHERE email = @email", DB.NewDBParameter("@email", email)) : null;
            if (found != null && found != System.DBNull.Value)
            {
                return System.Convert.ToInt32(found);
            }
            if (email == "" && (domain == "" || username == ""))
            {
                return 0;
            }
            name = string.IsNullOrWhiteSpace(name) ? (username != "" ? username : email) : name.Trim();
            int id = HelpdeskCache.Insert("INSERT INTO htblusers (name, email, userdomain, username, created) VALUES (@name, @email, @domain, @username, GETDATE())",
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@email", email), DB.NewDBParameter("@domain", domain), DB.NewDBParameter("@username", username));
            HelpdeskCache.Reset(CacheItem.HelpdeskClients);
            return id;
        }
    }
}
