using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.Domain.PhoneHome;
using PrineMex.IBL.AutoUpdater;
using PrineMex.Utilities.Helpers;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.AutoUpdater
{
    /// <summary>
    /// Calls the auto-update web API at the address in the AutoUpdateApiUrl setting. A call that fails
    /// is logged and gives null (false for IsAlive).
    /// </summary>
    public class AutoUpdateApiManager : IAutoUpdateApiManager
    {
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly string _baseUrl;

        public AutoUpdateApiManager(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
            _baseUrl = Settings.Read("AutoUpdateApiUrl", "https://update.example/api/autoupdate/").TrimEnd('/') + "/";
        }

        public string CheckForUpdateUrl => _baseUrl + "IsUpdateAvailable";

        public string IsAliveUrl => _baseUrl + "IsAlive";

        public string PhoneHomeUrl => _baseUrl + "PhoneHome";

        public IsUpdateAvailableResponse IsUpdateAvailable(RalvorixComponent component, string componentVersion, int schemaVersion, InstallationMode installationMode, AutoUpdateType fetcherServerAutoUpdateType, LicenseToken licenseToken)
        {
            var request = new
            {
                Component = (int)component,
                ComponentVersion = componentVersion,
                SchemaVersion = schemaVersion,
                InstallationMode = (int)installationMode,
                AutoUpdateType = (int)fetcherServerAutoUpdateType,
                LicenseToken = licenseToken?.Token,
                ConfigurationEnvironment = licenseToken?.Environment
            };
            return Post<IsUpdateAvailableResponse>(CheckForUpdateUrl, request);
        }

        public byte[] DownloadUpdate(string url)
        {
            try
            {
                using (var client = _httpClientFactory.CreateClient(LogSection.AutoUpdate))
                using (var response = client.GetAsync(url).GetAwaiter().GetResult())
                {
                    response.EnsureSuccessStatusCode();
                    return response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is InvalidOperationException || ex is UriFormatException)
            {
                Logging.LogSection(LogSection.AutoUpdate, LogLevel.Error, ex, "Downloading the update from " + url + " failed");
                return null;
            }
        }

        public bool IsAlive()
        {
            try
            {
                using (var client = _httpClientFactory.CreateClient(LogSection.AutoUpdate))
                using (var response = client.GetAsync(IsAliveUrl).GetAwaiter().GetResult())
                    return response.IsSuccessStatusCode;
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is InvalidOperationException || ex is UriFormatException)
            {
                Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, ex, "The auto-update server is not reachable");
                return false;
            }
        }

        public PhoneHomeResponse PhoneHome(AutoUpdatePhoneHome history)
        {
            return Post<PhoneHomeResponse>(PhoneHomeUrl, history);
        }

        private T Post<T>(string url, object body) where T : class
        {
            try
            {
                using (var client = _httpClientFactory.CreateClient(LogSection.AutoUpdate))
                using (var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"))
                using (var response = client.PostAsync(url, content).GetAwaiter().GetResult())
                {
                    var text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                    {
                        Logging.LogSection(LogSection.AutoUpdate, LogLevel.Error, $"{url} answered {(int)response.StatusCode}: {text}");
                        return null;
                    }
                    return JsonConvert.DeserializeObject<T>(text);
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is InvalidOperationException || ex is UriFormatException || ex is JsonException)
            {
                Logging.LogSection(LogSection.AutoUpdate, LogLevel.Error, ex, "Calling " + url + " failed");
                return null;
            }
        }
    }
}
