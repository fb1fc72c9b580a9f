/*
 * Builds the outgoing HTTP proxy settings from the current server's cached record and the
 * credential encryption held by the scan configuration.
 */
using PrineMex.BL.Proxy;
using PrineMex.IBL;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.BL.HTTP
{
    public class ClientProxySettingsProvider: IClientProxySettingsProvider
    {
        private readonly IScanConfig _scanConfig;

        public ClientProxySettingsProvider(IScanConfig scanConfig)
        {
            _scanConfig = scanConfig;
        }

        public ClientProxySettings GetClientProxySettings()
        {
            ClientProxySettings clientProxySettings = null;
            // The constructor does not check for null. With no configuration this method returns
            // null, and callers must handle a null result.
            if (_scanConfig != null)
            {
                clientProxySettings = ProxyHelper.GetProxySettings(_scanConfig.TsysAsServersCache.ThisServer,
                    _scanConfig.CredentialEncryption);
            }

            return clientProxySettings;
        }
    }
}
