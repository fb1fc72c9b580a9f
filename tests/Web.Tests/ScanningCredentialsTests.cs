using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>
    /// A credential added in the credentials dialog and mapped to a domain in the mapping dialog (both posted as their
    /// forms post) shows on the credentials page with its mapping; the scanning queue page lists the scan server's
    /// queue and clears it. Only the scanning service queues scans, once it has a licence, so the test queues one as
    /// the service would.
    /// </summary>
    [Collection("web console")]
    public class ScanningCredentialsTests
    {
        private readonly WebConsole _console;

        public ScanningCredentialsTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void AddedCredentialShowsWithItsMapping()
        {
            const string add = "/Scanning/Credentials/credentialsactions.aspx?action=addcred";
            Assert.Contains("id=\"addcredfrm\"", _console.Get(add));
            string added = _console.Request(add, "__VIEWSTATE=&type=1&name=Corp+admin&login=CORP%5Cadmin&password=S3cret&chksm=undefined", out _, out _);
            string id = Regex.Match(added, "\"AddedRows\":\\[\\[\"(\\d+)\",\"Windows\",\"Corp admin\"").Groups[1].Value;
            Assert.NotEqual("", id);

            const string map = "/Scanning/Credentials/SelectCredential.aspx?action=select&type=mapping&new=1";
            Assert.Contains("Corp admin", _console.Get(map));
            Assert.Contains("\"Error\":false", _console.Request(map, "__VIEWSTATE=&mtype=dom&newID=CORP&selected=%5B%22" + id + "%22%5D&chksm=undefined", out _, out _));

            string page = _console.Get("/Scanning/Credentials/Default.aspx");
            Assert.Matches("<td class=\"lef\" style=\"white-space: nowrap\">Corp admin</td>\\s*<td class=\"lef login\"[^>]*>CORP\\\\admin</td>", page);
            Assert.Matches("axis=\"type\">Workgroup or Domain</td>\\s*<td [^>]*axis=\"DomainName\">CORP</td>[\\s\\S]*?credname" + id + "\">Corp admin<", page);
        }

        [Fact]
        public void QueuePageListsAndClearsTheQueue()
        {
            string server = Environment.MachineName.ToLowerInvariant();
            using (var connection = new SqlConnection($"Data Source=127.0.0.1,{_console.SqlPort};Initial Catalog=ralvorix;User ID=sa;Password=x"))
            using (var insert = new SqlCommand("INSERT INTO tsysCurrentScans (target, Scanserver, Priority, ScanType, IPAddress) VALUES ('10.1.2.3', @server, 0, 3, '10.1.2.3')", connection))
            {
                insert.Parameters.AddWithValue("@server", server);
                connection.Open();
                insert.ExecuteNonQuery();
            }
            Assert.Matches("<td class=\"lef\">10.1.2.3</td>[\\s\\S]*?Queued", _console.Get("/Scanning/ScanningQueue/Default.aspx?server=" + server));
            _console.Get("/Scanning/ScanningQueue/ScanningQueueActions.aspx?action=clearQueue&type=3&serverName=" + server);
            Assert.DoesNotContain("10.1.2.3", _console.Get("/Scanning/ScanningQueue/Default.aspx?server=" + server));
        }
    }
}
