using System;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The helpdesk jobs as the pages' scripts post them: a helpdesk user, a ticket, a knowledge base article and a
    /// calendar event, each read back on the page that shows it.
    /// </summary>
    [Collection("web console")]
    public class HelpdeskTests
    {
        private readonly WebConsole _console;

        public HelpdeskTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void HelpdeskUserSavedThroughUserActionsShowsOnItsPages()
        {
            Assert.Contains("\"Error\":false", Post("/UserActions.aspx?action=savehduser&uid=0&picture=0",
                "name=Admin&email=helpdesk%40example.test&telephone=555-0100&company=Example+Ltd&department=IT&delimg=0"));

            string page = _console.Get("/hduser.aspx?uid=0");
            Assert.Contains("helpdesk@example.test", page);
            Assert.Contains("555-0100", page);
            Assert.Contains("&amp;file=&amp;size=100", page);
            Assert.Contains("Example Ltd", _console.Get("/User/Tabs/Helpdesk.aspx?userdomain=..&username=Unauthenticated"));
            Assert.Contains("/User/Tabs/Address.aspx?userdomain=..&amp;username=Unauthenticated", _console.Get("/user.aspx?username=Unauthenticated&userdomain=.."));
        }

        [Fact]
        public void TicketFromTheNewTicketFormTakesANoteChangesStateAndPrints()
        {
            string reply = Post("/helpdesk/HelpdeskActions.aspx?action=savenewticket", "tsubject=Printer+jams&ttype=1&tpriority=3&sourceselect=4&clientconcerning=0" +
                "&agentassign=0&tdescription=%3Cp%3EJams+on+every+job.%3C%2Fp%3E&__RequestVerificationToken=" + Token(_console.Get("/helpdesk/NewTicket.aspx")));
            string ticket = Regex.Match(reply, "\"Error\":false,\"Emsg\":\"(\\d+)\"").Groups[1].Value;
            Assert.True(ticket != "", reply);
            Assert.Contains("helpdesk/ticket.aspx?tid=" + ticket + "\">Printer jams</a>", _console.Get("/hduser.aspx?uid=0"));

            string page = _console.Get("/helpdesk/Ticket.aspx?tid=" + ticket);
            Assert.Contains("class=\"Cstate\" style=\"color: #c44440;\">Open", page);
            Assert.Contains("[[\"#f38533\",\"Pending\"]]", Post("/helpdesk/Ticket.aspx?tid=" + ticket,
                "txtmail=%3Cp%3EReplaced+the+fuser.%3C%2Fp%3E&notetype=1&notestatechange=3&__RequestVerificationToken=" + Token(page)));
            Assert.Contains("Replaced the fuser.", _console.Get("/helpdesk/TicketNotes.aspx?tid=" + ticket));

            Assert.Contains("[[\"Closed\",\"color: #8cbb4e;\",\"1\"]]",
                Post("/helpdesk/HelpdeskActions2.aspx?action=changestates&onlyown=0&state=1", "change=" + Uri.EscapeDataString("{\"" + ticket + "\":\"\"}")));
            string print = _console.Get("/helpdesk/printpreview.aspx?tid=" + ticket);
            Assert.Contains("Jams on every job.", print);
            Assert.Contains("Replaced the fuser.", print);
            Assert.Contains("background-color: #8cbb4e; font-weight: bold; color: white; box-shadow: 2px 2px 6px #bbb; margin: 0px 6px 6px 0px;\">Closed</span>", print);
        }

        [Fact]
        public void TicketListNarrowsByTheLinksFiltersAndShowsItsBulkStateChangeAndAssignment()
        {
            string[] tickets = new string[2];
            for (int i = 0; i < 2; i++)
            {
                string reply = Post("/helpdesk/HelpdeskActions.aspx?action=savenewticket", "tsubject=Badge+reader+" + i + "&ttype=1&tpriority=2&sourceselect=1&clientconcerning=0" +
                    "&agentassign=0&tdescription=Broken&__RequestVerificationToken=" + Token(_console.Get("/helpdesk/NewTicket.aspx")));
                tickets[i] = Regex.Match(reply, "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
            }
            Post("/helpdesk/HelpdeskActions2.aspx?action=changestates&onlyown=0&state=3", "change=" + Uri.EscapeDataString("{\"" + tickets[0] + "\":" + tickets[0] + "}"));
            string agent = Regex.Match(_console.Get("/helpdesk/HelpdeskActions.aspx?action=assigntickets&me=1&isLoad=true"), "name=\"agentid\" value=\"(\\d+)\"").Groups[1].Value;
            Assert.Contains("\"Error\":false", Post("/helpdesk/HelpdeskActions.aspx?action=assigntickets&me=1",
                "__VIEWSTATE=&agentid=" + agent + "&subscr=0&Assign=" + Uri.EscapeDataString("{\"" + tickets[1] + "\":" + tickets[1] + "}")));

            string pending = _console.Get("/helpdesk/Tickets.aspx?tst=3");
            Assert.Contains("tid=" + tickets[0] + "\">#" + tickets[0] + ": Badge reader 0</a></td><td><span class=\"ticketstate\" style=\"color: #f38533;\">Pending</span>", pending);
            Assert.DoesNotContain("tid=" + tickets[1] + "\">#", pending);
            string mine = _console.Get("/helpdesk/Tickets.aspx?uid=0");
            Assert.Matches("tid=" + tickets[1] + "\">#" + tickets[1] + ": Badge reader 1</a>.*<td class=\"ticketagent\">Admin</td>", mine);
            Assert.DoesNotContain("tid=" + tickets[0] + "\">#", mine);
        }

        [Fact]
        public void KnowledgeBaseArticleAndCalendarEventAreSavedAndShown()
        {
            const string Actions = "/Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=";
            _console.Get(Actions + "addkbcategory");
            string category = Regex.Match(Post(Actions + "addkbcategory", "__VIEWSTATE=&title=Printers&color=%231d72aa"), "\"AddedRows\":\\[\\[\"Printers\",\"(\\d+)\"").Groups[1].Value;
            Assert.NotEqual("", category);
            string reply = Post(Actions + "addkbarticle&id=" + category, "__VIEWSTATE=&title=Clearing+a+paper+jam&kbtext=%3Cp%3EOpen+tray+2.%3C%2Fp%3E&catid=" + category +
                "&__RequestVerificationToken=" + Token(_console.Get(Actions + "addkbarticle&id=" + category)));
            string article = Regex.Match(reply, "\"AddedRows\":\\[\\[\"Clearing a paper jam\",\"(\\d+)\"").Groups[1].Value;
            Assert.True(article != "", reply);
            Assert.Contains("Clearing a paper jam", _console.Get(Actions + "getkbcategory&id=" + category));
            Assert.Contains("&lt;p&gt;Open tray 2.&lt;/p&gt;", _console.Get(Actions + "editkbarticle&id=" + article));

            const string Event = "/Calendar/CalendarActions.aspx?action=scheduleinfo&allday=0&date=2026-12-15%2010%3A00";
            string dialog = _console.Get(Event);
            string date = Regex.Match(dialog, "id=\"startdate\" name=\"startdate\" class=\"required\" value=\"([^\"]+)\"").Groups[1].Value;
            reply = Post(Event, "__VIEWSTATE=&title=Replace+fuser&eventtype=2&startdate=" + Uri.EscapeDataString(date) + "&txtStart=10%3A00&enddate=" +
                Uri.EscapeDataString(date) + "&txtEnd=11%3A30&description=Floor+2&__RequestVerificationToken=" + Token(dialog));
            string id = Regex.Match(reply, "\"AddedRows\":\\[\\[\"Replace fuser\"\\],\\[\"Floor 2\"\\],\\[\"(\\d+)\"\\],\\[\"2026-12-15T10:00:00\"\\],\\[\"2026-12-15T11:30:00\"\\]").Groups[1].Value;
            Assert.True(id != "", reply);
            Assert.Contains("{\"id\":" + id + ",\"title\":\"Replace fuser\",\"description\":\"Floor 2\",\"start\":\"2026-12-15T10:00:00\"",
                Post("/Calendar/CalendarActions.aspx?action=schedule&search=fuser", "start=1796000000000&end=1798000000000&mode=month"));
            Assert.Contains("\"Replace fuser\"", _console.Get("/Calendar/Default.aspx?eid=" + id));
        }

        [Fact]
        public void AgentMailSettingsAreStoredForTheSignedInAgentAlone()
        {
            // Every box unticked, as the settings form posts it: the signed-in agent's settings (the built-in admin is
            // agent 1) change, the defaults every other agent reads stay ticked.
            _console.Request("/usersettings.aspx?action=agentmails", "", out _, out _);
            using (var connection = new SqlConnection($"Data Source=127.0.0.1,{_console.SqlPort};Initial Catalog=ralvorix;User ID=sa;Password=x"))
            using (var rows = new SqlCommand("SELECT COUNT(*) FROM agentconfiguration WHERE emailonassigned = 1", connection))
            {
                connection.Open();
                Assert.Equal(1, Convert.ToInt32(rows.ExecuteScalar()));
                rows.CommandText = "SELECT COUNT(*) FROM agentconfiguration WHERE agentid = 1 AND emailonassigned = 0";
                Assert.Equal(1, Convert.ToInt32(rows.ExecuteScalar()));
            }
        }

        private string Post(string path, string form)
        {
            string body = _console.Request(path, form, out HttpStatusCode status, out _);
            Assert.True(status == HttpStatusCode.OK, path + " answered " + status + ": " + body);
            return body;
        }

        private static string Token(string page)
        {
            return Uri.EscapeDataString(Regex.Match(page, "name=\"__RequestVerificationToken\" value=\"([^\"]*)\"").Groups[1].Value);
        }
    }
}
