using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response;

namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common
{
    /// <summary>
    /// Posts GraphQL requests as JSON over HTTP and reads the JSON answer. An HTTP error status
    /// with a GraphQL body is returned as that body (its errors); without one it throws.
    /// </summary>
    public class GraphQLHttpHandler : IDisposable
    {
        public GraphQLHttpHandler(GraphQLHttpClientOptions options)
            : this(options, new HttpClient(options.HttpMessageHandler))
        {
        }

        public GraphQLHttpHandler(GraphQLHttpClientOptions options, HttpClient httpClient)
        {
            Options = options ?? throw new ArgumentNullException(nameof(options));
            HttpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        }

        public GraphQLHttpClientOptions Options { get; set; }

        public HttpClient HttpClient { get; }

        public async Task<GraphQLResponse> PostAsync(GraphQLRequest request, CancellationToken cancellationToken)
        {
            string body = JsonConvert.SerializeObject(request, Options.JsonSerializerSettings);
            using (var content = new StringContent(body, Encoding.UTF8, Options.MediaType))
            using (HttpResponseMessage response = await HttpClient.PostAsync(Options.EndPoint, content, cancellationToken).ConfigureAwait(false))
            {
                string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                GraphQLResponse result = null;
                if (!string.IsNullOrWhiteSpace(text))
                {
                    try
                    {
                        result = JsonConvert.DeserializeObject<GraphQLResponse>(text, Options.JsonSerializerSettings);
                    }
                    catch (JsonException) when (!response.IsSuccessStatusCode)
                    {
                    }
                }

                if (result == null || (!response.IsSuccessStatusCode && result.Errors == null))
                {
                    response.EnsureSuccessStatusCode();
                }

                return result ?? new GraphQLResponse();
            }
        }

        public void Dispose()
        {
            HttpClient.Dispose();
        }
    }
}
