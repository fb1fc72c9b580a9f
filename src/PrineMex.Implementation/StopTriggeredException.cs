using System;

/// <summary>
/// Stops the service start on purpose (the QATriggerFail setting), so the start ends without the
/// error handling of a real failure.
/// </summary>
internal sealed class StopTriggeredException : Exception
{
    public StopTriggeredException(string message) : base(message)
    {
    }
}
