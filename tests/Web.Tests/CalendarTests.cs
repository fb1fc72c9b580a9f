using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The calendar page's posts as its script makes them: an event dragged, resized, copied by dragging, cloned through
    /// its dialog and deleted, read back from the event list the page loads; its filters kept for the page's next load.
    /// </summary>
    [Collection("web console")]
    public class CalendarTests
    {
        private const string Actions = "/Calendar/CalendarActions.aspx?action=";
        private readonly WebConsole _console;

        public CalendarTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void EventIsMovedResizedCopiedClonedAndDeletedAndTheFiltersAreKept()
        {
            string dialog = _console.Get(Actions + "scheduleinfo&allday=0&date=2027-03-10%2010%3A00");
            string token = "&__RequestVerificationToken=" + Uri.EscapeDataString(Regex.Match(dialog, "name=\"__RequestVerificationToken\" value=\"([^\"]*)\"").Groups[1].Value);
            string day = Uri.EscapeDataString(Regex.Match(dialog, "id=\"startdate\" name=\"startdate\" class=\"required\" value=\"([^\"]+)\"").Groups[1].Value);
            string id = Regex.Match(Post(Actions + "scheduleinfo&allday=0&date=2027-03-10%2010%3A00", "__VIEWSTATE=&title=Service+plotter&eventtype=2&startdate=" + day +
                "&txtStart=10%3A00&enddate=" + day + "&txtEnd=11%3A00&description=Room+4" + token), "\"AddedRows\":\\[\\[\"Service plotter\"\\],\\[\"Room 4\"\\],\\[\"(\\d+)\"\\]").Groups[1].Value;
            Assert.NotEqual("", id);

            Assert.Equal("1", Post(Actions + "eventdrop", "id=" + id + "&days=1&minutes=30&allday=0" + token));
            Assert.Equal("1", Post(Actions + "eventresize", "id=" + id + "&days=0&minutes=60&allday=0" + token));
            Post(Actions + "dragcopy", "id=" + id + "&days=7&minutes=0&allday=0" + token);
            string events = Post(Actions + "schedule", "start=1804000000000&end=1806000000000");
            Assert.Contains("{\"id\":" + id + ",\"title\":\"Service plotter\",\"description\":\"Room 4\",\"start\":\"2027-03-11T10:30:00\",\"end\":\"2027-03-11T12:30:00\",\"allDay\":false", events);
            string copy = Regex.Match(events, "\\{\"id\":(\\d+),\"title\":\"Service plotter\",\"description\":\"Room 4\",\"start\":\"2027-03-18T10:30:00\",\"end\":\"2027-03-18T12:30:00\"").Groups[1].Value;
            Assert.True(copy != "", events);

            Assert.Contains("value=\"Service plotter\"", _console.Get(Actions + "cloneevent&id=" + id));
            Assert.Contains("\"Error\":false", Post(Actions + "cloneevent&id=" + id, "__VIEWSTATE=&title=Service+plotter+again&eventtype=2&startdate=" + day +
                "&txtStart=14%3A00&enddate=" + day + "&txtEnd=15%3A00&description=Room+5" + token));
            Post(Actions + "deleteevent&id=" + copy, token.Substring(1));
            events = Post(Actions + "schedule", "start=1804000000000&end=1806000000000");
            Assert.Contains("\"title\":\"Service plotter again\",\"description\":\"Room 5\",\"start\":\"2027-03-10T14:00:00\"", events);
            Assert.DoesNotContain("{\"id\":" + copy + ",", events);
            Assert.Contains("{\"id\":" + id + ",", events);

            string agent = Regex.Match(_console.Get("/Calendar/Default.aspx"), "id=\"agentFilter\"[^>]*>\\s*<option value=\"(\\d+)\"").Groups[1].Value;
            Post(Actions + "changeAgentFilter&ids=" + agent, token.Substring(1));
            Post(Actions + "changeEventTypeFilter&ids=2", token.Substring(1));
            Post(Actions + "changeTeamFilter&ids=1", token.Substring(1));
            string page = _console.Get("/Calendar/Default.aspx");
            Assert.Contains("var filteredAgents = \"" + agent + "\".split(\",\");", page);
            Assert.Contains("var filteredTeams = \"1\".split(\",\");", page);
            Assert.Matches("<tr data-typeid=\"2\" title=\"[^\"]*\" class=\"inactive\">", page);
        }

        private string Post(string path, string form)
        {
            string body = _console.Request(path, form, out HttpStatusCode status, out _);
            Assert.True(status == HttpStatusCode.OK, path + " answered " + status + ": " + body);
            return body;
        }
    }
}
