using Newtonsoft.Json;

namespace PrineMex.LECServiceAgent.Domain.GraphQL
{
    /// <summary>
    /// The body of a GraphQL request.
    /// </summary>
    public class GraphQLRequest
    {
        public GraphQLRequest(string query)
        {
            Query = query;
        }

        [JsonProperty("query")]
        public string Query { get; set; }

        [JsonProperty("operationName", NullValueHandling = NullValueHandling.Ignore)]
        public string OperationName { get; set; }

        [JsonProperty("variables", NullValueHandling = NullValueHandling.Ignore)]
        public object Variables { get; set; }
    }
}
