using System;
using log4net;
using log4net.Core;

namespace PrineMex.Utilities.Logging
{
    /// <summary>
    /// The service's log: every line goes to the log4net logger named after its section, at the
    /// log4net level that matches its <see cref="LogLevel"/>. Log4Net.config (loaded by the service at
    /// start) decides what is written where.
    /// </summary>
    public static class Logging
    {
        public static void LogSection(LogSection section, LogLevel level, string message)
        {
            LogSection(section, level, null, message);
        }

        /// <summary>
        /// Writes the message with the exception and its stack trace; a null exception writes the
        /// message alone.
        /// </summary>
        public static void LogSection(LogSection section, LogLevel level, Exception exception, string message)
        {
            var logger = LogManager.GetLogger(typeof(Logging).Assembly, section.ToString());
            logger.Logger.Log(typeof(Logging), ToLog4NetLevel(level), message, exception);
        }

        /// <summary>
        /// Writes the message with the exception's type and message only, without its stack trace.
        /// </summary>
        public static void LogSectionWithoutAnyStackTrace(LogSection section, LogLevel level, Exception exception, string message)
        {
            var text = exception == null ? message : message + " " + exception.GetType().FullName + ": " + exception.Message;
            LogSection(section, level, null, text);
        }

        /// <summary>
        /// Writes a debugging line to the DBG section.
        /// </summary>
        public static void DBG(string message)
        {
            LogSection(PrineMex.Utilities.Logging.LogSection.DBG, LogLevel.Debug, null, message);
        }

        /// <summary>
        /// Writes a debugging line with the exception to the DBG section.
        /// </summary>
        public static void DBG(Exception exception, string message)
        {
            LogSection(PrineMex.Utilities.Logging.LogSection.DBG, LogLevel.Debug, exception, message);
        }

        /// <summary>
        /// Writes an informational line with the exception to the DBG section.
        /// </summary>
        public static void Info(Exception exception, string message)
        {
            LogSection(PrineMex.Utilities.Logging.LogSection.DBG, LogLevel.Info, exception, message);
        }

        /// <summary>
        /// Writes an error line with the exception to the DBG section.
        /// </summary>
        public static void Error(string message, Exception exception)
        {
            LogSection(PrineMex.Utilities.Logging.LogSection.DBG, LogLevel.Error, exception, message);
        }

        /// <summary>
        /// True when Log4Net.config lets the section's logger write lines of this level, so callers
        /// can skip building messages nobody reads.
        /// </summary>
        public static bool ShouldBeLogged(LogSection section, LogLevel level)
        {
            return LogManager.GetLogger(typeof(Logging).Assembly, section.ToString()).Logger.IsEnabledFor(ToLog4NetLevel(level));
        }

        /// <summary>
        /// The most severe bit set in the level decides the log4net level.
        /// </summary>
        private static Level ToLog4NetLevel(LogLevel level)
        {
            if ((level & LogLevel.Critical) != 0)
            {
                return Level.Critical;
            }

            if ((level & LogLevel.Error) != 0)
            {
                return Level.Error;
            }

            if ((level & LogLevel.Warning) != 0)
            {
                return Level.Warn;
            }

            if ((level & (LogLevel.Important | LogLevel.Info | LogLevel.Medium)) != 0)
            {
                return Level.Info;
            }

            if ((level & (LogLevel.FlowCtrl | LogLevel.Debug)) != 0)
            {
                return Level.Debug;
            }

            if ((level & LogLevel.Verbose) != 0)
            {
                return Level.Verbose;
            }

            return Level.Trace;
        }
    }
}
