namespace PrineMex.Utilities.Sql
{
    /// <summary>
    /// Ids of the components that open database contexts, passed to the context factory.
    /// </summary>
    public static class SqlConnection
    {
        public enum Context
        {
            LECServiceAgent = 1
        }
    }
}
