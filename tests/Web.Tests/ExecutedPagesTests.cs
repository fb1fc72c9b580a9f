using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// Pages that execute other pages (Server.Execute) answer only while the executed markup is at the path they name.
    /// </summary>
    [Collection("web console")]
    public class ExecutedPagesTests
    {
        private readonly WebConsole _console;

        public ExecutedPagesTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void PagesFindThePagesTheyExecute()
        {
            Assert.Contains("id=\"CredentialsTable\"", _console.Get("/Scanning/Credentials/Default.aspx"));
            Assert.Contains("Configuration report", _console.Get("/configrep.aspx?AssetID=1"));
            _console.Get("/User/General.aspx?username=jdoe&userdomain=corp");
            Assert.Contains("id=\"reptable\"", _console.Get("/Report/report.aspx?det=all"));
        }
    }
}
