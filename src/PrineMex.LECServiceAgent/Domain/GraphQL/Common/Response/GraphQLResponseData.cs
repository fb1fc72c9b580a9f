namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// The data of the enterprise service's answers; each operation fills its own field.
    /// </summary>
    public class GraphQLResponseData
    {
        public GraphQLClientData Clients { get; set; }

        public GraphQLClientData UpdateClient { get; set; }

        public GraphQLRequestResultData UnlinkClient { get; set; }

        public GraphQLRequestResultData UnsyncClient { get; set; }

        public GraphQLResyncClientData ResyncClient { get; set; }

        public GraphQLSyncData Sync { get; set; }

        public GraphQLRemoteCredentialsData RemoteCredentials { get; set; }

        public GraphQLCreateCustomerData CreateCustomer { get; set; }
    }
}
