using System;
using System.Net.Http;
using Newtonsoft.Json;

namespace PrineMex.LECServiceAgent.Domain.GraphQL
{
    /// <summary>
    /// Where and how a GraphQL client posts its requests.
    /// </summary>
    public class GraphQLHttpClientOptions
    {
        public Uri EndPoint { get; set; }

        public JsonSerializerSettings JsonSerializerSettings { get; set; } = new JsonSerializerSettings();

        public HttpMessageHandler HttpMessageHandler { get; set; } = new HttpClientHandler();

        public string MediaType { get; set; } = "application/json";
    }
}
