using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;

/// <summary>
/// Code-behind of the ticket widget (~/widgets/tickets.aspx): the open tickets per state,
/// assigned to the current agent (type 1) or to the agent's teams (type 2). The type is the
/// widget's setting "type" in its posted settings (Data).
/// </summary>
public class Widgets_Tickets : LS.BaseControl, System.Web.SessionState.IReadOnlySessionState
{
    protected Button save;
    protected HtmlForm WidgetForm;

    /// <summary>
    /// One row per state: ticketstateid, color (CSS), statename, amount.
    /// </summary>
    public DataTable data = new DataTable();
    public string type = "1";
    public string title = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckAgentRedirect();

        // The settings arrive as the widget form's fields, e.g. "type=2&tabcontrolid=7".
        string formData = Request.QueryString["Data"];
        if (formData != null)
        {
            foreach (string item in formData.Split('&'))
            {
                string[] pair = item.Split('=');
                if (pair[0] == "type" && pair.Length > 1 && pair[1] == "2")
                {
                    type = "2";
                }
            }
        }
        title = type == "2" ? Tr.Do("My teams' tickets") : Tr.Do("My assigned tickets");

        // Closed states (statuscode 4) are left out.
        data = LS.DB.ExecuteDataset(@"SELECT htblticketstates.ticketstateid, 'background-color: ' + htblticketstates.color + ';' AS color,
    htblticketstates.statename, COUNT(htblticket.ticketid) AS amount
FROM htblticket INNER JOIN htblticketstates ON htblticketstates.ticketstateid = htblticket.ticketstateid
WHERE htblticketstates.statuscode <> 4 AND " + (type == "2"
                ? "htblticket.ticketid IN (SELECT htblticketteam.ticketid FROM htblticketteam INNER JOIN htblagentteam ON htblagentteam.teamid = htblticketteam.teamid WHERE htblagentteam.agentid = @agentId)"
                : "htblticket.agentid = @agentId") + @"
GROUP BY htblticketstates.ticketstateid, htblticketstates.color, htblticketstates.statename
ORDER BY htblticketstates.statename", LS.DB.NewDBParameter("@agentId", LS.User.Current().AgentId));
    }
}
