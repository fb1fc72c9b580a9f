using System;

namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// Progress of the initial push: its state by name and the push it belongs to.
    /// </summary>
    public class GraphQLCreateCustomerData
    {
        public string State { get; set; }

        public Guid? CustomerId { get; set; }
    }
}
