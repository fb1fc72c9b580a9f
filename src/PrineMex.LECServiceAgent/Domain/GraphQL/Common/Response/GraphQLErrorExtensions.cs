namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// The error's code (e.g. UNAUTHENTICATED) and its details.
    /// </summary>
    public class GraphQLErrorExtensions
    {
        public string Code { get; set; }

        public GraphQLErrorDetails Details { get; set; }

        public GraphQLErrorException Exception { get; set; }
    }
}
