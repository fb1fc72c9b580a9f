using System;
using System.Net;
using System.Net.Http;
using PrineMex.Utilities.Logging;

namespace PrineMex.Utilities.HttpClient
{
    /// <summary>
    /// Creates HTTP clients that go through the scan server's proxy when one is configured.
    /// </summary>
    public class ProxySupportedHttpClientFactory : IHttpClientFactory
    {
        private readonly IClientProxySettingsProvider _clientProxySettingsProvider;

        public ProxySupportedHttpClientFactory(IClientProxySettingsProvider clientProxySettingsProvider)
        {
            _clientProxySettingsProvider = clientProxySettingsProvider ?? throw new ArgumentNullException(nameof(clientProxySettingsProvider));
        }

        public IHttpClient CreateClient(LogSection? logSection = null)
        {
            var proxy = CreateWebProxy(null, logSection);
            var handler = new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy };
            return new ProxySupportedHttpClient(new System.Net.Http.HttpClient(handler));
        }

        public IWebProxy CreateWebProxy(ClientProxySettings proxySettings, LogSection? logSection = null)
        {
            var settings = proxySettings ?? _clientProxySettingsProvider.GetClientProxySettings();
            if (settings == null || string.IsNullOrWhiteSpace(settings.Url) || settings.Port <= 0)
                return null;

            if (logSection != null)
                Logging.Logging.LogSection(logSection.Value, LogLevel.Debug, $"Using proxy {settings.Url}:{settings.Port}");

            return new WebProxy(settings.Url, settings.Port) { Credentials = settings.Credential };
        }
    }
}
