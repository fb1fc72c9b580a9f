using System.Net;
using PrineMex.Utilities.Logging;

namespace PrineMex.Utilities.HttpClient
{
    /// <summary>
    /// Creates HTTP clients and web proxies that follow the scan server's proxy settings; the log
    /// section names where the client's traffic is logged.
    /// </summary>
    public interface IHttpClientFactory
    {
        IHttpClient CreateClient(LogSection? logSection = null);

        /// <summary>
        /// Null settings mean the scan server's own proxy settings; the result is null when no proxy
        /// is to be used.
        /// </summary>
        IWebProxy CreateWebProxy(ClientProxySettings proxySettings, LogSection? logSection = null);
    }
}
