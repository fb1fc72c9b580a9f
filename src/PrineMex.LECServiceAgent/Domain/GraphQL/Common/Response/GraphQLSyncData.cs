namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// The licence token the service issued.
    /// </summary>
    public class GraphQLSyncData
    {
        public string LicenseTokenWithData { get; set; }
    }
}
