using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace PrineMex.Utilities.HttpClient
{
    /// <summary>
    /// An HTTP client set up through fluent calls (base address, authorization, headers, timeout).
    /// </summary>
    public interface IHttpClient : IDisposable
    {
        IHttpClient SetBaseAddress(string baseAddress);

        IHttpClient SetAuthorization(string scheme, string parameter);

        IHttpClient AddAcceptHeader(string mediaType);

        IHttpClient AddHeader(string name, string value);

        IHttpClient SetTimeOut(TimeSpan timeout);

        Task<HttpResponseMessage> GetAsync(string requestUri);

        Task<HttpResponseMessage> PostAsync(string requestUri, HttpContent content);

        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request);
    }
}
