using System.Collections.Generic;
using System.Linq;
using LS.Enums;
using LS.Models;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    /// <summary>
    /// The helpdesk teams (htblteams), cached by team id.
    /// </summary>
    public static class TeamController
    {
        internal static object Load()
        {
            return ModelLoader.Load<Team>(DB.ExecuteDataset("SELECT * FROM htblteams ORDER BY teamname"), "Name=teamname").ToDictionary(t => t.TeamID);
        }

        public static Dictionary<int, Team> GetClonedCachedTeams()
        {
            return HelpdeskCache.Clone<Team>(CacheItem.TicketTeam, t => t.Clone());
        }

        /// <summary>
        /// Adds a team and gives its id.
        /// </summary>
        public static int AddTeam(Team team)
        {
            int id = HelpdeskCache.Insert("INSERT INTO htblteams (teamname, color, teamemail, isuserteam, isagentteam) VALUES (@teamname, @color, @teamemail, @isuserteam, @isagentteam)",
                DB.NewDBParameter("@teamname", team.Name), DB.NewDBParameter("@color", team.Color), DB.NewDBParameter("@teamemail", team.TeamEmail),
                DB.NewDBParameter("@isuserteam", team.IsUserTeam), DB.NewDBParameter("@isagentteam", team.IsAgentTeam));
            HelpdeskCache.Reset(CacheItem.TicketTeam, CacheItem.HelpdeskTeam);
            return id;
        }
    }
}
