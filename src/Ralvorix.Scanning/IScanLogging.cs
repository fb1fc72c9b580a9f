using System;

namespace Ralvorix.Scanning
{
    /// <summary>
    /// The log the Linux and Mac scans write to, with log sections named by text.
    /// </summary>
    public interface IScanLogging
    {
        void LogDebug(string sectionName, IAsset asset, string message);

        void LogSection(string sectionName, string message);

        void LogSection(string sectionName, IAsset asset, Exception ex);

        void DBG(IAsset asset, string message);

        void DBG(IAsset asset, Exception ex, string message);

        void LogToFile(IAsset asset, Exception e);

        void LogToFile(IAsset asset, Exception e, string message);

        void LogToFile(Exception exception, string message);
    }
}
