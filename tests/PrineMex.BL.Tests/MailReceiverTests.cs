using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using PrineMex.BL.Mailing;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using Ralvorix.Scanning;
using Rebex.Mail;
using Rebex.Mime.Headers;
using PrineMex.Implementation.Tests;
using Xunit;

namespace PrineMex.BL.Tests
{
    /// <summary>
    /// The mail-to-ticket job of the mail polling thread, on the service's schema in the SQL Server stand-in.
    /// </summary>
    public sealed class MailReceiverTests : IDisposable
    {
        private readonly SqlServerStandIn _database = new SqlServerStandIn().LoadSchema();
        private readonly IDbConnection _conn;

        public MailReceiverTests()
        {
            _conn = _database.Connection;
            MailConfig.TicketIdPrefix = "TCK";
        }

        public void Dispose()
        {
            Config("CanNotAddClient", false);
            Config("AddNewClient", (int)MailConfig.EmailAccount.AddNewClientType.yes);
            Config("DefaultAccount", null);
            MailConfig.SpecialRules = null;
            Queue().Clear();
            _database.Dispose();
        }

        [Fact]
        public void ANewMailBecomesATicketOfItsSenderWithTheBodyAsCreationNote()
        {
            EmailAction action = Receive(Mail("jane@example.com", "Printer jams", "It jams on page 2."), out string output);

            Assert.Equal(EmailAction.Archive, action);
            int userId = Int("SELECT userid FROM nt_users WHERE email1 = 'jane@example.com'");
            Assert.Equal(userId, Int("SELECT fromUserId FROM nt_tickets WHERE subject = 'Printer jams'"));
            int ticketId = Int("SELECT ticketid FROM nt_tickets");
            Assert.Equal("It jams on page 2.", DB.Instance.ExecuteScalar(_conn, "SELECT note FROM nt_notes WHERE ticketid = " + ticketId + " AND type = 3"));
            Assert.Equal("It jams on page 2.", DB.Instance.ExecuteScalar(_conn, "SELECT Body FROM nt_tickets WHERE ticketid = " + ticketId));
            Assert.Contains("Ticket " + ticketId + " created", output);
        }

        [Fact]
        public void ANewTicketPointsAtItsCreationHistory_ChangedLastByItsSender()
        {
            Receive(Mail("jane@example.com", "Printer jams", "It jams on page 2."), out _);

            int ticketId = Int("SELECT ticketid FROM nt_tickets");
            Assert.Equal(Int("SELECT MAX(HistoryID) FROM Histories WHERE TicketID = " + ticketId), Int("SELECT lastmodified FROM nt_tickets"));
            Assert.Equal(Int("SELECT userid FROM nt_users WHERE email1 = 'jane@example.com'"), Int("SELECT userid_modified FROM nt_tickets"));
        }

        [Fact]
        public void ANewSenderFromAClientsMailDomainBecomesAContactOfThatClient()
        {
            DB.Instance.ExecuteNonQuery(_conn, "INSERT INTO nt_clients (clientid, clientuserid, ClientName, ticket2contact) VALUES (7, 42, 'Acme', 'Jim')");
            DB.Instance.ExecuteNonQuery(_conn, "INSERT INTO nt_clientdomains (clientid, domainname) VALUES (7, 'acme.com')");

            Receive(Mail("jane@acme.com", "Printer jams", "It jams on page 2."), out _);

            Assert.Equal(42, DB.Instance.ExecuteScalar(_conn, "SELECT ClientUserId FROM nt_users WHERE email1 = 'jane@acme.com'"));
        }

        [Fact]
        public void AReplyNamingTheTicketIsANoteOnIt_FromAnotherSenderANewTicket()
        {
            Receive(Mail("jane@example.com", "Printer jams", "It jams on page 2."), out _);
            int ticketId = Int("SELECT ticketid FROM nt_tickets");

            Assert.Equal(EmailAction.Archive, Receive(Mail("jane@example.com", "RE: [TCK#" + ticketId + "] Printer jams", "Still jams."), out _));
            Assert.Equal("Still jams.", DB.Instance.ExecuteScalar(_conn, "SELECT note FROM nt_notes WHERE ticketid = " + ticketId + " AND type = 1"));
            Assert.Equal(1, Int("SELECT COUNT(*) FROM nt_tickets"));

            Receive(Mail("bob@example.com", "RE: [TCK#" + ticketId + "] Printer jams", "Mine too."), out _);
            Assert.Equal(1, Int("SELECT COUNT(*) FROM nt_tickets WHERE IsPiggyBacker = 1"));
        }

        [Fact]
        public void EachUnknownSenderOfAMailThatMayNotBecomeAClientGetsARefusalOfItsOwn()
        {
            Config("CanNotAddClient", true);
            Config("AddNewClient", (int)MailConfig.EmailAccount.AddNewClientType.onlyForDomains);
            Config("DefaultAccount", new MailConfig.EmailAccount { AccountId = 1, Address = "helpdesk@example.com", UsernameOutgoing = "helpdesk", ServerOutgoing = "127.0.0.1", ServerPortOutgoing = SqlServerStandIn.FreePort() });
            MailMessage mail = Mail("jane@example.com", "Printer jams", "It jams on page 2.");
            mail.From.Add(new MailAddress("bob@example.com"));

            Assert.Equal(EmailAction.Ignore, Receive(mail, out _));
            // No SMTP server answers on the account's port, so the replies stay queued.
            Assert.Equal(new[] { "jane@example.com", "bob@example.com" }, Queue().Cast<MailSenderClass>().Select(n => string.Join(", ", n.MailMessage.To.Select(a => a.Address))));
        }

        [Fact]
        public void ARuleThatAddsATaskGivesTheNewTicketOneEventOfTheTaskType_WithItsAgents()
        {
            DB.Instance.ExecuteNonQuery(_conn, "INSERT INTO config_email (config_email_userid, config_email_agentid) VALUES (2, 5), (2, 6)");
            DB.Instance.ExecuteNonQuery(_conn, "INSERT INTO config_tasktype (config_tasktype_id, config_email_userid, title, startDateOffset, durationMinutes) VALUES (3, 2, 'Call back', 60, 30)");
            DB.Instance.ExecuteNonQuery(_conn, "INSERT INTO config_tasktype_agents (config_tasktype_id, config_email_userid, config_email_agentid) VALUES (3, 2, 5), (3, 2, 6)");
            var rule = new MailConfig.SpecialRule { RuleId = 1 };
            rule.Add(new MailConfig.SpecialRuleCondition(MailConfig.SpecialRuleCondition.SpecialRuleConditionType.Subject, MailConfig.SpecialRuleCondition.SpecialRuleConditionComparator.Equal, "Printer jams"));
            rule.Add(new MailConfig.SpecialRuleAction(MailConfig.SpecialRuleAction.SpecialRuleActionType.AddTask, 3));
            MailConfig.SpecialRules = new[] { rule };

            Receive(Mail("jane@example.com", "Printer jams", "It jams on page 2."), out _);

            int ticketId = Int("SELECT ticketid FROM nt_tickets");
            Assert.Equal("Call back[" + ticketId + "]", DB.Instance.ExecuteScalar(_conn, "SELECT Title FROM nt_tickets_events"));
            Assert.Equal(1, Int("SELECT COUNT(*) FROM nt_tickets_events"));
            Assert.Equal(new[] { 5, 6 }, DB.Instance.ExecuteDataset(_conn, "SELECT agentid FROM nt_agents_events ORDER BY agentid").Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])));
        }

        private EmailAction Receive(MailMessage mail, out string output)
        {
            var account = new MailConfig.EmailAccount { AccountId = 1, Address = "helpdesk@example.com" };
            return MailReceiver.ProcessMail(mail, account, _conn, Members.Stub<IScanConfig>(), Members.Stub<IFolderConnecter>(), Members.Stub<IDateTimeService>(), out output);
        }

        private static MailMessage Mail(string from, string subject, string body)
        {
            var mail = new MailMessage { Subject = subject, BodyText = body };
            mail.From.Add(new MailAddress(from));
            mail.To.Add(new MailAddress("helpdesk@example.com"));
            return mail;
        }

        /// <summary>Sets a mail setting as the mail polling thread reads it from the database.</summary>
        private static void Config(string name, object value)
        {
            typeof(MailConfig).GetProperty(name).SetValue(null, value);
        }

        /// <summary>The mails queued for sending.</summary>
        private static IList Queue()
        {
            return (IList)typeof(MailSender).GetField("MailList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        private int Int(string sql)
        {
            return Convert.ToInt32(DB.Instance.ExecuteScalar(_conn, sql));
        }
    }
}
