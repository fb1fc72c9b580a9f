namespace PrineMex.Utilities.Logging
{
    /// <summary>
    /// The sub-categories a database context is opened under; a context's source name in the log.
    /// </summary>
    public static class LoggingSubCategory
    {
        public const string Default = "Default";

        public const string DataAccess = "DataAccess";
    }
}
