using System;

namespace RalvorixTempDataManager
{
    /// <summary>
    /// Error handling of the older configuration pages.
    /// </summary>
    public static class GenericHelper
    {
        public static class ExceptionHandler
        {
            public static void LogException(Exception exception)
            {
                LS.ErrorLogging.LogToFile(exception);
            }
        }
    }
}
