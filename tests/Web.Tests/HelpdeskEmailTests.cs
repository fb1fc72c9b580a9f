using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Web.Tests
{
    [Collection("web console")]
    public class HelpdeskEmailTests
    {
        private readonly WebConsole _console;

        public HelpdeskEmailTests(WebConsole console)
        {
            _console = console;
        }

        [Fact]
        public void AnAccountSavedByItsDialogIsListedOnTheHelpdeskSetupWithItsPasswordUnderTheServicesKey()
        {
            // The service records its key's hash when it has started.
            Assert.True(SpinWait.SpinUntil(() => Scalar("SELECT COUNT(*) FROM tsysASServers WHERE EncryptionKeyHash IS NOT NULL") > 0, 60000));
            string saved = _console.Request("/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=addemailaccount",
                "displayname=Helpdesk&address=helpdesk%40example.com&protocol=2&mailserver=127.0.0.1&serverport=1143&ssl=0&authentication=on" +
                "&username=helpdesk&password=secret&inboxfolders=INBOX&archivefolder=Archive&ignoredfolder=Trash&protocol2=1&SMTPserver=127.0.0.1&SMTPport=2525&ssl2=0",
                out _, out _);
            Assert.Contains("\"Error\":false", saved);
            Assert.Contains("IMAP 127.0.0.1:1143", _console.Get("/configuration/HelpdeskSetup/default.aspx"));

            using (var connection = Open())
            {
                var command = new SqlCommand(@"SELECT a.PasswordKeyHash, s.EncryptionKeyHash, a.passwordincoming FROM htblemailaccounts a
    CROSS JOIN tsysASServers s WHERE a.address = 'helpdesk@example.com'", connection);
                using (var row = command.ExecuteReader())
                {
                    Assert.True(row.Read());
                    Assert.False(row.IsDBNull(1));
                    Assert.Equal(Convert.ToInt32(row[1]), Convert.ToInt32(row[0]));
                    Assert.NotEqual("secret", row[2]);
                }
            }
        }

        [Fact]
        public void ATemplateSavedByItsDialogIsListedOnTheHelpdeskSetupAndReadBackByItsEditDialog()
        {
            const string Actions = "/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=";
            Assert.Contains("[\"2\",\"Open\",\"#c44440\"]", _console.Get(Actions + "unfilledstates&art=13"));
            Assert.Contains("\"Error\":false", _console.Request(Actions + "addtemplate", "name=Note+to+the+user&enabled=on&addnotehistory=on&autoreplyoptions=13" +
                "&templatetext=%3Cp%3EHello+%5Busername%5D%3C%2Fp%3E&subject=&showntypes=1&shownstates=2%2C3&shownpriorities=2&chksm=undefined", out _, out _));
            string setup = _console.Get("/configuration/HelpdeskSetup/default.aspx");
            Assert.Matches("<td>Note to the user</td>\\s*<td>User replied, to the user</td>", setup);
            string edit = _console.Get(Actions + "changetemplatetext&id=" + Regex.Match(setup, "class=\"editemailtemplate\" rel=\"(\\d+)\"").Groups[1].Value);
            Assert.Contains("value=\"13\" selected=\"selected\"", edit);
            Assert.Contains("name=\"shownstates\" value=\"2,3\"", edit);
        }

        private SqlConnection Open()
        {
            var connection = new SqlConnection($"Data Source=127.0.0.1,{_console.SqlPort};Initial Catalog=ralvorix;User ID=sa;Password=x");
            connection.Open();
            return connection;
        }

        private int Scalar(string sql)
        {
            using (var connection = Open())
                return Convert.ToInt32(new SqlCommand(sql, connection).ExecuteScalar());
        }
    }
}
