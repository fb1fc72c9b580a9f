// Stands in for Rebex.Net.NetworkSessionException (Rebex components, paid): base of the clients' errors.
using System;

namespace Rebex.Net
{
    public class NetworkSessionException : Exception
    {
        public NetworkSessionException(string message)
            : base(message)
        {
        }

        public NetworkSessionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
