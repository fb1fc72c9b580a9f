// Stands in for Rebex.Net.Imap (Rebex components, paid): an IMAP client, handing on to MailKit's ImapClient.
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using Rebex.Mail;
using Rebex.Mime.Headers;

namespace Rebex.Net
{
    public class Imap : IDisposable
    {
        private ImapClient _client;
        private IMailFolder _selected;

        public ILogWriter LogWriter { get; set; }

        public MailClientSettings Settings { get; } = new MailClientSettings();

        /// <summary>Milliseconds for each network operation.</summary>
        public int Timeout { get; set; } = 60000;

        public void Connect(string serverName, int serverPort, SslMode security)
        {
            Disconnect();
            var client = LogWriter == null ? new ImapClient() : new ImapClient(new ProtocolLogWriter(LogWriter, this));
            client.Timeout = Timeout;
            _client = client;
            Run(() => client.Connect(serverName, serverPort, security == SslMode.Implicit ? SecureSocketOptions.SslOnConnect
                : security == SslMode.Explicit ? SecureSocketOptions.StartTls : SecureSocketOptions.None));
        }

        public void Login(string userName, string password)
        {
            Run(() => Connected().Authenticate(userName ?? string.Empty, password ?? string.Empty));
        }

        public bool FolderExists(string folderName)
        {
            return Run(() => Find(folderName) != null);
        }

        public void CreateFolder(string folderName)
        {
            Run(() => Connected().GetFolder(Connected().PersonalNamespaces[0]).Create(folderName, true));
        }

        /// <summary>Opens the folder read-write; later message calls work on it.</summary>
        public void SelectFolder(string folderName)
        {
            Run(() =>
            {
                var folder = Find(folderName) ?? throw new ImapException("Folder '" + folderName + "' not found.", null, ImapExceptionStatus.ProtocolError);
                folder.Open(FolderAccess.ReadWrite);
                _selected = folder;
            });
        }

        public ImapMessageCollection Search(ImapSearchParameter criteria)
        {
            return Run(() =>
            {
                var folder = Selected();
                var uids = folder.Search(criteria.Query);
                var result = new ImapMessageCollection();
                if (uids.Count == 0)
                    return result;
                foreach (var summary in folder.Fetch(uids, MessageSummaryItems.UniqueId | MessageSummaryItems.Envelope | MessageSummaryItems.BodyStructure))
                {
                    var from = new MailAddressCollection();
                    foreach (var mailbox in summary.Envelope?.From?.Mailboxes ?? Enumerable.Empty<MimeKit.MailboxAddress>())
                        from.Add(new MailAddress(mailbox.Address, mailbox.Name));
                    result.Add(new ImapMessageInfo(summary.UniqueId.Id.ToString(), summary.Envelope?.Subject, from, summary.Attachments?.Any() == true));
                }
                return result;
            });
        }

        public MailMessage GetMailMessage(string uniqueId)
        {
            return Run(() => MailMessage.FromMimeMessage(Selected().GetMessage(Uid(uniqueId))));
        }

        public void CopyMessage(string uniqueId, string targetFolder)
        {
            Run(() =>
            {
                var target = Find(targetFolder) ?? throw new ImapException("Folder '" + targetFolder + "' not found.", null, ImapExceptionStatus.ProtocolError);
                Selected().CopyTo(Uid(uniqueId), target);
            });
        }

        /// <summary>Flags the message Deleted; Purge removes it.</summary>
        public void DeleteMessage(string uniqueId)
        {
            Run(() => Selected().Store(Uid(uniqueId), new StoreFlagsRequest(StoreAction.Add, MessageFlags.Deleted) { Silent = true }));
        }

        /// <summary>Removes the messages flagged Deleted from the selected folder.</summary>
        public void Purge()
        {
            Run(() => Selected().Expunge());
        }

        public void Disconnect()
        {
            var client = _client;
            _client = null;
            _selected = null;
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

        private IMailFolder Find(string folderName)
        {
            var client = Connected();
            if (string.Equals(folderName, "INBOX", StringComparison.OrdinalIgnoreCase))
                return client.Inbox;
            try
            {
                return client.GetFolder(folderName);
            }
            catch (FolderNotFoundException)
            {
                return null;
            }
        }

        private ImapClient Connected()
        {
            if (_client == null || !_client.IsConnected)
                throw new ImapException("Not connected to the server.", null, ImapExceptionStatus.ConnectionClosed);
            return _client;
        }

        private IMailFolder Selected()
        {
            Connected();
            return _selected ?? throw new ImapException("No folder is selected.", null, ImapExceptionStatus.ProtocolError);
        }

        private static UniqueId Uid(string uniqueId)
        {
            return new UniqueId(uint.Parse(uniqueId));
        }

        private static void Run(Action action)
        {
            Run(() =>
            {
                action();
                return true;
            });
        }

        /// <summary>Runs a MailKit call and turns its failures into ImapException with a status.</summary>
        private static T Run<T>(Func<T> func)
        {
            try
            {
                return func();
            }
            catch (ImapException)
            {
                throw;
            }
            catch (SslHandshakeException ex)
            {
                throw new TlsException(ex.Message, ex);
            }
            catch (Exception ex) when (ex is ImapCommandException || ex is AuthenticationException || ex is FolderNotFoundException || ex is ImapProtocolException)
            {
                throw new ImapException(ex.Message, ex, ImapExceptionStatus.ProtocolError);
            }
            catch (SocketException ex)
            {
                throw new ImapException(ex.Message, ex, ImapExceptionStatus.ConnectFailure);
            }
            catch (TimeoutException ex)
            {
                throw new ImapException(ex.Message, ex, ImapExceptionStatus.Timeout);
            }
            catch (IOException ex)
            {
                throw new ImapException(ex.Message, ex, ImapExceptionStatus.ReceiveFailure);
            }
            catch (Exception ex) when (ex is ServiceNotConnectedException || ex is ServiceNotAuthenticatedException || ex is InvalidOperationException
                || ex is FormatException || ex is ArgumentException || ex is OperationCanceledException)
            {
                throw new ImapException(ex.Message, ex, ImapExceptionStatus.UnclassifiableError);
            }
        }
    }
}
