namespace PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response
{
    /// <summary>
    /// A field the service returns as an object holding its value.
    /// </summary>
    public class GraphQLValue<T>
    {
        public T Value { get; set; }
    }
}
