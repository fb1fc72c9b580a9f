using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// One error of a GraphQL answer; everything besides the message (the extensions) is kept as
    /// additional entries.
    /// </summary>
    public class GraphQLError
    {
        public string Message { get; set; }

        [JsonExtensionData]
        public IDictionary<string, JToken> AdditionalEntries { get; set; } = new Dictionary<string, JToken>();

        public GraphQLErrorAdditionalEntries AdditionalEntriesAsObject()
        {
            return JObject.FromObject(AdditionalEntries ?? new Dictionary<string, JToken>()).ToObject<GraphQLErrorAdditionalEntries>();
        }

        public override string ToString()
        {
            return Message ?? string.Empty;
        }
    }
}
