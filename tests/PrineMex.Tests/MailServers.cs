using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using PrineMex.Implementation.Tests;

namespace PrineMex.Tests
{
    /// <summary>
    /// The mail servers of scripts/start-mail.sh on the given ports, with the mailbox user "helpdesk" (password
    /// "helpdesk") and its own run directory.
    /// </summary>
    public sealed class MailServers : IDisposable
    {
        private readonly Process _script;
        private readonly string _run;

        public MailServers(string run, int smtp, int imap, int pop3)
        {
            _run = run;
            var start = new ProcessStartInfo("bash", $"\"{Path.Combine(SqlServerStandIn.Root, "scripts/start-mail.sh")}\"") { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["SMTP_PORT"] = smtp.ToString();
            start.EnvironmentVariables["IMAP_PORT"] = imap.ToString();
            start.EnvironmentVariables["POP3_PORT"] = pop3.ToString();
            start.EnvironmentVariables["MAIL_RUN_DIR"] = run;
            _script = Process.Start(start);
            _script.OutputDataReceived += (sender, e) => { };
            _script.BeginOutputReadLine();
            if (!SpinWait.SpinUntil(() => new[] { smtp, imap, pop3 }.All(Listens), 30000))
                throw new InvalidOperationException("The mail servers did not start: " + Log());
        }

        /// <summary>Delivers a plain-text mail into the mailbox with Dovecot's LDA, as README shows.</summary>
        public void Deliver(string from, string subject, string body)
        {
            var lda = new ProcessStartInfo("/usr/lib/dovecot/dovecot-lda", $"-c \"{Path.Combine(_run, "dovecot.conf")}\" -d helpdesk -f {from}")
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardError = true };
            using (var process = Process.Start(lda))
            {
                var error = process.StandardError.ReadToEndAsync();
                process.StandardInput.Write($"From: {from}\r\nTo: helpdesk@example.com\r\nSubject: {subject}\r\nMessage-ID: <{Guid.NewGuid()}@example.com>\r\n\r\n{body}\r\n");
                process.StandardInput.Close();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException($"dovecot-lda failed with {process.ExitCode}: {error.Result}\n{Log()}");
            }
        }

        /// <summary>Dovecot's log in the run directory.</summary>
        private string Log()
        {
            var log = Path.Combine(_run, "dovecot.log");
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }

        /// <summary>The mails the SMTP server took, one after another.</summary>
        public string Received()
        {
            return string.Concat(new[] { "new", "cur" }.SelectMany(folder => Directory.GetFiles(Path.Combine(_run, "mail/smtp", folder))).Select(File.ReadAllText));
        }

        public void Dispose()
        {
            // SIGTERM lets the script stop both servers.
            Process.Start("kill", "-TERM " + _script.Id).WaitForExit();
            if (!_script.WaitForExit(10000))
                _script.Kill();
        }

        private static bool Listens(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
