// Stands in for Rebex.Net.SshException (Rebex components, paid): an SSH operation failed.
using System;

namespace Rebex.Net
{
    public class SshException : NetworkSessionException
    {
        public SshException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
