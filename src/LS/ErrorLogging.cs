using System;
using System.Reflection;
using log4net;

namespace LS
{
    /// <summary>
    /// The web console's log (log4net, configured from Log4Net.config at application start).
    /// </summary>
    public static class ErrorLogging
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static void LogToFile(Exception ex, string message = "")
        {
            _log.Error(message, ex);
        }

        public static void Info(string message)
        {
            _log.Info(message);
        }

        /// <summary>
        /// Logs a message under the logger of a section, e.g. "LS.CloudSync".
        /// </summary>
        public static void LogSection(Enums.LogSection section, string message)
        {
            LogManager.GetLogger(typeof(ErrorLogging).Namespace + "." + section).Info(message);
        }
    }
}
