using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    [Collection("web console")]
    public class DashboardWidgetTests
    {
        private readonly WebConsole _console;

        public DashboardWidgetTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void DashboardLoadsItsTabsWidgetsAndAddsOneThroughTheWidgetHandler()
        {
            string dashboard = _console.Get("/Default.aspx");
            Assert.Contains("$('#drbox1').load('/Widgets/scanstatus.aspx?tabcontrolid=1&Data=tabcontrolid%3d1'", dashboard);
            Assert.Matches("href=\"/Default.aspx\\?tabID=1\">\\s*Dashboard</a>", dashboard);
            Assert.Contains("Database size:", _console.Get("/Widgets/scanstatus.aspx?tabcontrolid=1"));

            string reply = _console.Request("/WidgetHandler.ashx", "MethodName=GetWidgets&ID=5&tabID=1&column=3", out HttpStatusCode status, out _);
            Assert.Equal(HttpStatusCode.OK, status);
            Match added = Regex.Match(reply, @"^(\d+)\|All Reports\|[^|]*\|true\|(/Widgets/AllReports\.aspx)$");
            Assert.True(added.Success, reply);
            string widget = _console.Get(added.Groups[2].Value + "?TabControlID=" + added.Groups[1].Value);
            Assert.Contains("class=\"editpanel\"", widget);
            Assert.Contains("value=\"Save Settings\"", widget);

            Assert.Contains("drbox" + added.Groups[1].Value, _console.Get("/Default.aspx"));
            _console.Request("/WidgetHandler.ashx", "MethodName=DeleteWidgets&ID=" + added.Groups[1].Value, out status, out _);
            Assert.DoesNotContain("drbox" + added.Groups[1].Value, _console.Get("/Default.aspx"));
        }

        [Fact]
        public void TimeChartSettingsShowItsStoredLegendTicked()
        {
            string widget = _console.Get("/Widgets/TimeChart.aspx?TabControlID=1&Data=Showlegend%3d1");
            Assert.Matches("<input id=\"chkShowlegend\" type=\"checkbox\" name=\"chkShowlegend\" checked=\"checked\"", widget);
        }

        [Fact]
        public void NewTicketOffersTheSeededTicketTypesAndPriorities()
        {
            string page = _console.Get("/helpdesk/NewTicket.aspx");
            Assert.Contains(">Incident</option>", page);
            Assert.Matches("selected=\"selected\" data-content=\"[^\"]*\" >Medium</option>", page);
        }
    }
}
