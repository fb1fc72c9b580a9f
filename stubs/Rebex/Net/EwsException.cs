// Stands in for Rebex.Net.EwsException (Rebex components, paid): an Exchange Web Services operation failed.
using System;

namespace Rebex.Net
{
    public class EwsException : NetworkSessionException
    {
        public EwsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
