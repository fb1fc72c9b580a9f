using Newtonsoft.Json.Linq;

namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// The dynamic credentials and when they last changed.
    /// </summary>
    public class GraphQLRemoteCredentialsData
    {
        public JToken Credentials_UnprotectedCredentials { get; set; }

        public string Credentials_LastChanged { get; set; }
    }
}
