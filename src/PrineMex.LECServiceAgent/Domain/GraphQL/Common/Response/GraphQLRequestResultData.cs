namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// Whether a mutation succeeded; a missing value reads as false.
    /// </summary>
    public class GraphQLRequestResultData
    {
        public bool RequestSuccessful { get; set; }
    }
}
