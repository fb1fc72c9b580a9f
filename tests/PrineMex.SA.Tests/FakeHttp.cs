using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Logging;

namespace PrineMex.SA.Tests
{
    /// <summary>
    /// An HTTP client that answers each request path from a table (404 for others) and keeps the
    /// bodies posted to it.
    /// </summary>
    internal sealed class FakeHttp : IHttpClient, IHttpClientFactory
    {
        private readonly Func<string, string> answer;

        public FakeHttp(Func<string, string> answer)
        {
            this.answer = answer;
        }

        public List<string> Posted { get; } = new List<string>();

        public IHttpClient CreateClient(LogSection? logSection = null) => this;

        public IWebProxy CreateWebProxy(ClientProxySettings proxySettings, LogSection? logSection = null) => null;

        public IHttpClient SetBaseAddress(string baseAddress) => this;

        public IHttpClient SetAuthorization(string scheme, string parameter) => this;

        public IHttpClient AddAcceptHeader(string mediaType) => this;

        public IHttpClient AddHeader(string name, string value) => this;

        public IHttpClient SetTimeOut(TimeSpan timeout) => this;

        public Task<HttpResponseMessage> GetAsync(string requestUri) => Task.FromResult(Respond(requestUri));

        public async Task<HttpResponseMessage> PostAsync(string requestUri, HttpContent content)
        {
            Posted.Add(await content.ReadAsStringAsync());
            return Respond(requestUri);
        }

        public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request) => Task.FromResult(Respond(request.RequestUri?.ToString()));

        private HttpResponseMessage Respond(string requestUri)
        {
            var body = answer(requestUri ?? string.Empty);
            return body == null
                ? new HttpResponseMessage(HttpStatusCode.NotFound)
                : new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
        }

        public void Dispose()
        {
        }
    }
}
