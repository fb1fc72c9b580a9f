using System.Net.NetworkInformation;

namespace LS
{
    /// <summary>
    /// Facts about the web server's network.
    /// </summary>
    public static class NetUtil
    {
        /// <summary>
        /// Whether the web server is a member of a domain.
        /// </summary>
        public static bool IsInDomain()
        {
            return !string.IsNullOrEmpty(IPGlobalProperties.GetIPGlobalProperties().DomainName);
        }
    }
}
