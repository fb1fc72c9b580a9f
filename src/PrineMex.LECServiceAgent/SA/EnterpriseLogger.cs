using System;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.Utilities.Logging;

namespace PrineMex.LECServiceAgent.SA
{
    /// <summary>
    /// Writes the enterprise service agent's messages to the cloud-sync log section.
    /// </summary>
    public class EnterpriseLogger : IEnterpriseLogger
    {
        public void Log(string message, Exception ex, LogLevel logLevel)
        {
            Logging.LogSection(LogSection.Lec, logLevel, ex, message);
        }
    }
}
