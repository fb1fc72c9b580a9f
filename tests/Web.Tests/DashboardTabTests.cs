using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The dashboard's "Add New Tab" dialog (AddTabs.aspx), loaded and posted as StandardDialog does.
    /// </summary>
    [Collection("web console")]
    public class DashboardTabTests
    {
        private readonly WebConsole _console;

        public DashboardTabTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void AddNewTabStoresTheTabAndTheDashboardOpensIt()
        {
            string dashboard = _console.Get("/Default.aspx");
            Assert.Contains("class=\"addnewtab dialog\" rel=\"Add Tab\" href=\"/AddTabs.aspx\"", dashboard);
            Assert.Contains("name=\"tabname\"", _console.Get("/AddTabs.aspx?isLoad=true"));

            string token = Uri.EscapeDataString(Regex.Match(dashboard, "name=\"__RequestVerificationToken\" value=\"([^\"]*)\"").Groups[1].Value);
            string tab = _console.Request("/AddTabs.aspx", "tabname=Lab+machines&chksm=101010&__RequestVerificationToken=" + token, out HttpStatusCode status, out _);
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Matches("^[1-9]\\d*$", tab);
            Assert.Matches("href=\"/Default.aspx\\?tabID=" + tab + "\">\\s*Lab machines</a>\\s*<a class=\"editTab\"", _console.Get("/default.aspx?tabid=" + tab));
        }
    }
}
