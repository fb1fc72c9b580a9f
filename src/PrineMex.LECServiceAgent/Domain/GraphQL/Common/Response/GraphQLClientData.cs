namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// The installation as the enterprise service describes it.
    /// </summary>
    public class GraphQLClientData
    {
        public GraphQLValue<string> ProductSiteId { get; set; }

        public GraphQLValue<string> Id { get; set; }

        public GraphQLValue<string> Name { get; set; }

        public GraphQLValue<string> SoftwareVersion { get; set; }

        public GraphQLValue<string> Clients_Client_state { get; set; }

        public GraphQLValue<string> Clients_Client_endpoint { get; set; }
    }
}
