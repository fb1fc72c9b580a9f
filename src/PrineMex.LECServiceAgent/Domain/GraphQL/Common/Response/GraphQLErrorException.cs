namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// The service-side exception behind an error.
    /// </summary>
    public class GraphQLErrorException
    {
        public string Details { get; set; }
    }
}
