/*
 * Fills the helpdesk tab for one user. It finds the user's helpdesk row by domain and username or
 * by email. Unless the application's setup table disables the helpdesk, it then loads that user's
 * non-spam tickets, newest first. The user themself sees all of them. An agent sees them limited
 * to their teams unless allowed to show all teams. Any other viewer gets an empty Tickets table.
 */
using System;
using System.Data;
using LS;

public partial class User_Tabs_Helpdesk : NoViewStatePage
{
    public DataTable HdUserData = new DataTable();
    public DataTable Tickets = new DataTable();
    /// <summary>
    /// True only when the edit request value is exactly "1"; any other or missing value gives
    /// false.
    /// </summary>
    public bool Editing;

    protected void Page_Load(object sender, EventArgs e)
    {
        var username = Request["username"];
        var domain = Request["userdomain"];
        var emailAddress = Request["email"];
        this.Editing = (Request["edit"] == "1");

        if ((!string.IsNullOrEmpty(domain) && !string.IsNullOrEmpty(username)) || !string.IsNullOrEmpty(emailAddress))
        {
            // @hasemailparam switches the email branch off when no email was sent, so an empty
            // string never matches users with a blank email; the stored email is lower-cased
            // before comparing with the request value.
            this.HdUserData = DB.ExecuteDataset(@"SELECT htblusers.* FROM htblusers WHERE (username = @username AND userdomain = @userdomain) 
                                OR (@hasemailparam = 1 AND LOWER(email) = @email)", true,
                                DB.NewDBParameter("@username", username),
                                DB.NewDBParameter("@userdomain", domain),
                                DB.NewDBParameter("@hasemailparam", !string.IsNullOrEmpty(emailAddress)),
                                DB.NewDBParameter("@email", emailAddress ?? ""));
            // Only the first matching row is used below; Application["hdsetup"] must already hold
            // a setup row, or this cast and index throw.
            if (this.HdUserData.Rows.Count > 0 &&
                !(bool)((DataTable)Application["hdsetup"]).Rows[0]["disablehelpdesk"])
            {
                // A non-agent gets tickets only when the found row carries their own user id.
                if (!LS.User.Current().IsAgent()
                    && this.HdUserData.Rows[0]["userid"].ToString() == LS.User.Current().UserId.ToString())
                {
                    this.Tickets = DB.ExecuteDataset(@"SELECT * FROM htblticket WHERE (fromuserid = @userId OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @userId)) AND spam <> 1 ORDER by date DESC", true,
                                       DB.NewDBParameter("@userId", this.HdUserData.Rows[0]["userid"]));
                }
                else if (LS.User.Current().IsAgent())
                {
                    // Agents lacking HelpdeskShowAllTeams get a join on ticket teams and a filter
                    // keeping tickets of their teams, assigned to them, raised by them or
                    // subscribed to by them.
                    var isAgentTeamOnlyUser = !LS.User.Current().IsInRole(Enums.Permission.HelpdeskShowAllTeams);
                    this.Tickets = DB.ExecuteDataset(@"SELECT htblticket.* FROM htblticket " + (isAgentTeamOnlyUser ? "INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " : "") +
                                                     "WHERE (htblticket.fromuserid = @fromUserId OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @fromUserId)) AND htblticket.spam <> 1 " +
                                                     (isAgentTeamOnlyUser
                                                          ? "AND (htblticketteam.teamid IN (SELECT teamid FROM htblagentteam WHERE agentid = @agentId) OR htblticket.agentid = @agentId OR htblticket.fromuserid = @userId OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentId)) "
                                                          : "") + "ORDER by date DESC", true,
                                                     DB.NewDBParameter("@fromUserId", this.HdUserData.Rows[0]["userid"]),
                                                     DB.NewDBParameter("@agentId", LS.User.Current().AgentId),
                                                     DB.NewDBParameter("@userId", LS.User.Current().UserId));
                }
            }
        }
    }
}
