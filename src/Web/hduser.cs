/*
 * Loads one helpdesk user's record by the uid request value, together with the tickets shown with
 * it. Non-agents see tickets only on their own record. Agents see the user's tickets, narrowed by
 * team and links unless they hold the ticket-administrator permission. Spam tickets are excluded
 * and results are newest first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Controllers;

public class hduser : LS.NoViewStatePage
{
    public DataTable hduserdata = new DataTable();
    public DataTable tickets = new DataTable();
    public bool editing;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        
        if (Request["edit"] == "1")
        {
            editing = true;
        }

        hduserdata = DB.ExecuteDataset("SELECT htblusers.* FROM htblusers WHERE htblusers.userid = @userId", true, DB.NewDBParameter("@userId", Request["uid"]));

        // No-agent: Show own tickets
        if (!LS.User.Current().IsAgent())
        { 
            // A non-agent viewing their own record gets tickets they sent or are related to, then
            // returns early. Viewing anyone else falls through to the else branch below and gets
            // an empty table.
            if(hduserdata.Rows[0]["userid"].ToString() == LS.User.Current().UserId.ToString())
            {
                tickets = DB.ExecuteDataset("SELECT * FROM htblticket WHERE (fromuserid = @userId OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userId)) AND spam <> 1 ORDER by date DESC", true, DB.NewDBParameter("@userId", hduserdata.Rows[0]["userid"]));
                return;
            }
        }
        // Agent: Show all tickets, but filter on team-basis if no permission
        if (LS.User.Current().IsAgent())
        {
            bool permFilter = !LS.User.Current().IsInRole(Enums.Permission.TicketAdministrator);
            // Without TicketAdministrator the query inner-joins htblticketteam, so only tickets
            // with a team row remain. It keeps tickets whose team the agent belongs to, those
            // assigned to the agent, those sent by the current user, and those the agent
            // subscribes to. Here @uid is the viewer, while @userId is the user being shown.
            tickets = DB.ExecuteDataset("SELECT htblticket.* FROM htblticket " + 
                (permFilter ? "INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " : "") + 
                "WHERE (htblticket.fromuserid = @userId OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userId)) AND htblticket.spam <> 1 " + 
                (permFilter ? "AND (htblticketteam.teamid IN(SELECT teamid FROM htblagentteam WHERE agentid = @aid) OR htblticket.agentid = @aid OR htblticket.fromuserid = @uid OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @aid)) " : "") + 
                "ORDER by date DESC", true, DB.NewDBParameter("@userId", hduserdata.Rows[0]["userid"]), DB.NewDBParameter("@aid", LS.User.Current().AgentId), DB.NewDBParameter("@uid", LS.User.Current().UserId)
            );
        }
        else
            tickets = new DataTable();
    }
}
