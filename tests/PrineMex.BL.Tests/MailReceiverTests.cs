using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text.RegularExpressions;
using PrineMex.BL.Mailing;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using Ralvorix.Scanning;
using Rebex.Mail;
using Rebex.Mime.Headers;
using Xunit;

namespace PrineMex.BL.Tests
{
    /// <summary>
    /// The mail-to-ticket job of the mail polling thread, on the service's schema in the SQL Server stand-in.
    /// </summary>
    public sealed class MailReceiverTests : IDisposable
    {
        private readonly Process _server;
        private readonly IDbConnection _conn;
        private readonly string _database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public MailReceiverTests()
        {
            string root = Root();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _server = Process.Start(new ProcessStartInfo("dotnet", $"\"{Path.Combine(root, "stubs/SqlServer/bin/Debug/SqlServer.dll")}\" --port {port} --database \"{_database}\"")
                { UseShellExecute = false, RedirectStandardOutput = true });
            _server.StandardOutput.ReadLine();

            DB.Instance.IsSqlServer = true;
            DB.Instance.ConnectionString = $"Data Source=127.0.0.1,{port};Initial Catalog=ralvorix;User ID=sa;Password=x";
            _conn = DB.Instance.NewDbConnection(DB.Instance.ConnectionString);
            DB.Instance.OpenConn(_conn);
            foreach (string file in Directory.GetFiles(Path.Combine(root, "src/PrineMex.Implementation/Resources"), "*.sql"))
                foreach (string batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    if (batch.Trim().Length > 0)
                        DB.Instance.ExecuteNonQuery(_conn, batch);
            MailConfig.TicketIdPrefix = "TCK";
        }

        private static string Root([CallerFilePath] string file = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "../.."));
        }

        public void Dispose()
        {
            _conn.Dispose();
            _server.Kill();
            _server.WaitForExit();
            foreach (string file in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(_database) + "*"))
                File.Delete(file);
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
            Assert.Contains("Ticket " + ticketId + " created", output);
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

        private EmailAction Receive(MailMessage mail, out string output)
        {
            var account = new MailConfig.EmailAccount { AccountId = 1, Address = "helpdesk@example.com" };
            return MailReceiver.ProcessMail(mail, account, _conn, Stub<IScanConfig>(), Stub<IFolderConnecter>(), Stub<IDateTimeService>(), out output);
        }

        private static MailMessage Mail(string from, string subject, string body)
        {
            var mail = new MailMessage { Subject = subject, BodyText = body };
            mail.From.Add(new MailAddress(from));
            mail.To.Add(new MailAddress("helpdesk@example.com"));
            return mail;
        }

        private int Int(string sql)
        {
            return Convert.ToInt32(DB.Instance.ExecuteScalar(_conn, sql));
        }

        /// <summary>An implementation of T whose members do nothing: each answers the current time or its type's default.</summary>
        private static T Stub<T>() where T : class
        {
            return (T)new Nothing(typeof(T)).GetTransparentProxy();
        }

        private sealed class Nothing : RealProxy
        {
            public Nothing(Type type) : base(type)
            {
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                object result = type == typeof(DateTime) ? DateTime.UtcNow : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
