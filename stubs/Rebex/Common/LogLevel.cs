// Stands in for Rebex.LogLevel (Rebex components, paid): how much a log writer records.
namespace Rebex
{
    public enum LogLevel
    {
        Verbose = 0,
        Debug = 1,
        Info = 2,
        Error = 3,
        Off = 4,
    }
}
