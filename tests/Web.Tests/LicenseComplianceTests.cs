using Xunit;

namespace Web.Tests
{
    [Collection("web console")]
    public class LicenseComplianceTests
    {
        private readonly WebConsole _console;

        public LicenseComplianceTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void TheSqlServerAndOperatingSystemCompliancePagesShowTheirLicenceTypesAndTables()
        {
            string sql = _console.Get("/Software/licenses/licensecalcsql.aspx");
            Assert.Contains("Missing licenses", sql);
            Assert.Contains("Per Core", sql);
            Assert.Contains("id=\"tbloscomputers\"", _console.Get("/Software/licenses/licensecalcOS.aspx"));
        }
    }
}
