// Stands in for Rebex.Net.Pop3Exception (Rebex components, paid): a POP3 operation failed.
using System;

namespace Rebex.Net
{
    public class Pop3Exception : NetworkSessionException
    {
        public Pop3Exception(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
