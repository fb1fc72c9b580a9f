// Stands in for Rebex.Net.SshSession (Rebex components, paid): what the server said of itself on connect.
namespace Rebex.Net
{
    public class SshSession
    {
        internal SshSession(string serverIdentification)
        {
            ServerIdentification = serverIdentification;
        }

        /// <summary>The server's identification line, e.g. "SSH-2.0-OpenSSH_9.2".</summary>
        public string ServerIdentification { get; }
    }
}
