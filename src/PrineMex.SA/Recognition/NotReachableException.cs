/*
 * Signals that a request to a URL failed, either with an unwanted status code or with an
 * underlying exception.
 */
using System;
using System.Net;

namespace PrineMex.SA.Recognition
{
    public class NotReachableException : Exception
    {
        /// <summary>
        /// The message gives the code as a number and as the enum name, for example "404
        /// (NotFound)".
        /// </summary>
        public NotReachableException(string url, HttpStatusCode httpStatus) : base($"Got status code at url: {url}, it was {(int)httpStatus} ({httpStatus})")
        {

        }

        public NotReachableException(string url, Exception innerException) : base($"Exception at url: {url}",
            innerException)
        {

        }
    }
}
