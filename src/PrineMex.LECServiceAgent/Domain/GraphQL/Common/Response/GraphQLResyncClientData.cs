namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// The answer to a resync: success, and the install and client keys to use from now on.
    /// </summary>
    public class GraphQLResyncClientData : GraphQLRequestResultData
    {
        public GraphQLValue<string> Clients_Client { get; set; }

        public GraphQLValue<string> ProductSiteId { get; set; }
    }
}
