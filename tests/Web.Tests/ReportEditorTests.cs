using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// A report saved from the report editor (its actions page, as the editor's script posts to it) becomes a report
    /// that the report page shows and runs, and that the editor opens again.
    /// </summary>
    [Collection("web console")]
    public class ReportEditorTests
    {
        private readonly WebConsole _console;

        public ReportEditorTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void SavedReportRunsAndOpensInTheEditor()
        {
            const string actions = "/Report/EditReportActions.aspx?action=";
            const string query = "SELECT+TOP+1000000+tsysAssetTypes.AssetTypename+FROM+tsysAssetTypes";
            Assert.Contains("\"Error\":true", _console.Request(actions + "isacceptedtitle", "title=", out _, out _));
            Assert.Contains("\"Error\":true", _console.Request(actions + "testquery", "query=SELECT+nosuch+FROM+tsysAssetTypes", out _, out _));
            Assert.Contains("\"Error\":false", _console.Request(actions + "testquery", "query=" + query, out _, out _));
            string saved = _console.Request(actions + "savereport", "title=Asset%2520types&det=&query=" + query, out _, out _);
            string det = Regex.Match(saved, "\"Det\":\"([^\"]+)\"").Groups[1].Value;
            Assert.NotEqual("", det);

            Assert.Contains("<title>Asset types | Reports</title>", _console.Get("/Report/report.aspx?det=" + det));
            Assert.Contains("[\"Windows\"]", _console.Request("/ReportJson.aspx?det=" + det + "&top=100&page=1", "", out _, out _));
            Assert.Contains("Edit report: Asset types", _console.Get("/Report/editreport.aspx?det=" + det));
        }
    }
}
