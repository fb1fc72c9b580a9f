namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// A GraphQL answer: its data, or the errors when the request failed.
    /// </summary>
    public class GraphQLResponse
    {
        public GraphQLResponseData Data { get; set; }

        public GraphQLError[] Errors { get; set; }
    }
}
