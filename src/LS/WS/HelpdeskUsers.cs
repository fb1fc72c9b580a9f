using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Controllers;
using LS.Enums;
using LS.Models;

namespace LS.WS
{
    /// <summary>
    /// The data of the helpdesk users page: the agents with their users and teams, the roles,
    /// and the agent licences in use.
    /// </summary>
    public static class HelpdeskUsers
    {
        public static void Users(ref DataTable users, ref DataTable teams, ref int count, ref Dictionary<int, WebRole> roles, ref int agentlicenses, ref int agentlicensesused, ref bool agenttrial, ref DataTable allTeams, ref string awaitingapproval)
        {
            users = DB.ExecuteDataset(@"SELECT htblagents.agentid, htblagents.active, htblusers.* FROM htblagents
                INNER JOIN htblusers ON htblagents.userid = htblusers.userid ORDER BY htblusers.name");
            teams = DB.ExecuteDataset(@"SELECT htblagentteam.agentid, htblagentteam.teamid, htblagentteam.webroleid, htblteams.teamname, htblteams.color
                FROM htblagentteam INNER JOIN htblteams ON htblagentteam.teamid = htblteams.teamid ORDER BY htblteams.teamname");
            allTeams = DB.ExecuteDataset("SELECT teamid, teamname, color FROM htblteams ORDER BY teamname");
            count = users.Rows.Count;
            roles = WebroleController.GetCachedWebRoles();
            License license = (License)(object)CacheController.GetFromCache(CacheItem.License);
            agentlicenses = license == null ? 0 : license.LicensedAgents;
            agenttrial = license != null && license.AgentTrial;
            agentlicensesused = users.Rows.Cast<DataRow>().Count(r => Utils.FixDbNull<bool>(r["active"]));
            awaitingapproval = "";
        }
    }
}
