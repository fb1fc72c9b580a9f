// Stands in for Rebex.Net.Ews (Rebex components, paid): an Exchange Web Services client. No EWS client is served,
// so it behaves as when the server cannot be reached: Connect fails, and every mailbox call fails as not connected.
using System;
using System.Net.Sockets;
using Rebex.Mail;

namespace Rebex.Net
{
    public class Ews : IDisposable
    {
        public ILogWriter LogWriter { get; set; }

        /// <summary>Milliseconds for each network operation.</summary>
        public int Timeout { get; set; } = 60000;

        public void Connect(string serverName)
        {
            LogWriter?.Write(LogLevel.Error, GetType(), GetHashCode(), "Info", "Cannot reach the EWS server " + serverName + ".");
            throw new EwsException("Unable to connect to the remote server " + serverName + ".",
                new SocketException((int)SocketError.HostUnreachable));
        }

        public void Login(string userName, string password)
        {
            throw NotConnected();
        }

        public void SendMessage(MailMessage message)
        {
            throw NotConnected();
        }

        public void SendMessage(string from, string to, string subject, string body)
        {
            throw NotConnected();
        }

        public EwsFolderInfo FindFolder(EwsFolderId parentId, string folderName)
        {
            throw NotConnected();
        }

        public bool FolderExists(EwsFolderId folderId)
        {
            throw NotConnected();
        }

        public EwsFolderId CreateFolder(EwsFolderId parentId, string folderName)
        {
            throw NotConnected();
        }

        public EwsMessageCollection GetMessageList(EwsFolderId folderId, EwsPageView pageView)
        {
            throw NotConnected();
        }

        public MailMessage GetMailMessage(EwsItemId id)
        {
            throw NotConnected();
        }

        public void MoveItem(EwsItemId id, EwsFolderId targetFolderId)
        {
            throw NotConnected();
        }

        public void DeleteItem(EwsItemId id)
        {
            throw NotConnected();
        }

        /// <summary>There is never a connection to close.</summary>
        public void Disconnect()
        {
        }

        public void Dispose()
        {
        }

        private static EwsException NotConnected()
        {
            return new EwsException("Not connected to the server.", null);
        }
    }
}
