using System;

namespace LS.Exceptions
{
    /// <summary>
    /// An error whose message is meant for the user: actions show it and do not log it.
    /// Detail is extra text for the log when the error is logged after all.
    /// </summary>
    public class CustomException : Exception
    {
        public CustomException(string message, string detail) : base(message)
        {
            Detail = detail ?? "";
        }

        public string Detail { get; private set; }
    }
}
