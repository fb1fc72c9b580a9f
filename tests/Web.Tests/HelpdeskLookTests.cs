using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// A helpdesk look setting posted as the look page's script posts it is stored, and the look page and its header
    /// example show it.
    /// </summary>
    [Collection("web console")]
    public class HelpdeskLookTests
    {
        private readonly WebConsole _console;

        public HelpdeskLookTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void EditedLookShowsOnTheLookPageAndHeader()
        {
            const string actions = "/configuration/HelpdeskLook/HelpdeskLookActions.aspx?action=editlook";
            Assert.Contains("\"Error\":false", _console.Request(actions, "id=name&color=+Service+Desk+", out _, out _));
            Assert.Contains("\"Error\":false", _console.Request(actions + "&id=colorgradient1", "color=%23123456", out _, out _));
            Assert.Contains("\"Error\":true", _console.Request(actions, "id=lookid&color=2", out _, out _));

            Assert.Contains("id=\"name\" value=\"Service Desk\"", _console.Get("/configuration/HelpdeskLook/default.aspx"));
            string header = _console.Get("/configuration/HelpdeskLook/HeaderExample.aspx");
            Assert.Contains("linear-gradient(to bottom, #123456", header);
            Assert.Contains("Service Desk", header);
        }
    }
}
