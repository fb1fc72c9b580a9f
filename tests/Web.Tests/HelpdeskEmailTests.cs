using System;
using System.Data.SqlClient;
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
