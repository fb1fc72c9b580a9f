/*
 * Read-only proxy and integer timeout that warranty scrapers expose.
 */
using System.Net;

namespace PrineMex.WarrantyScanning
{
    public interface IHasProxySettings
    {
        IWebProxy Proxy { get; }
        int TimeOut { get; }
    }
}
