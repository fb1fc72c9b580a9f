using System.Net;

namespace LS.Utility
{
    /// <summary>
    /// Settings of the web console's own outgoing HTTPS requests (news feed, update check).
    /// </summary>
    public static class ConnectionSettings
    {
        /// <summary>
        /// Lets outgoing requests use TLS 1.2 (and 1.1) besides the framework's defaults.
        /// </summary>
        public static void CheckAndEnableTlsSslForOutgoingConnections()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;
        }
    }
}
