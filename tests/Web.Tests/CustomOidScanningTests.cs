using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// The custom OID scanning target list's delete link and the MIB browser's "add OIDs to target" (the target chosen in
    /// its dialog, then the OIDs selected), posted as the page's scripts post them. No page of the tree adds a target, so
    /// the test stores one as the cloud sync would.
    /// </summary>
    [Collection("web console")]
    public class CustomOidScanningTests
    {
        private const string Actions = "/Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=";

        private readonly WebConsole _console;

        public CustomOidScanningTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void OidsAreAddedToATargetAndTheTargetIsDeleted()
        {
            string target;
            using (var connection = new SqlConnection($"Data Source=127.0.0.1,{_console.SqlPort};Initial Catalog=ralvorix;User ID=sa;Password=x"))
            {
                connection.Open();
                target = new SqlCommand(@"INSERT INTO dbo.OidTarget (TargetType, Manufacturer, Model, Enabled, Description, DeleteOnRescan) VALUES (2, 'Acme', 'P1', 1, 'OID printers', 0);
SELECT MAX(TargetId) FROM dbo.OidTarget", connection).ExecuteScalar().ToString();
            }
            Assert.Contains("data-id=\"" + target + "\"", _console.Get(Actions + "selectoidtarget"));
            Assert.Contains("\"ReturnValue\":" + target, _console.Request(Actions + "selectoidtarget", "__VIEWSTATE=&selectedOidTarget=" + target, out _, out _));
            Assert.Contains("\"Error\":false", _console.Request(Actions + "addoidstotarget",
                "targetid=" + target + "&oids=" + System.Uri.EscapeDataString("[\"{\\\"Oid\\\":\\\"1.3.6.1.2.1.1.5.0\\\",\\\"Name\\\":\\\"sysName\\\"}\"]"), out _, out _));
            Assert.Contains("<label>sysName</label><span>(1.3.6.1.2.1.1.5.0)</span>", _console.Get(Actions + "showmappings&tid=" + target));

            string link = Regex.Match(_console.Get("/Scanning/CustomOidScanning/OidTargets.aspx"), "href=\"([^\"]*DeleteTarget&tid=" + target + ")\"").Groups[1].Value;
            Assert.Contains("\"Error\":false", _console.Get(link));
            Assert.DoesNotContain("data-tid=\"" + target + "\"", _console.Get("/Scanning/CustomOidScanning/OidTargets.aspx"));
            Assert.DoesNotContain("sysName", _console.Get(Actions + "showmappings&tid=" + target));
        }
    }
}
