using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Logging;

namespace PrineMex.Utilities.Authentication
{
    /// <summary>
    /// Client-credentials grant against an OAuth token endpoint (the full URL of the endpoint is configured).
    /// A refused request throws with the endpoint's answer.
    /// </summary>
    public class AuthenticationManager : IAuthenticationManager
    {
        private readonly IHttpClientFactory _httpClientFactory;

        public AuthenticationManager(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
        }

        public AuthResponse GetM2mToken(string endPoint, string clientId, string clientSecret, string audience)
        {
            var request = JsonConvert.SerializeObject(new
            {
                grant_type = "client_credentials",
                client_id = clientId,
                client_secret = clientSecret,
                audience
            });

            using (var client = _httpClientFactory.CreateClient(LogSection.Token))
            using (var content = new StringContent(request, Encoding.UTF8, "application/json"))
            using (var response = client.PostAsync(endPoint, content).GetAwaiter().GetResult())
            {
                var body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                    throw new HttpRequestException($"The token endpoint {endPoint} answered {(int)response.StatusCode}: {body}");
                return JsonConvert.DeserializeObject<AuthResponse>(body);
            }
        }
    }
}
