namespace PrineMex.Utilities.Logging
{
    /// <summary>
    /// Writes to the service log under one section.
    /// </summary>
    public class FileLogger : ILogger
    {
        private readonly LogSection _section;

        public FileLogger(LogSection section)
        {
            _section = section;
        }

        public void Log(LogLevel level, string message)
        {
            Logging.LogSection(_section, level, message);
        }
    }
}
