/*
 * Turns a cached server row's proxy fields into ClientProxySettings and applies them to an
 * HttpWebRequest. InitProxyForRequest calls GetProxySettings and, when settings come back, sets a
 * WebProxy and a timeout on the request; a null result leaves the request unchanged.
 * GetProxySettings returns null for a missing row, a disabled proxy or an unusable host or port.
 * It attaches credentials only when proxy authentication is on and a usable login and password
 * exist.
 */
using System.Net;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.Proxy
{
    public class ProxyHelperProxy : IProxyHelperProxy
    {
        public void InitProxyForRequest(HttpWebRequest req, ITsysASServersCachedRow server,
            IPasswordEncoder passwordEncoder)
        {
            ClientProxySettings proxySettings = GetProxySettings(server, passwordEncoder);

            if (proxySettings == null)
            {
                return;
            }

            WebProxy webProxy = new WebProxy(proxySettings.Url, proxySettings.Port)
            {
                Credentials = proxySettings.Credential
            };

            req.Proxy = webProxy;

            // ProxyTimeout is treated as seconds and converted to milliseconds, so a value of 30
            // gives a 30000 ms request timeout.
            req.Timeout = req.Proxy != null ? server.ProxyTimeout * 1000 : 20000;
        }

        public ClientProxySettings GetProxySettings(ITsysASServersCachedRow server,
            IPasswordEncoder passwordEncoder)
        {
            if (server == null || !server.EnableProxy)
            {
                return null;
            }

            string url = server.ProxyName;
            int port = server.ProxyPort;

            if (AreClassVarsEmpty(url, port))
            {
                return null;
            }

            ICredentials credentials = GetCredentials(server, passwordEncoder);

            return new ClientProxySettings(url, port, null)
            {
                Credential = credentials
            };
        }

        private static bool AreClassVarsEmpty(string url, int port)
        {
            // A port of 0 or below counts as empty, and so does a null, empty or whitespace-only
            // host.
            return string.IsNullOrWhiteSpace(url) || !(port > 0);
        }

        private static NetworkCredential GetCredentials(ITsysASServersCachedRow server, IPasswordEncoder passwordEncoder)
        {
            string password = GetDecryptedPassword(server, passwordEncoder);
            return GetCredentials(server, password);
        }

        private static NetworkCredential GetCredentials(ITsysASServersCachedRow server, string password)
        {
            bool isValidPassword = !string.IsNullOrWhiteSpace(server.ProxyLogin) && !string.IsNullOrWhiteSpace(password);

            // The non-short-circuit & evaluates both operands. Credentials are built only when
            // proxy auth is enabled and both login and password are non-blank; otherwise null is
            // returned and the WebProxy gets no credentials.
            if (!(IsAuthenticated(server) & isValidPassword))
            {
                return null;
            }

            return new NetworkCredential(server.ProxyLogin, MyStrings.StringToSecureString(password), server.ProxyDomain);
        }

        private static string GetDecryptedPassword(ITsysASServersCachedRow server, IPasswordEncoder passwordEncoder)
        {
            string password = string.Empty;
            if (!IsAuthenticated(server))
            {
                return password;
            }

            // When auth is disabled, an empty password is returned. A decode failure gives null
            // instead of throwing. GetCredentials rejects both cases, so neither produces
            // credentials.
            try
            {
                password = passwordEncoder.DecodePassword(server.ProxyPassword, server.ProxyPasswordEncryptionKeyHash);
            }
            catch
            {
                password = null;
            }

            return password;
        }
        private static bool IsAuthenticated(ITsysASServersCachedRow server)
        {
            return server.EnableProxyAuth;
        }
    }
}
