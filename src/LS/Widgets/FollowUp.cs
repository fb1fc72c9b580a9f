using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;

namespace LS.Widgets
{
    /// <summary>
    /// The follow-up widget: the agent's open tickets (report 1), the open tickets the agent
    /// follows as subscriber (2) or the open tickets no agent has taken (3), oldest first, in a
    /// list of the chosen height. options are the report choices for the settings form.
    /// </summary>
    public static class FollowUp
    {
        private static readonly string[] Reports = { "My open tickets", "Tickets I follow", "Unassigned tickets" };

        private const string TicketSelect = @"SELECT htblticket.ticketid, htblticket.subject, htblticket.date, htblticketstates.statename FROM htblticket
INNER JOIN htblticketstates ON htblticketstates.ticketstateid = htblticket.ticketstateid WHERE htblticket.ticketstateid <> 1 AND htblticket.spam <> 1 ";

        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref string title, ref string options, ref DataTable tickets, ref int height, ref int report)
        {
            var page = (BaseControl)WidgetForm.Page;
            WidgetForm.Action = page.FormAction;
            WidgetSettings settings = WidgetSettings.ForRequest();
            if (page.IsPostBack)
            {
                settings.Set("report", page.Request.Form["report"] ?? "1");
                settings.Set("height", page.Request.Form["height"] ?? "200");
                settings.Save();
            }
            report = Math.Max(1, Math.Min(Reports.Length, settings.GetInt("report", 1)));
            height = settings.GetInt("height", 200);
            var choices = new StringBuilder();
            for (int i = 0; i < Reports.Length; i++)
            {
                choices.Append("<option value=\"" + (i + 1) + "\"" + (i + 1 == report ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(Tr.Do(Reports[i])) + "</option>");
            }
            options = choices.ToString();
            title = Tr.Do(Reports[report - 1], Tr.TranslationEncoding.JavaScript);
            int agentId = User.Current().AgentId;
            switch (report)
            {
                case 2:
                    tickets = DB.ExecuteDataset(TicketSelect + "AND htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @agentId) ORDER BY htblticket.date", DB.NewDBParameter("@agentId", agentId));
                    break;
                case 3:
                    tickets = DB.ExecuteDataset(TicketSelect + "AND htblticket.agentid IS NULL ORDER BY htblticket.date");
                    break;
                default:
                    tickets = DB.ExecuteDataset(TicketSelect + "AND htblticket.agentid = @agentId ORDER BY htblticket.date", DB.NewDBParameter("@agentId", agentId));
                    break;
            }
        }
    }
}
