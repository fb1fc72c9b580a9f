using System;
using System.Collections.Generic;
using System.Data;
using LS;
using LS.Controllers;
using LS.Models;

/// <summary>
/// Base of the compiled Configuration/HelpdeskUsers page: the teams with their ticket types, the
/// roles with their members and the roles of the old role table (tsysWebRoles), which the page
/// lists; the agents themselves come in by AJAX (CurrentUsers.aspx).
/// </summary>
public class configuration_HelpdeskUsers_Default : LS.NoViewStatePage
{
    /// <summary>
    /// One row a team and ticket type, ordered so that the rows of a team are adjacent (the page
    /// joins the type names of a team by comparing each row's teamid with the next).
    /// </summary>
    public DataTable DsTeams = new DataTable();
    public DataTable OldWebroles = new DataTable();
    public Dictionary<int, WebRole> DsRoles = new Dictionary<int, WebRole>();
    /// <summary>
    /// Shows the "delete demo data" block.
    /// </summary>
    public bool hasdemotickets;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageHelpdeskAgents);
        DsTeams = DB.ExecuteDataset(@"SELECT htblteams.teamid, htblteams.teamname, htblteams.color, htbltickettypes.typename
            FROM htblteams LEFT OUTER JOIN htbltickettypeteams ON htblteams.teamid = htbltickettypeteams.teamid
            LEFT OUTER JOIN htbltickettypes ON htbltickettypeteams.tickettypeid = htbltickettypes.tickettypeid
            ORDER BY htblteams.teamname, htblteams.teamid, htbltickettypes.typename");
        OldWebroles = DB.ExecuteDataset("SELECT * FROM tsysWebRoles");
        DsRoles = WebroleController.GetCachedWebRoles();
    }
}
