/*
 * Declares a sealed SlotException subtype whose constructors only pass message and inner exception
 * to the base.
 */
using System;

internal sealed class PaddingException : SlotException
{
    public PaddingException()
	{
	}

	public PaddingException(string message) : base(message)
	{
	}

	public PaddingException(string message, Exception innerException) : base(message, innerException)
	{
	}
}
