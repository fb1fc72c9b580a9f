using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using PrineMex.BL.Credentials;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Strings;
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

        /// <summary>
        /// The credentials list's links, as the page's script posts them: a credential is edited in the edit dialog and
        /// deleted, a global credential cleared; a CSV file of credentials is imported.
        /// </summary>
        [Fact]
        public void ListedCredentialIsEditedClearedImportedAndDeleted()
        {
            string id = Add("List admin");
            string list = _console.Get(List);
            string row = Regex.Match(list, "<tr id=\"" + id + "\"[\\s\\S]*?</tr>").Value;
            string edit = WebUtility.HtmlDecode(Regex.Match(row, "href=\"([^\"]*)\" class=\"editcred\"").Groups[1].Value) + "&id=" + id;
            Assert.Contains("value=\"List admin\"", _console.Get(edit));
            Assert.Contains("\"Error\":false", _console.Request(edit, "__VIEWSTATE=&name=List+admin+2&login=CORP%5Cadmin2&password=*****&credtype=1&chksm=1", out _, out _));
            Assert.Contains(">List admin 2</td>", _console.Get(List));

            const string Boundary = "credentialsboundary";
            string file = "--" + Boundary + "\r\nContent-Disposition: form-data; name=\"FileText\"; filename=\"credentials.csv\"\r\nContent-Type: text/csv\r\n\r\n"
                + "type,name,login,password\r\nSSH,Imported root,root,S3cret\r\n\r\n--" + Boundary + "--\r\n";
            Assert.Contains("\"Error\":false,\"Emsg\":\"1\"", _console.Request("/Scanning/credentials/credentialsactions.aspx?action=importcredentials", file, out _, out _,
                "multipart/form-data; boundary=" + Boundary));
            Assert.Contains(">Imported root</td>", _console.Get(List));

            Sql("INSERT INTO tsysCredentials (Credtype, Credname, Username, IsGlobal) VALUES (1, 'Global list admin', 'CORP\\global', 1)");
            string clear = WebUtility.HtmlDecode(Regex.Match(_console.Get(List), "Global list admin</td>[\\s\\S]*?href=\"([^\"]*)\" class=\"clearglob\"").Groups[1].Value);
            _console.Request(clear, "", out _, out _);
            Assert.Matches("Global list admin</td>\\s*<td class=\"lef login\"[^>]*><span[^>]*>no login assigned</span>", _console.Get(List));

            string delete = WebUtility.HtmlDecode(Regex.Match(row, "href=\"([^\"]*)\" class=\"table-action-deletelink\"").Groups[1].Value) + "&id=" + id;
            _console.Request(delete, "__RequestVerificationToken=" + Uri.EscapeDataString(Regex.Match(_console.Get("/Scanning/Credentials/Default.aspx"), "name=\"__RequestVerificationToken\" value=\"([^\"]*)\"").Groups[1].Value),
                out HttpStatusCode status, out _);
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.DoesNotContain(">List admin 2</td>", _console.Get(List));
        }

        /// <summary>
        /// An SNMPv3 credential added with both secrets (under the static key) and edited with a new password only (under
        /// the service's key) is read by the service's credential cache with both secrets.
        /// </summary>
        [Fact]
        public void EditingOneSecretKeepsTheOtherReadableByTheService()
        {
            Assert.True(SpinWait.SpinUntil(() => Sql("SELECT COUNT(*) FROM tsysASServers WHERE EncryptionKeyHash IS NOT NULL").ToString() != "0", 60000));
            string added = _console.Request("/Scanning/Credentials/credentialsactions.aspx?action=addcred", "__VIEWSTATE=&type=5&name=SNMPv3+edited&login=snmpuser&password=Auth0ld&password2=Priv4cy",
                out _, out _);
            string id = Regex.Match(added, "\"AddedRows\":\\[\\[\"(\\d+)\"").Groups[1].Value;
            Assert.Contains("\"Error\":false", _console.Request("/Scanning/Credentials/credentialsactions.aspx?action=editcred&id=" + id,
                "__VIEWSTATE=&name=SNMPv3+edited&login=snmpuser&password=AuthN3w&password2=*****&authtype=1&privacytype=4&chksm=1", out _, out _));

            var row = new DataTable();
            using (var connection = new SqlConnection($"Data Source=127.0.0.1,{_console.SqlPort};Initial Catalog=ralvorix;User ID=sa;Password=x"))
            {
                new SqlDataAdapter("SELECT * FROM tsysCredentials WHERE CredID = " + id, connection).Fill(row);
            }
            Assert.NotEqual(DBNull.Value, row.Rows[0]["KeyHash"]);
            string key = File.ReadAllText(Path.Combine(WebConsole.Root, "src/PrineMex/bin/Debug/Key/Encryption.txt")).Trim();
            var credential = new Credential(row.Rows[0], new XTeaEncryption(Convert.FromBase64String(key)), false);
            Assert.Equal("AuthN3w", credential.Password.SecureStringToString());
            Assert.Equal("Priv4cy", credential.Password2.SecureStringToString());
        }

        /// <summary>
        /// Credentials mapped to an IP address, an IP range and a Windows computer in the mapping dialog are listed; the
        /// mapping list's requests reorder the IP address's and the range's credentials, unassign one and delete the
        /// computer's mapping.
        /// </summary>
        [Fact]
        public void MappingsOfAnIpAddressAnIpRangeAndAComputerAreReorderedUnassignedAndDeleted()
        {
            string first = Add("Mapped first"), second = Add("Mapped second");
            const string Map = "/Scanning/Credentials/SelectCredential.aspx?action=select&type=mapping&new=1";
            Assert.Contains("\"Error\":false", _console.Request(Map, $"__VIEWSTATE=&mtype=ip&newID=192.0.2.60&selected=%5B%22{first}%22%2C%22{second}%22%5D", out _, out _));
            Assert.Contains("\"Error\":false", _console.Request("/Scanning/ScanningMethods/ScanningServerActions.aspx?action=actaddscanningtarget&server=" + Environment.MachineName.ToLowerInvariant(),
                "__VIEWSTATE=&ScanningTarget=3&enabledcheck=on&Description=Mapped+range&txtIpStart=192.0.2.90&txtIpend=192.0.2.99&txtPingTimeout=2&txtMon=12%3A00&txtTue=12%3A00" +
                "&txtWed=12%3A00&txtThu=12%3A00&txtFri=12%3A00&txtSat=12%3A00&txtSun=12%3A00&txtRecurr=1&minhourip=Minutes&SSHPort=22&SIPPort=5060&chksm=1", out _, out _));
            string range = Sql("SELECT IprangeID FROM tsysIPScanRanges WHERE Ipstart = '192.0.2.90'").ToString();
            Assert.Contains("\"Error\":false", _console.Request(Map, $"__VIEWSTATE=&mtype=ipr&iprangeselect={range}&selected=%5B%22{first}%22%2C%22{second}%22%5D", out _, out _));
            Assert.Contains("\"Error\":false", _console.Request(Map, $"__VIEWSTATE=&mtype=windows&newID=CORP%5CPC9&selected=%5B%22{first}%22%5D", out _, out _));
            Assert.Matches("axis=\"type\">IP Address</td>\\s*<td [^>]*axis=\"DomainName\">192.0.2.60</td>[\\s\\S]*?<li id=\"1_" + first + "\"[\\s\\S]*?<li id=\"2_" + second + "\"", Mappings());
            Assert.Matches("axis=\"type\">Windows Computer</td>\\s*<td [^>]*axis=\"DomainName\">CORP\\\\PC9</td>", Mappings());

            const string Actions = "/Scanning/Credentials/credentialsactions.aspx?action=";
            _console.Request(Actions + "CredDomainPrior&domain=192.0.2.60&type=All", $"1[]={second}&2[]={first}", out _, out _);
            Assert.Matches("192.0.2.60</td>[\\s\\S]*?<li id=\"1_" + second + "\"[\\s\\S]*?<li id=\"2_" + first + "\"", Mappings());
            _console.Request(Actions + "CredDomainPrior&domain=" + range + "&type=iprange", $"1[]={second}&2[]={first}", out _, out _);
            Assert.Matches("192.0.2.90 - 192.0.2.99</td>[\\s\\S]*?<li id=\"1_" + second + "\"[\\s\\S]*?<li id=\"2_" + first + "\"", Mappings());
            _console.Request(Actions + "DeleteAssignedCred&type=ip&id=192.0.2.60&CredID=" + second, "", out _, out _);
            Assert.DoesNotMatch("192.0.2.60</td>(?:(?!</tr>)[\\s\\S])*credname" + second + "\"", Mappings());
            Assert.Contains("\"Error\":false", _console.Request(Actions + "delMapping", "DomainName=CORP%5CPC9&type=Windows+Computer&id=CORP%5CPC9", out _, out _));
            Assert.DoesNotContain("CORP\\PC9", Mappings());
        }

        private const string List = "/Scanning/Credentials/CurrentCredentials.aspx";

        /// <summary>A Windows credential added in the credentials dialog; its id.</summary>
        private string Add(string name)
        {
            string added = _console.Request("/Scanning/Credentials/credentialsactions.aspx?action=addcred", "__VIEWSTATE=&type=1&name=" + Uri.EscapeDataString(name) + "&login=CORP%5Cx&password=S3cret",
                out _, out _);
            return Regex.Match(added, "\"AddedRows\":\\[\\[\"(\\d+)\"").Groups[1].Value;
        }

        private string Mappings()
        {
            return _console.Get("/Scanning/Credentials/CredentialsMappings.aspx");
        }

        private object Sql(string sql)
        {
            using (var connection = new SqlConnection($"Data Source=127.0.0.1,{_console.SqlPort};Initial Catalog=ralvorix;User ID=sa;Password=x"))
            {
                connection.Open();
                return new SqlCommand(sql, connection).ExecuteScalar();
            }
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
