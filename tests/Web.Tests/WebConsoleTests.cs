using System;
using System.Net;
using Xunit;

namespace Web.Tests
{
    [Collection("web console")]
    public class WebConsoleTests
    {
        private readonly WebConsole _console;

        public WebConsoleTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void ServesUpgradeGateUntilTheDatabaseExistsThenTheConsolePages()
        {
            Assert.Contains("UpgradeInProgress.aspx?action=schema", _console.BeforeTheDatabase);
            Assert.Contains("Update in progress", _console.UpgradePage);
            Assert.Contains("id=\"loginform\"", _console.LoginPage);
            Assert.Equal(HttpStatusCode.Found, _console.SignInStatus);

            Assert.Contains("WidgetHandler.ashx", _console.Get("/Default.aspx"));
            Assert.Contains("id=\"colSerialnumber\"", _console.Get("/Assets.aspx"));
            string server = Environment.MachineName.ToLowerInvariant();
            string options = _console.Get("/configuration/ServerOptions/Default.aspx?server=" + server);
            Assert.Contains("Server Options: " + server, options);
            Assert.Matches("<input type=\"text\" value=\"9524\" name=\"[^\"]*Listenport\"", options);
        }
    }
}
