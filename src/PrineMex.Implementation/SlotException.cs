/*
 * Declares an exception type whose only members are constructors that pass a message and an inner
 * exception on to Exception.
 */
using System;

internal class SlotException : Exception
{
    public SlotException()
    {
    }

    public SlotException(string message) : base(message)
    {
    }

    public SlotException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
