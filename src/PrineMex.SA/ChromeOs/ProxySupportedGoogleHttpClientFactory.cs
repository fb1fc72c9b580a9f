/*
 * Google API HTTP client factory whose message handler always sends requests through a web proxy
 * built from the client proxy settings, with cookies turned off. Settings come from the
 * constructor; when none were given, they are fetched from the provider on the first handler
 * creation and kept for every later handler.
 */
using System;
using System.Net;
using System.Net.Http;
using Google.Apis.Http;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Logging;
using IHttpClientFactory = PrineMex.Utilities.HttpClient.IHttpClientFactory;

namespace PrineMex.SA.ChromeOs
{
   public class ProxySupportedGoogleHttpClientFactory : HttpClientFactory
   {
      private readonly IClientProxySettingsProvider clientProxySettingsProvider;
      private readonly IHttpClientFactory proxySupportedHttpClientFactory;
      private ClientProxySettings clientProxySettings = null;
      public ProxySupportedGoogleHttpClientFactory(IHttpClientFactory proxySupportedHttpClientFactory, IClientProxySettingsProvider clientProxySettingsProvider, ClientProxySettings clientProxySettings = null)
      {
         this.proxySupportedHttpClientFactory = proxySupportedHttpClientFactory ?? throw new ArgumentNullException(nameof(proxySupportedHttpClientFactory));
         this.clientProxySettingsProvider = clientProxySettingsProvider ?? throw new ArgumentNullException(nameof(clientProxySettingsProvider));
         this.clientProxySettings = clientProxySettings;
      }

      /// <summary>
      /// The Google library calls this for each HTTP client it creates. The proxy itself is built
      /// by the injected factory and tagged with the ChromeOsAgent log section.
      /// </summary>
      protected override HttpMessageHandler CreateHandler(CreateHttpClientArgs args)
      {
         if (clientProxySettings == null)
         {
            clientProxySettings = clientProxySettingsProvider.GetClientProxySettings();
         }
         IWebProxy webProxy = proxySupportedHttpClientFactory.CreateWebProxy(clientProxySettings, logSection: LogSection.ChromeOsAgent);

         return new WebRequestHandler
         {
            UseProxy = true,
            Proxy = webProxy,
            UseCookies = false
         };
      }
   }
}
