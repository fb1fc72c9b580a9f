using PrineMex.Utilities.Logging;

namespace PrineMex.LECServiceAgent.BL
{
	/// <summary>
	/// Writes the progress texts of the table export to the cloud-sync log section.
	/// </summary>
	public static class LogService
	{
		public static void LogText(string text, LogLevel logLevel)
		{
			Logging.LogSection(LogSection.Lec, logLevel, text);
		}
	}
}
