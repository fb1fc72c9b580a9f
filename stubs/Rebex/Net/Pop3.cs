// Stands in for Rebex.Net.Pop3 (Rebex components, paid): a POP3 client, handing on to MailKit's Pop3Client.
using System;
using System.IO;
using System.Net.Sockets;
using MailKit;
using MailKit.Net.Pop3;
using MailKit.Security;
using Rebex.Mail;

namespace Rebex.Net
{
    public class Pop3 : IDisposable
    {
        private Pop3Client _client;

        public ILogWriter LogWriter { get; set; }

        public MailClientSettings Settings { get; } = new MailClientSettings();

        /// <summary>Milliseconds for each network operation.</summary>
        public int Timeout { get; set; } = 60000;

        public void Connect(string serverName, int serverPort, SslMode security)
        {
            Disconnect();
            var client = LogWriter == null ? new Pop3Client() : new Pop3Client(new ProtocolLogWriter(LogWriter, this));
            client.Timeout = Timeout;
            _client = client;
            Run(() => client.Connect(serverName, serverPort, security == SslMode.Implicit ? SecureSocketOptions.SslOnConnect
                : security == SslMode.Explicit ? SecureSocketOptions.StartTls : SecureSocketOptions.None));
        }

        public void Login(string userName, string password)
        {
            Run(() => Connected().Authenticate(userName ?? string.Empty, password ?? string.Empty));
        }

        public Pop3MessageCollection GetMessageList(Pop3ListFields fields)
        {
            return Run(() =>
            {
                var client = Connected();
                var result = new Pop3MessageCollection();
                var count = client.Count;
                var uids = (fields & Pop3ListFields.UniqueId) != 0 && (client.Capabilities & Pop3Capabilities.UIDL) != 0 ? client.GetMessageUids() : null;
                for (var i = 0; i < count; i++)
                    result.Add(new Pop3MessageInfo(i + 1, uids?[i]));
                return result;
            });
        }

        public MailMessage GetMailMessage(int sequenceNumber)
        {
            return Run(() => MailMessage.FromMimeMessage(Connected().GetMessage(sequenceNumber - 1)));
        }

        /// <summary>Marks the message for deletion; the server removes it when Disconnect says QUIT.</summary>
        public void Delete(int sequenceNumber)
        {
            Run(() => Connected().DeleteMessage(sequenceNumber - 1));
        }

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

        private Pop3Client Connected()
        {
            if (_client == null || !_client.IsConnected)
                throw new Pop3Exception("Not connected to the server.", null);
            return _client;
        }

        private static void Run(Action action)
        {
            Run(() =>
            {
                action();
                return true;
            });
        }

        private static T Run<T>(Func<T> func)
        {
            try
            {
                return func();
            }
            catch (Pop3Exception)
            {
                throw;
            }
            catch (SslHandshakeException ex)
            {
                throw new TlsException(ex.Message, ex);
            }
            catch (Exception ex) when (ex is Pop3CommandException || ex is Pop3ProtocolException || ex is AuthenticationException || ex is SocketException
                || ex is IOException || ex is TimeoutException || ex is ServiceNotConnectedException || ex is ServiceNotAuthenticatedException
                || ex is InvalidOperationException || ex is ArgumentException || ex is OperationCanceledException || ex is FormatException)
            {
                throw new Pop3Exception(ex.Message, ex);
            }
        }
    }
}
