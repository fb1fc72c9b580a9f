namespace PrineMex.Utilities.Logging
{
    /// <summary>
    /// The categories a database context is opened under; a context's member name in the log.
    /// </summary>
    public static class LoggingCategory
    {
        public const string ScanningQueries = "ScanningQueries";

        public const string PerformanceMonitoring = "PerformanceMonitoring";
    }
}
