using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Controllers;
using LS.Enums;
using LS.Models;

namespace LS.WS
{
    /// <summary>
    /// The data of the helpdesk users page: the users with their agents (whether Active Directory
    /// knows them, their e-mail, the names of their teams) and teams, the roles, and the agent licences in use.
    /// </summary>
    public static class HelpdeskUsers
    {
        public static void Users(ref DataTable users, ref DataTable teams, ref int count, ref Dictionary<int, WebRole> roles, ref int agentlicenses, ref int agentlicensesused, ref bool agenttrial, ref DataTable allTeams, ref string awaitingapproval)
        {
            users = DB.ExecuteDataset(@"SELECT htblagents.agentid, htblagents.active, htblusers.*, htblusers.email AS emails, '' AS requestedemail,
                CASE WHEN tblADusers.Userdomain <> '' AND tblADusers.Userdomain IS NOT NULL THEN 1 ELSE 0 END AS aduser FROM htblusers
                LEFT OUTER JOIN htblagents ON htblagents.userid = htblusers.userid
                LEFT OUTER JOIN tblADusers ON htblusers.userdomain = tblADusers.Userdomain AND htblusers.username = tblADusers.Username ORDER BY htblusers.name");
            teams = DB.ExecuteDataset(@"SELECT htblagentteam.agentid, htblagentteam.teamid, htblagentteam.webroleid, htblteams.teamname, htblteams.color
                FROM htblagentteam INNER JOIN htblteams ON htblagentteam.teamid = htblteams.teamid ORDER BY htblteams.teamname");
            allTeams = DB.ExecuteDataset("SELECT teamid, teamname, color FROM htblteams ORDER BY teamname");
            users.Columns.Add("teams");
            foreach (DataRow user in users.Rows)
            {
                user["teams"] = string.Join(", ", teams.Rows.Cast<DataRow>().Where(t => Equals(t["agentid"], user["agentid"])).Select(t => t["teamname"]));
            }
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
