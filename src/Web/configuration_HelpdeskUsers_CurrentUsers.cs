/*
 * Checks that the current user may manage helpdesk agents, then fills the page's public fields
 * with user, team, role, license and approval data on every page load.
 */
using System;
using System.Data;

public partial class configuration_HelpdeskUsers_CurrentUsers : LS.NoViewStatePage
{

    public DataTable DsUsers;
    public DataTable DsTeams;
    public int count;
    public System.Collections.Generic.Dictionary<int, LS.Models.WebRole> DsRoles;
    public int agentlicenses;
    public int agentlicensesused;
    public bool agenttrial;
    public DataTable DsAllTeams;
    public string awaitingapproval;

    protected void Page_Load(object sender, EventArgs e)
        {
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageHelpdeskAgents);
            // Passing each field by ref lets this one call write all nine results straight into
            // this page's public fields, which nothing else in this class sets.
            LS.WS.HelpdeskUsers.Users(ref DsUsers, ref DsTeams, ref count, ref DsRoles, ref agentlicenses, ref agentlicensesused, ref agenttrial, ref DsAllTeams, ref awaitingapproval);
        } 
}
