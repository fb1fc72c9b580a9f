/*
 * Adapts scan-time logging calls to the static Logging facility. The section-based methods first
 * turn the section name into a LogSection value; if the name does not parse, they drop the message
 * without any output. Every section-based call logs at Debug level, while the LogToFile overloads
 * go through Logging.Info.
 */
using PrineMex.Utilities.Logging;
using Ralvorix.Scanning;

using System;


namespace PrineMex.Linux
{
    public class ScanLogger : IScanLogging
    {
        public ScanLogger()
        {

        }

        /// <summary>
        /// An unparseable name such as "Foo" makes IsUnknownSection return true, so the method
        /// returns before anything is written.
        /// </summary>
        public void LogDebug( string sectionName, IAsset asset, string message)
        {
            LogSection Log;
            if (IsUnknownSection(sectionName, out Log))
            {
                return;                    
            }

            Logging.LogSection(Log, LogLevel.Debug, asset, message);
        }

        public void LogToFile(IAsset asset, Exception e, string message)
        {   
            Logging.Info(asset, e, message);
        }

        public void LogSection(string sectionName, string message)
        {   
            LogSection Log;
            if (IsUnknownSection(sectionName, out Log))
            {
                return;
            }

            Logging.LogSection(Log, LogLevel.Debug, message);
        }


        /// <summary>
        /// Only the exception is forwarded, with a null message.
        /// </summary>
        public void LogSection(String sectionName, IAsset asset, Exception ex)
        {
            LogSection Log;
            if (IsUnknownSection(sectionName, out Log))
            {
                return;                
            }

            Logging.LogSection(Log, LogLevel.Debug, ex, null);
        }

        public void DBG(IAsset asset, string message)
        {
            Logging.DBG(asset, message);
        }

        public void DBG(IAsset asset, Exception ex, string message)
        {
            Logging.DBG(asset, ex, message);
        }


        /// <summary>
        /// Passes a null message, so only the asset and the exception are recorded.
        /// </summary>
        public void LogToFile(IAsset asset, Exception e)
        {
            Logging.Info(asset, e, null);
        }

        public void LogToFile(Exception exception, string message)
        {
            Logging.Info(exception, message);
        }

        /// <summary>
        /// The generic Enum.TryParse used here is case-sensitive and also accepts numeric strings.
        /// A false result means the section is known and can be used.
        /// </summary>
        private static bool IsUnknownSection(string sectionName, out LogSection section)
        {            
            if (!Enum.TryParse(sectionName, out section))
            {
                return true;
            }

            return false;
        }
    }
}
