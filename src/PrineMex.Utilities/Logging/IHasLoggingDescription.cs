namespace PrineMex.Utilities.Logging
{
    /// <summary>
    /// Something that describes itself in one line for log messages.
    /// </summary>
    public interface IHasLoggingDescription
    {
        string LoggingDescription { get; }
    }
}
