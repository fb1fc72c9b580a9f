namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// The error text for the log and the one for the user.
    /// </summary>
    public class GraphQLErrorDetails
    {
        public string ErrorLogMessage { get; set; }

        public string ErrorUserMessage { get; set; }
    }
}
