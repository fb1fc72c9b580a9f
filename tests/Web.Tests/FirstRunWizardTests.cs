using System;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Web.Tests
{
    [Collection("web console")]
    public class FirstRunWizardTests
    {
        private readonly WebConsole _console;

        public FirstRunWizardTests(WebConsole console)
        {
            _console = console;
        }

        /// <summary>
        /// The wizard offers the network interface the service found; its finished form stores an IP range for it (where
        /// the service's range cache reads ranges), the SSH credential mapped to that range, and ends the first run that
        /// the service's IP scan and cloud jobs wait for.
        /// </summary>
        [Fact]
        public void FinishingTheWizardStoresTheRangeAndItsCredentialAndEndsTheFirstRun()
        {
            // The service records its network interfaces shortly after it has created the database.
            string id = "";
            for (DateTime end = DateTime.UtcNow.AddMinutes(1); id == "" && DateTime.UtcNow < end; Thread.Sleep(1000))
            {
                id = Regex.Match(_console.Get("/Firstrun/default.aspx"), "name=\"firstrunInterface(\\d+)\"").Groups[1].Value;
            }
            Assert.NotEqual("", id);

            _console.Request("/Firstrun/default.aspx", $"cbScanIP=on&firstrunInterface{id}=on&txtIPStart{id}=127.0.0.1&txtIPEnd{id}=127.0.0.2" +
                "&selectedCredential2=on&sshUsername=root&sshPassword=secret", out HttpStatusCode status, out _);

            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Equal(false, Query("SELECT firstrun FROM tsysconfig"));
            Assert.Equal("127.0.0.1-127.0.0.2", Query("SELECT startIP + '-' + endIP FROM tsysIPScanRanges WHERE ScanNow = 1"));
            Assert.Equal("root", Query(@"SELECT c.Username FROM tsysCredentials c INNER JOIN tsysCredentialSettings s ON s.CredentialID = c.CredID
INNER JOIN tsysIPScanRanges r ON r.id = s.IPRangeID WHERE c.Credtype = 3"));
        }

        private object Query(string sql)
        {
            using (var connection = new SqlConnection($"Data Source=127.0.0.1,{_console.SqlPort};Initial Catalog=ralvorix;User ID=sa;Password=x"))
            {
                connection.Open();
                return new SqlCommand(sql, connection).ExecuteScalar();
            }
        }
    }
}
