/*
 * Contract for logging a message together with an exception at a given level.
 */
using System;
using PrineMex.Utilities.Logging;

namespace PrineMex.LECServiceAgent.Interfaces.ISA
{
	public interface IEnterpriseLogger
	{
		void Log(string message, Exception ex, LogLevel logLevel);
	}
}
