using System;

/// <summary>
/// Raised by a cipher on input it cannot process.
/// </summary>
internal sealed class CipherException : Exception
{
    public CipherException(string message) : base(message)
    {
    }
}
