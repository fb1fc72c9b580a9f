namespace PrineMex.Utilities.Logging
{
    /// <summary>
    /// Somewhere a component writes its log lines.
    /// </summary>
    public interface ILogger
    {
        void Log(LogLevel level, string message);
    }
}
