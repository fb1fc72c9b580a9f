// Stands in for Rebex.Net.TlsException (Rebex components, paid): the TLS handshake failed.
using System;

namespace Rebex.Net
{
    public class TlsException : NetworkSessionException
    {
        public TlsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
