namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// The additional entries of an error that the agent reads.
    /// </summary>
    public class GraphQLErrorAdditionalEntries
    {
        public GraphQLErrorExtensions Extensions { get; set; }
    }
}
