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
            // The script says so once Dovecot's auth service answers the mailbox user's lookup.
            var ready = new ManualResetEventSlim();
            _script.OutputDataReceived += (sender, e) => { if (e.Data != null && e.Data.StartsWith("mail servers:")) ready.Set(); };
            _script.BeginOutputReadLine();
            if (!ready.Wait(60000) || !SpinWait.SpinUntil(() => new[] { smtp, imap, pop3 }.All(Listens), 30000))
            {
                var log = Log();
                Dispose();
                throw new InvalidOperationException("The mail servers did not start: " + log);
            }
        }

        /// <summary>
        /// Delivers a plain-text mail (with a text file attached when one is named) into the mailbox with Dovecot's LDA,
        /// as README shows; a temporary failure (EX_TEMPFAIL, 75) is tried again, as a mail transfer agent does.
        /// </summary>
        public void Deliver(string from, string subject, string body, string attachment = null, string content = null)
        {
            var mail = $"From: {from}\r\nTo: helpdesk@example.com\r\nSubject: {subject}\r\nMessage-ID: <{Guid.NewGuid()}@example.com>\r\n\r\n{body}\r\n";
            if (attachment != null)
                mail = $"From: {from}\r\nTo: helpdesk@example.com\r\nSubject: {subject}\r\nMessage-ID: <{Guid.NewGuid()}@example.com>\r\nMIME-Version: 1.0\r\n" +
                       $"Content-Type: multipart/mixed; boundary=\"part\"\r\n\r\n--part\r\nContent-Type: text/plain\r\n\r\n{body}\r\n--part\r\n" +
                       $"Content-Type: text/plain; name=\"{attachment}\"\r\nContent-Disposition: attachment; filename=\"{attachment}\"\r\n\r\n{content}\r\n--part--\r\n";
            for (var attempt = 1; ; attempt++)
            {
                var lda = new ProcessStartInfo("/usr/lib/dovecot/dovecot-lda", $"-c \"{Path.Combine(_run, "dovecot.conf")}\" -d helpdesk -f {from}")
                    { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardError = true };
                using (var process = Process.Start(lda))
                {
                    var error = process.StandardError.ReadToEndAsync();
                    process.StandardInput.Write(mail);
                    process.StandardInput.Close();
                    process.WaitForExit();
                    if (process.ExitCode == 0)
                        return;
                    if (process.ExitCode != 75 || attempt == 5)
                        throw new InvalidOperationException($"dovecot-lda failed with {process.ExitCode} ({attempt} tries): {error.Result}\n{Log()}");
                }
                Thread.Sleep(2000);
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
