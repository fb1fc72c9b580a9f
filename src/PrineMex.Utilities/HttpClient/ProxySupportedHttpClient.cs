using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace PrineMex.Utilities.HttpClient
{
    /// <summary>
    /// The IHttpClient over one System.Net.Http.HttpClient; setters return the client so calls can be chained.
    /// </summary>
    public class ProxySupportedHttpClient : IHttpClient
    {
        private readonly System.Net.Http.HttpClient _client;

        public ProxySupportedHttpClient(System.Net.Http.HttpClient client)
        {
            _client = client ?? throw new ArgumentNullException(nameof(client));
        }

        public IHttpClient SetBaseAddress(string baseAddress)
        {
            _client.BaseAddress = new Uri(baseAddress);
            return this;
        }

        public IHttpClient SetAuthorization(string scheme, string parameter)
        {
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(scheme, parameter);
            return this;
        }

        public IHttpClient AddAcceptHeader(string mediaType)
        {
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(mediaType));
            return this;
        }

        public IHttpClient AddHeader(string name, string value)
        {
            _client.DefaultRequestHeaders.Add(name, value);
            return this;
        }

        public IHttpClient SetTimeOut(TimeSpan timeout)
        {
            _client.Timeout = timeout;
            return this;
        }

        public Task<HttpResponseMessage> GetAsync(string requestUri)
        {
            return _client.GetAsync(requestUri);
        }

        public Task<HttpResponseMessage> PostAsync(string requestUri, HttpContent content)
        {
            return _client.PostAsync(requestUri, content);
        }

        public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request)
        {
            return _client.SendAsync(request);
        }

        public void Dispose()
        {
            _client.Dispose();
        }
    }
}
