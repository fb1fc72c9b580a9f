/*
 * Posts a license-token request as JSON to the endpoint mapped to the request's environment and
 * returns the deserialized response. PostRequest first checks the environment with
 * EnvironmentContainsKey, then CreateRequestMessage builds the POST using GetUrlFromEnvironment,
 * and a client from the factory sends it. A 404 or an HttpRequestException becomes a
 * NotReachableException carrying the URL. Other error statuses throw with the response body as the
 * message. An unmapped environment is logged, and the method returns null.
 */
using PrineMex.Domain.Enums;
using PrineMex.ISA.CreateLicenseToken;
using PrineMex.SA.Recognition;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace PrineMex.SA.CreateLicenseToken {
    public class CreateLicenseTokenServiceAgent : ICreateLicenseTokenServiceAgent {
        private readonly IHttpClientFactory httpClientFactory;
        /// <summary>
        /// An environment missing from this map is refused by PostRequest rather than reaching the
        /// indexer in GetUrlFromEnvironment.
        /// </summary>
        private readonly Dictionary<ConfigurationEnvironment, string> environmentUrl = new Dictionary<ConfigurationEnvironment, string>() {
            { ConfigurationEnvironment.Prod, "https://echo-registry.ralvorixprod.com/api/CreateLicenseToken" },
            { ConfigurationEnvironment.Integration, "https://echo-registry-integration.at.ralvorix.io/api/CreateLicenseToken" },
            { ConfigurationEnvironment.Development, "http://localhost/" }
        };

        public CreateLicenseTokenServiceAgent(IHttpClientFactory httpClientFactory) {
            this.httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
        }

        public async Task<CreateLicenseTokenResponse> PostRequest(CreateLicenseTokenRequest request) {
            CreateLicenseTokenResponse result = null;

            // Environment is an int cast to the enum, so a number with no entry here falls through
            // to the log branch and null is returned.
            if (EnvironmentContainsKey(request.Environment)) {
                try {
                    using (var client = httpClientFactory.CreateClient()) {
                        using (var response = await client.SendAsync(CreateRequestMessage(request))) {

                            if (response.IsSuccessStatusCode) {
                                result = JsonConvert.DeserializeObject<CreateLicenseTokenResponse>(await response.Content.ReadAsStringAsync());
                            } else if (response.StatusCode == HttpStatusCode.NotFound) {
                                throw new NotReachableException(GetUrlFromEnvironment(request.Environment), response.StatusCode);
                            } else {
                               // The plain Exception raised here is not an HttpRequestException,
                               // so the catch below lets it through unchanged.
                               throw new Exception(response.Content.ReadAsStringAsync().Result);
                            }
                        }
                    }
                } catch (HttpRequestException ex) {
                    // Transport failures raised by SendAsync are rethrown with the environment's
                    // URL attached.
                    throw new NotReachableException(GetUrlFromEnvironment(request.Environment), ex);
                }
            } else {
                Logging.LogSection(LogSection.DomainServiceAgent, LogLevel.Error, "Unknown environment token cannot be created..");
            }

            return result;
        }

        /// <summary>
        /// The whole request object, including its Environment value, is serialized as the UTF-8
        /// JSON body.
        /// </summary>
        private HttpRequestMessage CreateRequestMessage(CreateLicenseTokenRequest request) {
            return new HttpRequestMessage {
                RequestUri = new Uri(GetUrlFromEnvironment(request.Environment)),
                Method = HttpMethod.Post,
                Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json")
            };
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an unmapped value, so callers must check
        /// EnvironmentContainsKey first.
        /// </summary>
        private string GetUrlFromEnvironment(int index) {
            return environmentUrl[(ConfigurationEnvironment)index];
        }

        private bool EnvironmentContainsKey(int index) {
            return environmentUrl.ContainsKey((ConfigurationEnvironment)index);
        }
    }
}
