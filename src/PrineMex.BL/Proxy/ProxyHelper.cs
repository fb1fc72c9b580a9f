/*
 * Static entry point for proxy setup that forwards each call to a replaceable IProxyHelperProxy
 * instance, which is a ProxyHelperProxy by default.
 */
using System.Net;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.BL.Proxy
{
    public static class ProxyHelper
    {
        /// <summary>
        /// Public and writable, so assigning another implementation changes what every later call
        /// through this class does.
        /// </summary>
        public static IProxyHelperProxy Proxy = new ProxyHelperProxy();

        public static void InitProxyForRequest(HttpWebRequest req, ITsysASServersCachedRow server,
            IPasswordEncoder passwordEncoder)
        {
            Proxy.InitProxyForRequest(req, server, passwordEncoder);
        }

        public static ClientProxySettings GetProxySettings(ITsysASServersCachedRow server,
            IPasswordEncoder passwordEncoder)
        {
            return Proxy.GetProxySettings(server, passwordEncoder);
        }
    }
}
