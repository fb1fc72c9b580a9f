using System;
using System.Collections.Generic;
using System.IO;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Mailing;
using PrineMex.DL.Infrastructure;
using PrineMex.Implementation.Tests;
using PrineMex.Tests;
using PrineMex.Utilities;
using Ralvorix.Scanning;
using Xunit;

namespace PrineMex.BL.Tests
{
    /// <summary>
    /// The mail sender: the plain-text part it makes of an HTML mail body, and the mails it sends for the ticket history,
    /// on the service's schema in the SQL Server stand-in, to the SMTP server of scripts/start-mail.sh.
    /// </summary>
    public sealed class MailingTests : IDisposable
    {
        private readonly string _run = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private SqlServerStandIn _database;
        private MailServers _servers;
        private IScanConfig _scanConfig;

        public void Dispose()
        {
            _servers?.Dispose();
            _database?.Dispose();
            if (Directory.Exists(_run))
                Directory.Delete(_run, true);
        }

        [Fact]
        public void ThePlainTextOfAnHtmlBodyLeavesOutHeadAndStyleBlocksOverSeveralLines()
        {
            const string html = "<html><head>\r\n<title>Notice</title>\r\n</head><body><style>\r\np { color: red; }\r\n</style><p>Your ticket is closed.</p></body></html>";

            Assert.Equal("Your ticket is closed.", Mailing.Mailing.RemoveHtmlTags(html));
        }

        [Fact]
        public void AClientWhoIsAnAgentInTheTicketsTeamIsNotMailedAboutTheTicketTheyOpened_ItsCcUserIs()
        {
            Start();
            int jane = User("jane@example.com"), bob = User("bob@example.com");
            Execute("INSERT INTO htblagents (userid, active) VALUES (@user, 1)", ("@user", jane));
            Execute("INSERT INTO htblTeams_Data (fk_team, fk_Teams, fk_agents, dataitemid) SELECT 1, 1, agentid, 1 FROM htblagents WHERE userid = @user", ("@user", jane));
            int ticket = Ticket(jane, 1);
            Execute("INSERT INTO htblticketuserrelation (ticketid, userid) VALUES (@ticket, @user)", ("@ticket", ticket), ("@user", bob));

            Send();

            Assert.Matches(@"(?m)^X-RcptTo: bob@example\.com\r?$", _servers.Received());
        }

        [Fact]
        public void AMailWhoseRecipientTheServerRejectsIsNotSentAgain_ItsHistoryRowEndsAsFailedWithOneNote()
        {
            // The SMTP server takes no address that is not plain ASCII.
            Start();
            int ticket = Ticket(User("jörg@example.com"), 1);

            Send();
            Send();

            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT ISNULL(emailstatus, 0) FROM htblHistory")));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM htblnotes WHERE ticketid = @ticket AND note LIKE 'Email send failed%'", ("@ticket", ticket))));
        }

        [Fact]
        public void AnAccountsMailsGoOutOverItsOwnProtocol_SmtpWhileTheDefaultAccountSendsOverEws()
        {
            Start(@"INSERT INTO htblemailaccounts (address, displayname, [Default], NoIncoming, NoOutgoing, ProtocolOutgoing, Enabled) VALUES ('exchange@example.com', 'Exchange', 1, 1, 1, 2, 1);
INSERT INTO htblemailaccounts (address, displayname, NoIncoming, ProtocolOutgoing, ServerOutgoing, ServerPortOutgoing, Enabled) VALUES ('helpdesk@example.com', 'Helpdesk', 1, 1, '127.0.0.1', @smtp, 1)");
            Ticket(User("jane@example.com"), 2);

            Send();

            Assert.Matches(@"(?m)^X-RcptTo: jane@example\.com\r?$", _servers.Received());
        }

        private void Send()
        {
            MailSender.ProcessHistory(_database.Connection, _scanConfig, Members.Stub<IFolderConnecter>(), Members.Stub<IDateTimeService>());
        }

        /// <summary>
        /// The stand-in, the mail servers and the mail configuration of this server with the given e-mail accounts (@smtp:
        /// the SMTP server's port); by default the helpdesk account (1), the default, that sends over SMTP.
        /// </summary>
        private void Start(string emailAccounts = @"INSERT INTO htblemailaccounts (address, displayname, [Default], NoIncoming, ProtocolOutgoing, ServerOutgoing, ServerPortOutgoing, Enabled)
VALUES ('helpdesk@example.com', 'Helpdesk', 1, 1, 1, '127.0.0.1', @smtp, 1)")
        {
            _database = new SqlServerStandIn().LoadSchema();
            int smtp = SqlServerStandIn.FreePort();
            _servers = new MailServers(_run, smtp, SqlServerStandIn.FreePort(), SqlServerStandIn.FreePort());
            Execute("INSERT INTO TsysasServer (server, enabled, serviceRunning, concurrentThreads, ipScanThreads) VALUES ('scan01', 1, 1, 6, 5)");
            Execute("UPDATE AsServers SET Mailserver = 1 WHERE Servername = 'scan01'");
            Execute(emailAccounts, ("@smtp", smtp));

            var members = new Dictionary<string, object> { ["get_ThisServer"] = "scan01", ["get_SqlRepository"] = new SqlRepository() };
            var scanConfig = (IScanConfig)new Members(members).GetTransparentProxy();
            var servers = new TsysASServersCache(scanConfig);
            var accounts = new HtblEmailAccountsCache(scanConfig, DB.Instance);
            var filters = new HtblEmailFiltersCache();
            var footers = new HtblFooterAttachmentsCache();
            var templates = new HtblEmailTemplateCache();
            servers.Update(_database.Connection);
            accounts.Update(_database.Connection);
            filters.Update(_database.Connection);
            footers.Update(_database.Connection);
            templates.Update(_database.Connection);
            members["get_TsysAsServersCache"] = servers;
            members["get_HtblEmailAccounts"] = accounts;
            members["get_HtblEmailFilters"] = filters;
            members["get_HtblFooterAttachements"] = footers;
            members["get_HtblEmailTemplates"] = templates;
            members["get_HtblAgentOptions"] = new HtblAgentOptionsCache();
            _scanConfig = scanConfig;
            MailConfig.UpdateConfig(_database.Connection, _scanConfig, Members.Stub<IFolderConnecter>(), Members.Stub<IDateTimeService>());
        }

        private int User(string email)
        {
            Execute("INSERT INTO htblusers (username, name, email) VALUES (@email, @email, @email)", ("@email", email));
            return Convert.ToInt32(Scalar("SELECT userid FROM htblusers WHERE email = @email", ("@email", email)));
        }

        /// <summary>A ticket of the user in the helpdesk team that the user opened as an agent, with its history row.</summary>
        private int Ticket(int user, int account)
        {
            Execute(@"INSERT INTO htblticket (date, fromuserid, subject, tickettypeid, priority, ticketstateid, sourceid, agentinitiated, teamid, AccountId)
VALUES (GETDATE(), @user, 'Printer jams', 1, 2, 2, 1, 1, 1, @account)", ("@user", user), ("@account", account));
            int ticket = Convert.ToInt32(Scalar("SELECT MAX(ticketid) FROM htblticket"));
            Execute(@"INSERT INTO htblnotes (date, note, ticketid, notetype, userid) VALUES (GETDATE(), 'It jams on page 2.', @ticket, 3, @user);
INSERT INTO Histories (TypeID, UserID, TicketID, NoteID, Date) VALUES (13, @user, @ticket, SCOPE_IDENTITY(), GETDATE())", ("@ticket", ticket), ("@user", user));
            return ticket;
        }

        private void Execute(string sql, params (string Name, object Value)[] parameters)
        {
            DB.Instance.ExecuteNonQuery(_database.Connection, sql, Array.ConvertAll(parameters, p => DB.Instance.NewDBParameter(p.Name, p.Value)));
        }

        private object Scalar(string sql, params (string Name, object Value)[] parameters)
        {
            return DB.Instance.ExecuteScalar(_database.Connection, sql, Array.ConvertAll(parameters, p => DB.Instance.NewDBParameter(p.Name, p.Value)));
        }
    }
}
