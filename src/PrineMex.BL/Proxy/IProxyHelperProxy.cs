/*
 * Contract for applying a server's proxy settings to an outgoing HttpWebRequest, or returning them
 * as ClientProxySettings, with a password encoder passed alongside the server record.
 */
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.HttpClient;
using System.Net;

namespace PrineMex.BL.Proxy
{
  public interface IProxyHelperProxy
  {
    void InitProxyForRequest(HttpWebRequest req, ITsysASServersCachedRow server, IPasswordEncoder passwordEncoder);

    ClientProxySettings GetProxySettings(
      ITsysASServersCachedRow server,
      IPasswordEncoder passwordEncoder);
  }
}
