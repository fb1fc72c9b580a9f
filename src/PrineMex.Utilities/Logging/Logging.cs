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
            LogSection(section, level, (Exception)null, message);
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
            LogSection(section, level, (Exception)null, text);
        }

        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, bool> LoggedOnce = new System.Collections.Concurrent.ConcurrentDictionary<string, bool>();

        /// <summary>
        /// Writes the message the first time it is given only (e.g. a job that stops at the same check on every run).
        /// </summary>
        public static void LogOnce(LogSection section, LogLevel level, string message)
        {
            if (LoggedOnce.TryAdd(message, true))
            {
                LogSection(section, level, message);
            }
        }

        /// <summary>
        /// Writes a debugging line to the DBG section.
        /// </summary>
        public static void DBG(string message)
        {
            LogSection(PrineMex.Utilities.Logging.LogSection.DBG, LogLevel.Debug, (Exception)null, message);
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
        /// Writes an informational line to the DBG section.
        /// </summary>
        public static void Info(string message)
        {
            LogSection(PrineMex.Utilities.Logging.LogSection.DBG, LogLevel.Info, message);
        }

        /// <summary>
        /// Writes a warning line to the DBG section.
        /// </summary>
        public static void Warn(string message)
        {
            LogSection(PrineMex.Utilities.Logging.LogSection.DBG, LogLevel.Warning, message);
        }

        /// <summary>
        /// Writes an error line with the exception to the DBG section.
        /// </summary>
        public static void Error(string message, Exception exception)
        {
            LogSection(PrineMex.Utilities.Logging.LogSection.DBG, LogLevel.Error, exception, message);
        }

        /// <summary>
        /// Set by the service from its debug setting.
        /// </summary>
        public static bool IsInDebugMode { get; set; }

        /// <summary>
        /// Makes sure lines have somewhere to go: when no log4net configuration was loaded (no
        /// Log4Net.config), lines are written to the console.
        /// </summary>
        public static void Initialize()
        {
            var repository = LogManager.GetRepository(typeof(Logging).Assembly);
            if (!repository.Configured)
            {
                log4net.Config.BasicConfigurator.Configure(repository);
            }
        }

        /// <summary>
        /// Section numbers of the cloud and recognition scanners: each is the number of its <see cref="LogSection"/>.
        /// </summary>
        public enum Ids
        {
            SectionAzureScanning = PrineMex.Utilities.Logging.LogSection.AZURE,
            SectionIntuneScanning = PrineMex.Utilities.Logging.LogSection.INTUNE,
            SectionOffice365Scanning = PrineMex.Utilities.Logging.LogSection.Office365Manager,
            SectionAssetRecognitionProcessing = PrineMex.Utilities.Logging.LogSection.Recognition
        }

        /// <summary>
        /// Writes the message to the section with the given number.
        /// </summary>
        public static void LogSection(int section, LogLevel level, string message)
        {
            LogSection((LogSection)section, level, (Exception)null, message);
        }

        public static void LogSection(int section, LogLevel level, Exception exception, string message)
        {
            LogSection((LogSection)section, level, exception, message ?? exception?.Message);
        }

        /// <summary>
        /// Writes the exception alone (with its stack trace).
        /// </summary>
        public static void LogSection(LogSection section, LogLevel level, Exception exception)
        {
            LogSection(section, level, exception, exception?.Message);
        }

        /// <summary>
        /// Writes the message prefixed with the asset's description.
        /// </summary>
        public static void LogSection(LogSection section, LogLevel level, IHasLoggingDescription asset, string message)
        {
            LogSection(section, level, (Exception)null, Describe(asset, message));
        }

        public static void LogSection(LogSection section, LogLevel level, IHasLoggingDescription asset, Exception exception)
        {
            LogSection(section, level, exception, Describe(asset, exception?.Message));
        }

        public static void LogSection(LogSection section, LogLevel level, IHasLoggingDescription asset, Exception exception, string message)
        {
            LogSection(section, level, exception, Describe(asset, message));
        }

        /// <summary>
        /// Writes the line even when Log4Net.config switches the section off for this level: it
        /// then goes to the "Always" logger instead.
        /// </summary>
        public static void AlwaysLogSection(LogSection section, LogLevel level, string message, IHasLoggingDescription asset = null, Exception error = null)
        {
            string text = Describe(asset, message);
            if (ShouldBeLogged(section, level))
            {
                LogSection(section, level, error, text);
                return;
            }

            LogManager.GetLogger(typeof(Logging).Assembly, "Always").Logger.Log(typeof(Logging), ToLog4NetLevel(level), section + ": " + text, error);
        }

        /// <summary>
        /// Writes an informational line to the DBG section, or to the given section; source and
        /// details, when given, are added to the message.
        /// </summary>
        public static void Info(string message, string source = null, LogSection? section = null, string details = null)
        {
            LogSection(section ?? PrineMex.Utilities.Logging.LogSection.DBG, LogLevel.Info, (Exception)null, Join(source, message, details));
        }

        public static void Info(Exception exception)
        {
            Info(exception, exception?.Message);
        }

        public static void Info(IHasLoggingDescription asset, Exception exception)
        {
            Info(exception, Describe(asset, exception?.Message));
        }

        public static void Info(IHasLoggingDescription asset, Exception exception, string message)
        {
            Info(exception, Describe(asset, message));
        }

        /// <summary>
        /// Writes a debugging line with the exception to the DBG section, or to the given section;
        /// source and details, when given, are added to the message.
        /// </summary>
        public static void DBG(Exception exception, string message, string source = null, LogSection? section = null, string details = null)
        {
            LogSection(section ?? PrineMex.Utilities.Logging.LogSection.DBG, LogLevel.Debug, exception, Join(source, message, details));
        }

        public static void DBG(IHasLoggingDescription asset, string message)
        {
            DBG(Describe(asset, message));
        }

        public static void DBG(IHasLoggingDescription asset, Exception exception)
        {
            DBG(exception, Describe(asset, exception?.Message));
        }

        public static void DBG(IHasLoggingDescription asset, Exception exception, string message)
        {
            DBG(exception, Describe(asset, message));
        }

        /// <summary>
        /// The text with its single quotes doubled, for a T-SQL string literal.
        /// </summary>
        public static string UnQuote(string text)
        {
            return text?.Replace("'", "''");
        }

        private static string Describe(IHasLoggingDescription asset, string message)
        {
            return asset == null ? message : asset.LoggingDescription + ": " + message;
        }

        private static string Join(string source, string message, string details)
        {
            string text = string.IsNullOrEmpty(source) ? message : source + ": " + message;
            return string.IsNullOrEmpty(details) ? text : text + " " + details;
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
