using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The ticket list (helpdesk/Tickets.aspx) as its script js/Tickets.js posts to HelpdeskActions.aspx: the bulk
    /// actions on the checked tickets, and the refresh each minute of the rows that changed.
    /// </summary>
    [Collection("web console")]
    public class TicketListTests
    {
        private const string Actions = "/helpdesk/HelpdeskActions.aspx?action=";
        private readonly WebConsole _console;
        private string _token;

        public TicketListTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void BulkActionsOnTwoTicketsShowInTheList()
        {
            string tag = "bulk" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string a = NewTicket(tag + " a"), b = NewTicket(tag + " b");
            string both = "{\"" + a + "\":" + a + ",\"" + b + "\":" + b + "}";

            Assert.Contains("\"Emsg\":\"0\"", Post(Actions + "addmultifollowup&length=0", "ticks=" + a + "%7C" + b));
            Assert.Contains("\"ReturnValues\":{\"TypeName\":\"Request\"", Post(Actions + "changetypes", "typeid=2&adjustteam=on&recalculatesla=on&nowdate=on&Alter=" + both));
            Assert.Contains("\"AddedRows\":[[\"High\",\"#c44440\"]]", Post(Actions + "changepriorities", "priority=3&recalculatesla=on&nowdate=on&Alter=" + both));
            Assert.Contains("\"Error\":false", Post(Actions + "customsla", "slaname=Gold&hours=0&sladay1=0&slahour1=4&slaminute1=0&sladay2=2&slahour2=0&slaminute2=0&nowdate=on&Ok=" + both));
            Assert.Contains("\"Error\":false", Post(Actions + "subscribeself", "ticks=" + a + "%7C" + b));
            Assert.Contains("\"Error\":false", Post(Actions + "removesubscriptions", "ids=" + b));
            Assert.Contains("\"Error\":false", Post(Actions + "setpersonal&type=1", "ids=" + a + "%7C" + b));
            Assert.Equal("", Post(Actions + "assignone&id=" + a, ""));

            string mine = List(tag, "subscribed=1");
            Assert.Contains("\"Emsg\":\"1\"", mine);
            Assert.Matches("#" + a + ": " + tag + " a</a> <span class=\\\\\"ticketsla\\\\\" [^>]*>Gold: .*<span class=\\\\\"firstspan\\\\\">Request</span>.*title=\\\\\"High\\\\\".*"
                + "<td class=\\\\\"ticketagent\\\\\">Admin</td>.*<div class=\\\\\"tickispersonal\\\\\">", mine);
            Assert.Contains("class=\\\"unflagticket\\\"", mine);
            Assert.Contains("\"Emsg\":\"2\"", List(tag, "flagged=2"));
            Assert.Contains("\"Error\":false", Post(Actions + "spamtickets", "ids=" + b));
            Assert.Contains("#" + b + ": " + tag + " b</a>", List(tag, "isspam=1"));
            Assert.Contains("\"Emsg\":\"1\"", List(tag, ""));

            Assert.Contains("\"Error\":false", Post(Actions + "unflag&id=" + a, ""));
            Assert.Contains("\"Emsg\":\"0\"", List(tag, "flagged=1"));
            Assert.Contains("\"Error\":false", Post(Actions + "deletetickets", "ids=" + b));
            Assert.Contains("\"Emsg\":\"0\"", List(tag, "isspam=1"));
        }

        [Fact]
        public void LastUpdatedTicketsBringsBackTheRowsChangedSince()
        {
            string tag = "refresh" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string a = NewTicket(tag + " a"), b = NewTicket(tag + " b");
            string shown = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");
            Thread.Sleep(1500);

            string page = _console.Get("/helpdesk/Ticket.aspx?tid=" + a);
            Assert.Contains("Pending", Post("/helpdesk/Ticket.aspx?tid=" + a, "txtmail=Called+back&notetype=2&notestatechange=3&__RequestVerificationToken=" + Token(page)));
            string c = NewTicket(tag + " c");
            Post(Actions + "spamtickets", "ids=" + b);

            string reply = Post(Actions + "lastupdatedtickets&page=1&top=25&sort=1&order=desc&fid=0",
                "search=" + tag + "&isspam=0&currenttickets=undefined%2C" + b + "%2C" + a + "&lastupdated=" + Uri.EscapeDataString(shown));
            Assert.Matches("^\\{\"Error\":false,\"Emsg\":\"2\",\"ErrorType\":\"" + b + "\",\"Action\":null,\"AddedRows\":\\[\\[\"<tr data-id=\\\\\"" + c + "\\\\\"[^\\]]*\",\"" + c
                + "\",\"0\"\\],\\[\"<tr data-id=\\\\\"" + a + "\\\\\".*Pending.*\",\"" + a + "\",\"" + c + "\"\\]\\]", reply);
        }

        private string NewTicket(string subject)
        {
            string reply = Post(Actions + "savenewticket", "tsubject=" + Uri.EscapeDataString(subject) + "&ttype=1&tpriority=2&sourceselect=1&clientconcerning=0&agentassign=0&tdescription=x");
            string id = Regex.Match(reply, "\"Emsg\":\"(\\d+)\"").Groups[1].Value;
            Assert.True(id != "", reply);
            return id;
        }

        // The list's rows as its script asks for them (alltickets) with the search and the other filter options.
        private string List(string search, string options)
        {
            return Post(Actions + "alltickets&page=1&top=25&sort=1&order=desc&fid=0&isnew=1", "search=" + search + "&" + options);
        }

        // A post as the list's script makes it: the ajax prefilter adds the page's token.
        private string Post(string path, string form)
        {
            _token = _token ?? Token(_console.Get("/helpdesk/Tickets.aspx"));
            string body = _console.Request(path, form + (form.Contains("__RequestVerificationToken") ? "" : "&__RequestVerificationToken=" + _token), out HttpStatusCode status, out _);
            Assert.True(status == HttpStatusCode.OK, path + " answered " + status + ": " + body);
            return body;
        }

        private static string Token(string page)
        {
            return Uri.EscapeDataString(Regex.Match(page, "name=\"__RequestVerificationToken\" value=\"([^\"]*)\"").Groups[1].Value);
        }
    }
}
