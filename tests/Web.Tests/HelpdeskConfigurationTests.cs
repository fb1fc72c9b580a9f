using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The helpdesk's configuration pages: User Access &amp; Roles, Ticket Content and E-mail Settings, through the
    /// requests their scripts and dialogs make.
    /// </summary>
    [Collection("web console")]
    public class HelpdeskConfigurationTests
    {
        private const string Users = "/configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=";
        private const string Content = "/configuration/TicketContent/TicketContentActions.aspx?action=";
        private const string Email = "/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=";
        private readonly WebConsole _console;
        private readonly string _name = Guid.NewGuid().ToString("N").Substring(0, 6);
        private string _token;

        public HelpdeskConfigurationTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void UserAccessAndRolesDialogsStoreTeamsRolesUsersAndAgents()
        {
            _token = Token(_console.Get("/configuration/HelpdeskUsers/"));
            foreach (string dialog in new[] { "addteam|teamname", "addpermission|permissionname", "addclient|name=\"email\"", "addadclients|userSelect",
                "addlocalclients|userSelect", "oldwebroles|oldwebrolesfrm", "changemembers&id=1|selectedgroups", "selectteams&type=promote&uid=0|agentrole",
                "changeteams&id=0|name=\"leaders\"", "copyfromagent&id=0|agentselect", "transferfromagent&id=0|agentselect", "editclientdata&id=0|name=\"email\"", "userinfo|<h2>User data</h2>" })
            {
                string[] part = dialog.Split('|');
                Assert.Contains(part[1], _console.Get(Users + part[0] + "&isLoad=true"));
            }

            string team = Id(Post(Users + "addteam", "__VIEWSTATE=&teamname=Team+" + _name + "&typeids=1&color=%23ff0000"));
            Assert.Contains("[\"Team " + _name + "\",\"#00ff00\"]", Post(Users + "teamcolor&id=" + team, "color=%2300ff00"));
            string role = Id(Post(Users + "addpermission", "__VIEWSTATE=&permissionname=Role+" + _name + "&permission=1&permission=29"));
            Assert.Contains("[\"corp\\\\" + _name + "\"]", Post(Users + "changemembers&id=" + role, "__VIEWSTATE=&selectedgroups=corp%5C" + _name));
            Assert.Contains("corp\\" + _name, _console.Get("/configuration/HelpdeskUsers/"));

            // A user, his account (the users table's cell), his role (its select) and his agent's team.
            string user = Regex.Match(Post(Users + "addclient", "__VIEWSTATE=&name=User+" + _name + "&email=" + _name + "%40example.test&company=ACME"),
                "\"AddedRows\":\\[\\[\"(\\d+)\"").Groups[1].Value;
            string row = "userid=" + user + "&name=User+" + _name + "&email=" + _name + "%40example.test&originalvalue=&chksm=0";
            Post("/configuration/HelpdeskUsers/HelpdeskusersActions.aspx", row + "&action=tblusers&value=corp%5C" + _name);
            Post("/configuration/HelpdeskUsers/HelpdeskusersActions.aspx", row + "&username=corp%5C" + _name + "&permissionselect=" + role + "&action=SELECTtblusers");
            Assert.Contains("[[\"" + team + "\",\"\"]]", Post(Users + "selectteams&type=promote&uid=" + user, "__VIEWSTATE=&agentrole=" + role + "&teams=" + team + "&leaders="));
            Assert.Contains("\"Error\":false", Post(Users + "changeuserrole&id=" + user + "&toagent=1", "teams=" + team + "&leaders="));
            string list = _console.Get("/configuration/HelpdeskUsers/CurrentUsers.aspx?page=0&sort=0&order=asc");
            string listed = Regex.Match(list, "hduser.aspx\\?uid=" + user + "\".*?</tr>", RegexOptions.Singleline).Value;
            Assert.Matches("<option value=\"" + role + "\"\\s+selected='selected'>Role " + _name, listed);
            Assert.Contains("Team " + _name, listed);

            // Deleting the team moves its agents to the team chosen in its place.
            Assert.Contains("\"Error\":false", Post(Content + "delteam&id=" + team, "__VIEWSTATE=&newid=1"));
            Assert.DoesNotContain("Team " + _name, _console.Get("/configuration/HelpdeskUsers/"));
            listed = Regex.Match(_console.Get("/configuration/HelpdeskUsers/CurrentUsers.aspx?page=0&sort=0&order=asc"), "hduser.aspx\\?uid=" + user + "\".*?</tr>", RegexOptions.Singleline).Value;
            Assert.Contains("class=\"changeteams\">Helpdesk</a>", listed);
        }

        [Fact]
        public void TicketContentTablesAddEditAndDeleteRowsThatTheTicketPagesOffer()
        {
            _token = Token(_console.Get("/configuration/TicketContent/"));
            string type = Id(Post(Content + "addtickettype", "__VIEWSTATE=&typename=T" + _name + "&defagent=0&icon=&defteam=1&defnotetype=1&initialdescription=2&extraticketoptions=1"));
            string state = Id(Post(Content + "addticketstate", "__VIEWSTATE=&statename=S" + _name + "&description=&color=%23123456"));
            string priority = Id(Post(Content + "addpriority", "__VIEWSTATE=&priority=P" + _name + "&color=%23ff0000"));
            string source = Id(Post(Content + "addticketsource", "__VIEWSTATE=&name=O" + _name + "&icon=&description="));
            string field = Id(Post(Content + "addcustomfield", "__VIEWSTATE=&name=F" + _name + "&labeltext=Where&type=4&val1=A1&nroffields=1"));
            Assert.Contains("A1<br/>B2", Post(Content + "addvalues&id=" + field, "__VIEWSTATE=&val1=B2&nroffields=1&type=4"));

            foreach (string edit in new[] { "tbltickettypes|tickettypeid=" + type + "|T", "tblticketstates|ticketstateid=" + state + "&description=|S",
                "tblpriorities|priority=" + priority + "|P", "tblticketsources|sourceid=" + source + "|O", "tblcustomfields|fieldid=" + field + "&labeltext=Where|F" })
            {
                string[] part = edit.Split('|');
                Assert.Contains("[[\"" + part[2] + _name + " 2\"]]", Post(Content.Replace("?action=", ""), part[1] + "&originalvalue=&chksm=0&action=" + part[0] + "&value=" + part[2] + _name + "+2"));
            }
            string page = _console.Get("/configuration/TicketContent/");
            foreach (string name in new[] { "T", "S", "P", "O" })
            {
                Assert.Contains(name + _name + " 2", page);
            }
            Assert.Contains("F" + _name + " 2", _console.Get(Content + "getCustomFields"));
            string newTicket = _console.Get("/helpdesk/NewTicket.aspx");
            Assert.Contains("T" + _name + " 2", newTicket);
            Assert.Contains("P" + _name + " 2", newTicket);
            Assert.Contains("O" + _name + " 2", newTicket);
            Assert.Contains("S" + _name + " 2", _console.Get("/helpdesk/Tickets.aspx"));

            Assert.Contains("\"Error\":false", Post(Content + "deltickettype&id=" + type, "__VIEWSTATE=&newid=1"));
            Assert.Contains("\"Error\":false", Post(Content + "delticketstate&id=" + state, "__VIEWSTATE=&newid=2"));
            Assert.Contains("\"Error\":false", Post(Content + "delpriority&id=" + priority, "__VIEWSTATE=&newid=2"));
            Assert.Contains("\"Error\":false", Post(Content + "delsource&sid=" + source, "__VIEWSTATE=&repl=1"));
            Assert.Contains("\"Error\":false", Post(Content.Replace("?action=", ""), "action=delcustomfield&fieldid=" + field));
            page = _console.Get("/configuration/TicketContent/");
            foreach (string name in new[] { "T", "S", "P", "O" })
            {
                Assert.DoesNotContain(name + _name, page);
            }
            Assert.DoesNotContain("F" + _name, _console.Get(Content + "getCustomFields"));
        }

        [Fact]
        public void EmailSettingsStoreRulesThatTheServiceReloads()
        {
            string settings = _console.Get("/configuration/HelpdeskEmail/");
            _token = Token(settings);
            Assert.Contains("Special rules", settings);
            Assert.Contains("{\"id\":1,\"name\":\"Incident\",\"active\":true}", _console.Get(Email + "getdata&type=1"));
            string server = Regex.Match(_console.Get("/configuration/HelpdeskSetup/default.aspx"), "<select id=\"mailserver\"[^>]*>\\s*<option value=\"([^\"]*)\"").Groups[1].Value;
            Assert.Contains("\"Error\":false", Post("/configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=savemailserver", "server=" + Uri.EscapeDataString(server)));
            int logged = _console.ServiceLog.Length;

            Assert.Contains("\"Error\":false", Post(Email + "addrule", "__VIEWSTATE=&name=Rule+" + _name + "&description=&stopdispatching=on&conditiontype1=1" +
                "&conditioncondition1=3&conditiontext1=printer+" + _name + "&actiontype1=1&actionaction1=2&actiontype2=7&followuptype2=1&followupdays2=5&nrofconditions=1&nrofactions=2"));
            string rule = Regex.Match(_console.Get("/configuration/HelpdeskEmail/"), "<td>Rule " + _name + "</td>.*?class=\"editrule\" rel=\"(\\d+)\"", RegexOptions.Singleline).Groups[1].Value;
            string edit = _console.Get(Email + "editrule&id=" + rule + "&isLoad=true");
            Assert.Contains("printer " + _name, edit);
            Assert.Matches("<input  class=\"number followupdays\" id=\"followupdays\\d\" name=\"followupdays\\d\" style=\"width: 50px;\" value=\"5\"/>", edit);

            Assert.Contains("[\"3\",\"Question\",\"question.png\"]", _console.Get(Email + "actypesnotinstate&stateid=3"));
            Assert.Contains("\"Error\":false", Post(Email + "addautomaticclose", "__VIEWSTATE=&autoclosename=Close+" + _name + "&time1a=14&time1b=1&mail1=on" +
                "&message1=Still+there%3F&time2a=7&time2b=1&time3a=1&time3b=1&selectedactypes=&shownstates=3&showntypes=3"));
            Assert.DoesNotContain("[\"3\",\"Question\"", _console.Get(Email + "actypesnotinstate&stateid=3"));
            string close = Regex.Match(_console.Get("/configuration/HelpdeskEmail/"), "<td>Close " + _name + "</td>.*?class=\"alterautoclosetypes\" rel=\"(\\d+)\"", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("name=\"shownstates\" value=\"3\"", _console.Get(Email + "alterautoclosetypes&id=" + close + "&isLoad=true"));

            // The service's mailbox poll (every minute, on the mail server) reloads the rules through the mailfilter_* views.
            string polled = "";
            Assert.True(SpinWait.SpinUntil(() => Regex.IsMatch(polled = _console.ServiceLog.Substring(logged),
                "Polling: Get new email\\s.*?Polling: Scanconfig thisserver = True", RegexOptions.Singleline), 150000), "no mailbox poll: " + polled);
            Assert.DoesNotContain("Update from database failed", polled);
            Assert.DoesNotContain("mailfilter", polled);
        }

        private string Post(string path, string form)
        {
            string reply = _console.Request(path, form + "&__RequestVerificationToken=" + _token, out _, out _);
            Assert.Contains("\"Error\":false", reply);
            return reply;
        }

        private static string Id(string reply)
        {
            return Regex.Match(reply, "\"AddedRows\":\\[\\[\"[^\"]*\",\"(\\d+)\"|\"AddedRows\":\\[\\[\"(\\d+)\"").Groups.Cast<Group>().Skip(1).First(g => g.Success).Value;
        }

        private static string Token(string page)
        {
            return Uri.EscapeDataString(Regex.Match(page, "name=\"__RequestVerificationToken\" value=\"([^\"]*)\"").Groups[1].Value);
        }
    }
}
