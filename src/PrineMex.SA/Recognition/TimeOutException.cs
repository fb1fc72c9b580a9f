/*
 * Exceptions for a timed-out request, with the URL in the message. The second form also appends a
 * reason and wraps the cause.
 */
using System;
using PrineMex.Utilities;

namespace PrineMex.SA.Recognition
{
    public class TimeOutException : Exception
    {
        public TimeOutException(string url) : base("Timed out during executing request. Url:" + url + ".")
        {
        }

        /// <summary>
        /// With the default empty reason, url "x" gives "...Url:x..".
        /// </summary>
        public TimeOutException(string url, Exception innerException, string reason = "")
            : base("Timed out during executing request. Url:" + url + "." + reason + "." , innerException)
        {
        }
    }
}
