using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using PrineMex.DL.Infrastructure;
using PrineMex.Implementation.Tests;
using Xunit;

namespace PrineMex.Tests
{
    /// <summary>
    /// The service's exe, run as the README starts it, against the SQL Server stand-in.
    /// </summary>
    public sealed class ServiceTests : IDisposable
    {
        private readonly SqlServerStandIn _sql = new SqlServerStandIn();
        private readonly string _run = Path.Combine(Path.GetTempPath(), "prinemex-" + Guid.NewGuid());

        public void Dispose()
        {
            _sql.Dispose();
            Directory.Delete(_run, true);
        }

        [Fact]
        public void OnAnEmptyDatabaseTheServiceCreatesTheSchemaRegistersItselfRunsItsJobsAndStopsOnSigterm()
        {
            var log = Install();
            RunService(log, () =>
            {
                Assert.Equal(295, Convert.ToInt32(DB.Instance.ExecuteScalar(_sql.Connection, "SELECT Schemaversion FROM TsysConfig")));
                Assert.Contains("Starting update: Populate Data", Read(log));
            });

            // The service registered this machine as a scan server; its options (here the listen port) hold on the
            // next start, which finds the schema and leaves it.
            var server = Environment.MachineName.ToLowerInvariant();
            var port = SqlServerStandIn.FreePort();
            Assert.Equal(1, DB.Instance.ExecuteNonQuery(_sql.Connection, "UPDATE AsServers SET Listenport = @port WHERE Servername = @server",
                DB.Instance.NewDBParameter("@port", port), DB.Instance.NewDBParameter("@server", server)));
            File.Delete(log);
            RunService(log, () =>
            {
                Assert.DoesNotContain("Starting update", Read(log));
                Assert.Contains($"Started {server} v", Read(log));
                Assert.Contains($"Port {port},", Read(log));
                var request = (HttpWebRequest)WebRequest.Create($"http://127.0.0.1:{port}/");
                using (var response = (HttpWebResponse)request.GetResponse())
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            });
        }

        [Fact]
        public void TheMailJobsSendTheSmtpTestMailTurnMailboxMailsIntoTicketsAndNotesOverImapAndPop3AndMailTicketsAndNotesToTheirUsers()
        {
            // The mail servers of scripts/start-mail.sh: one SMTP server, and two mailbox users, one read over IMAP
            // and one over POP3 (two runs of the script, one mailbox user each).
            int smtp = SqlServerStandIn.FreePort(), imap = SqlServerStandIn.FreePort(), pop3 = SqlServerStandIn.FreePort();
            using (var imapServers = new MailServers(Path.Combine(_run, "mail-imap"), smtp, imap, SqlServerStandIn.FreePort()))
            using (var pop3Servers = new MailServers(Path.Combine(_run, "mail-pop3"), SqlServerStandIn.FreePort(), SqlServerStandIn.FreePort(), pop3))
            {
                // The first start creates the database; then the settings are stored as the console stores them: this
                // server polls the helpdesk mailboxes, its SMTP settings await their test mail (Error -1), and the two
                // accounts' passwords are under the static key without key hash, which the service re-encrypts with
                // its own key when it starts.
                var log = Install();
                RunService(log, () => Assert.True(SpinWait.SpinUntil(() => Read(log).Contains("Job started: MailReceiverJob"), 30000)));
                var server = Environment.MachineName.ToLowerInvariant();
                Execute("UPDATE AsServers SET Listenport = @port, Mailserver = 1 WHERE Servername = @server", ("@port", SqlServerStandIn.FreePort()), ("@server", server));
                Execute("INSERT INTO tsysMailConfig (ServerName, SMTPserver, SMTPport, SMTPFrom, SMTPFromDisplay, Error) VALUES (@server, '127.0.0.1', @port, 'alerts@example.com', 'Alerts', -1)",
                    ("@server", server), ("@port", smtp));
                var password = new global::PrineMex.Utilities.Encryption.XTeaEncryption(true).EncodePassword("helpdesk");
                foreach (var (protocol, port) in new[] { (2, imap), (1, pop3) })
                    Execute(@"INSERT INTO htblemailaccounts (address, displayname, [Default], Protocol, ServerIncoming, ServerPortIncoming, SSLIncoming, AuthenticationIncoming,
    UsernameIncoming, passwordincoming, InboxFolder, ArchiveFolder, TrashFolder, ProtocolOutgoing, ServerOutgoing, ServerPortOutgoing, Enabled)
VALUES ('helpdesk@example.com', 'Helpdesk', 1, @protocol, '127.0.0.1', @port, 0, 1, 'helpdesk', @password, 'INBOX', 'Archive', 'Trash', 1, '127.0.0.1', @smtp, 1)",
                        ("@protocol", protocol), ("@port", port), ("@password", password), ("@smtp", smtp));
                // An e-mail template as the console's template dialog stores it: for a user's update mailed to the user
                // (reply type 13), with its note history, for every ticket type, state and priority.
                Execute(@"INSERT INTO htblemailtemplates (name, text, replytype, addnotehistory, enabled) VALUES ('Note', '<p>Hello [username], ticket [ticketid] has a new note:</p>', 13, 1, 1);
INSERT INTO htblemailtemplatestickettypes (templateid, tickettypeid) SELECT 1, tickettypeid FROM htbltickettypes;
INSERT INTO htblemailtemplatesticketstates (templateid, ticketstateid) SELECT 1, ticketstateid FROM htblticketstates;
INSERT INTO htblemailtemplatespriorities (templateid, priority) SELECT 1, priority FROM htblpriorities");

                // A mail and a reply naming its ticket in each mailbox; the first poll runs when the service starts.
                imapServers.Deliver("jane@example.com", "Printer jams", "It jams on page 2.", "jam.log", "paper jam at tray 2");
                imapServers.Deliver("jane@example.com", "RE: [#1] Printer jams", "Still jams.");
                pop3Servers.Deliver("bob@example.com", "Scanner offline", "No power.");
                pop3Servers.Deliver("bob@example.com", "RE: [#2] Scanner offline", "Plugged in now.");
                RunService(log, () =>
                {
                    Assert.True(SpinWait.SpinUntil(() => Read(log).Contains("added as note 4 to ticket 2") && imapServers.Received().Contains("Subject: Alert Test"), 60000),
                        string.Join("\n", Read(log).Split('\n').Where(line => line.Contains(" Mail - ") || line.Contains("mail"))));

                    // As the console stores them, each with its history row: a ticket for bob that the built-in admin
                    // opens as agent-initiated, and a public note of the built-in admin (no agent to the mail sender)
                    // on jane's ticket. The service mails the description to bob and the template with the note,
                    // below jane's notes, to jane.
                    Execute("INSERT INTO htblticket (date, fromuserid, subject, tickettypeid, priority, ticketstateid, sourceid, agentinitiated) VALUES (GETDATE(), 2, 'Toner low', 1, 2, 2, 1, 1)");
                    foreach (var (ticket, type, noteType, note) in new[] { (3, 13, 3, "Order toner."), (1, 11, 1, "Cleaned the rollers.") })
                        Execute(@"INSERT INTO htblnotes (date, note, ticketid, notetype, userid) VALUES (GETDATE(), @note, @ticket, @notetype, 0);
INSERT INTO Histories (TypeID, UserID, TicketID, NoteID, Date) VALUES (@type, 0, @ticket, SCOPE_IDENTITY(), GETDATE())",
                            ("@note", note), ("@ticket", ticket), ("@notetype", noteType), ("@type", type));
                    Assert.True(SpinWait.SpinUntil(() => imapServers.Received().Contains("Cleaned the rollers.") && imapServers.Received().Contains("Subject: [#3] Toner low"), 150000),
                        imapServers.Received());
                    Assert.DoesNotMatch(@"ERROR PrineMex\.DL\.Infrastructure\.DB - (usp_|\[|SELECT H\.)", Read(log));
                });
                var mails = Regex.Split(imapServers.Received(), "(?=^From: )", RegexOptions.Multiline);
                Assert.Matches("(?s)X-RcptTo: bob@example.com.*Order toner.", mails.Single(mail => mail.Contains("Subject: [#3] Toner low")));
                Assert.Matches("(?s)Subject: RE: \\[#1\\] Printer jams.*X-RcptTo: jane@example.com.*Hello jane@example.com, ticket 1 has a new note:.*Cleaned the rollers.*Still jams.*It jams on page 2.",
                    mails.Single(mail => mail.Contains("Cleaned the rollers.")));
            }
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM htblHistory WHERE ISNULL(emailstatus, 0) <> 1")));

            // The mail's attachment, kept once in the service's attachments folder (the folder "webconfigdns" beside its
            // assemblies, which Install links, named with Windows separators), is the file of the ticket's description as
            // the console's pages read it.
            var file = Scalar(@"SELECT f.uid FROM htblattachements a INNER JOIN htblfiles f ON f.fileid = a.fileid INNER JOIN htblnotes n ON n.noteid = a.noteid
    WHERE n.ticketid = 1 AND n.notetype = 3 AND a.filename = 'jam.log'").ToString();
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM htblattachements WHERE ticketid = 1")));
            Assert.Equal("paper jam at tray 2", File.ReadAllText(Path.Combine(SqlServerStandIn.Root, "src/PrineMex/bin/Debug") + "\\webconfigdns\\" + file).Trim());

            foreach (var (ticket, sender, subject, note, reply) in new[] { (1, "jane@example.com", "Printer jams", "It jams on page 2.", "Still jams."), (2, "bob@example.com", "Scanner offline", "No power.", "Plugged in now.") })
            {
                // The ticket is the console's: its sender is a helpdesk user, the mail its description, the reply a note.
                Assert.Equal(subject, Scalar("SELECT t.subject FROM htblticket t INNER JOIN htblusers u ON u.userid = t.fromuserid WHERE t.ticketid = @id AND u.email = @sender",
                    ("@id", ticket), ("@sender", sender)));
                Assert.Equal(note, Scalar("SELECT note FROM htblnotes WHERE ticketid = @id AND notetype = 3", ("@id", ticket)).ToString().Trim());
                Assert.Equal(reply, Scalar("SELECT TOP 1 note FROM htblnotes WHERE ticketid = @id AND notetype = 1 ORDER BY noteid", ("@id", ticket)).ToString().Trim());
            }
        }

        /// <summary>
        /// The exe's folder with this database's connection strings (the exe and its config are copied, so that Mono
        /// takes this folder for the program's own); returns the path of its log.
        /// </summary>
        private string Install()
        {
            var bin = Path.Combine(SqlServerStandIn.Root, "src/PrineMex/bin/Debug");
            Directory.CreateDirectory(_run);
            foreach (var file in Directory.GetFiles(bin))
            {
                var name = Path.GetFileName(file);
                if (name.StartsWith("PrineMex.exe"))
                    File.Copy(file, Path.Combine(_run, name));
                else if (name != "connectionStrings.config")
                    Process.Start("ln", $"-s \"{file}\" \"{Path.Combine(_run, name)}\"").WaitForExit();
            }
            var connection = DB.Instance.ConnectionString;
            File.WriteAllText(Path.Combine(_run, "connectionStrings.config"),
                $"<connectionStrings><add name=\"ralvorix\" connectionString=\"{connection}\" providerName=\"System.Data.SqlClient\" />" +
                $"<add name=\"EntityContainer\" connectionString=\"{connection}\" providerName=\"System.Data.SqlClient\" /></connectionStrings>");
            return Path.Combine(_run, "Logs", "PrineMex.log");
        }

        private void RunService(string log, Action whileRunning)
        {
            using (var service = Process.Start(new ProcessStartInfo("mono", "PrineMex.exe --console") { WorkingDirectory = _run, UseShellExecute = false, RedirectStandardOutput = true }))
            {
                service.OutputDataReceived += (sender, e) => { };
                service.BeginOutputReadLine();
                try
                {
                    Assert.True(SpinWait.SpinUntil(() => Read(log).Contains("Service started successfully") && Read(log).Contains("Job started: ConfigRefreshJob"), 45000), Read(log));
                    whileRunning();

                    Process.Start("kill", "-TERM " + service.Id).WaitForExit();
                    Assert.True(service.WaitForExit(30000));
                    Assert.Equal(0, service.ExitCode);
                    Assert.Contains("Service stopped", Read(log));
                }
                finally
                {
                    if (!service.HasExited)
                        service.Kill();
                }
            }
        }

        private int Execute(string sql, params (string Name, object Value)[] parameters)
        {
            return DB.Instance.ExecuteNonQuery(_sql.Connection, sql, Array.ConvertAll(parameters, p => DB.Instance.NewDBParameter(p.Name, p.Value)));
        }

        private object Scalar(string sql, params (string Name, object Value)[] parameters)
        {
            return DB.Instance.ExecuteScalar(_sql.Connection, sql, Array.ConvertAll(parameters, p => DB.Instance.NewDBParameter(p.Name, p.Value)));
        }

        private static string Read(string file)
        {
            if (!File.Exists(file))
                return string.Empty;
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }
    }
}
