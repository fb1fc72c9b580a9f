// Stands in for Rebex.Net.Smtp (Rebex components, paid): an SMTP client, handing on to MailKit's SmtpClient.
using System;
using System.IO;
using System.Net.Sockets;
using MailKit;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using Rebex.Mail;

namespace Rebex.Net
{
    public class Smtp : IDisposable
    {
        private SmtpClient _client;

        public ILogWriter LogWriter { get; set; }

        /// <summary>Extensions the client may use; without StartTLS a plain connection stays plain.</summary>
        public SmtpExtensions EnabledExtensions { get; set; } = SmtpExtensions.All;

        /// <summary>Milliseconds for each network operation.</summary>
        public int Timeout { get; set; } = 60000;

        public void Connect(string serverName, int serverPort, SslMode security)
        {
            Disconnect();
            var client = LogWriter == null ? new SmtpClient() : new SmtpClient(new ProtocolLogWriter(LogWriter, this));
            client.Timeout = Timeout;
            _client = client;
            Run(() => client.Connect(serverName, serverPort, SecurityOptions(security)));
            if ((EnabledExtensions & SmtpExtensions.Pipelining) == 0)
                client.Capabilities &= ~SmtpCapabilities.Pipelining;
            if ((EnabledExtensions & SmtpExtensions.EightBitMime) == 0)
                client.Capabilities &= ~SmtpCapabilities.EightBitMime;
            if ((EnabledExtensions & SmtpExtensions.DSN) == 0)
                client.Capabilities &= ~SmtpCapabilities.Dsn;
            if ((EnabledExtensions & SmtpExtensions.Chunking) == 0)
                client.Capabilities &= ~SmtpCapabilities.Chunking;
            if ((EnabledExtensions & SmtpExtensions.BinaryMime) == 0)
                client.Capabilities &= ~SmtpCapabilities.BinaryMime;
            if ((EnabledExtensions & SmtpExtensions.Size) == 0)
                client.Capabilities &= ~SmtpCapabilities.Size;
            RemoveMechanism(SmtpExtensions.AuthLogin, "LOGIN");
            RemoveMechanism(SmtpExtensions.AuthPlain, "PLAIN");
            RemoveMechanism(SmtpExtensions.AuthCramMD5, "CRAM-MD5");
            RemoveMechanism(SmtpExtensions.AuthNtlm, "NTLM");
            RemoveMechanism(SmtpExtensions.AuthGssApi, "GSSAPI");
            RemoveMechanism(SmtpExtensions.AuthXOAuth2, "XOAUTH2");
        }

        public void Login(string userName, string password)
        {
            Run(() => Connected().Authenticate(userName ?? string.Empty, password ?? string.Empty));
        }

        public void Send(MailMessage message)
        {
            var mime = message.ToMimeMessage();
            Run(() => Connected().Send(mime));
        }

        /// <summary>Sends a plain-text mail.</summary>
        public void Send(string from, string to, string subject, string body)
        {
            var mime = new MimeMessage();
            mime.From.Add(MailboxAddress.Parse(from));
            mime.To.AddRange(InternetAddressList.Parse(to));
            mime.Subject = subject ?? string.Empty;
            mime.Body = new TextPart("plain") { Text = body ?? string.Empty };
            Run(() => Connected().Send(mime));
        }

        /// <summary>Says QUIT when connected; does nothing otherwise.</summary>
        public void Disconnect()
        {
            var client = _client;
            _client = null;
            if (client == null)
                return;
            try
            {
                if (client.IsConnected)
                    client.Disconnect(true);
            }
            catch (Exception)
            {
                // The connection is dropped either way.
            }
            finally
            {
                client.Dispose();
            }
        }

        public void Dispose()
        {
            Disconnect();
        }

        private SecureSocketOptions SecurityOptions(SslMode security)
        {
            switch (security)
            {
                case SslMode.Implicit:
                    return SecureSocketOptions.SslOnConnect;
                case SslMode.Explicit:
                    return SecureSocketOptions.StartTls;
                default:
                    return (EnabledExtensions & SmtpExtensions.StartTLS) != 0 ? SecureSocketOptions.StartTlsWhenAvailable : SecureSocketOptions.None;
            }
        }

        private void RemoveMechanism(SmtpExtensions extension, string mechanism)
        {
            if ((EnabledExtensions & extension) == 0)
                _client.AuthenticationMechanisms.Remove(mechanism);
        }

        private SmtpClient Connected()
        {
            if (_client == null || !_client.IsConnected)
                throw new SmtpException("Not connected to the server.", null, null);
            return _client;
        }

        /// <summary>Runs a MailKit call and turns its failures into the errors the callers catch.</summary>
        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (SmtpException)
            {
                throw;
            }
            catch (SslHandshakeException ex)
            {
                throw new TlsException(ex.Message, ex);
            }
            catch (AuthenticationException ex)
            {
                throw new SmtpException(ex.Message, new SmtpResponse(535, ex.Message), ex);
            }
            catch (SmtpCommandException ex) when (ex.ErrorCode == SmtpErrorCode.RecipientNotAccepted)
            {
                var address = ex.Mailbox?.Address ?? string.Empty;
                throw new SmtpException("MAIL RCPT command failed: " + ex.Message, new SmtpResponse((int)ex.StatusCode, ex.Message), ex,
                    new SmtpRejectedRecipient(address, ex.Message));
            }
            catch (SmtpCommandException ex)
            {
                throw new SmtpException(ex.Message, new SmtpResponse((int)ex.StatusCode, ex.Message), ex);
            }
            catch (NotSupportedException ex) when (ex.Message.IndexOf("STARTTLS", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                throw new SmtpException(@"Server does not support encryption using ""STARTTLS""", null, ex);
            }
            catch (TimeoutException ex)
            {
                throw new SmtpException("Timeout exceeded.", null, ex);
            }
            catch (Exception ex) when (ex is SocketException || ex is IOException || ex is SmtpProtocolException || ex is ServiceNotConnectedException
                || ex is ServiceNotAuthenticatedException || ex is OperationCanceledException || ex is InvalidOperationException
                || ex is ArgumentException || ex is ParseException)
            {
                throw new SmtpException(ex.Message, null, ex);
            }
        }
    }
}
