// Stands in for Rebex.Net.ImapException (Rebex components, paid): an IMAP operation failed.
using System;

namespace Rebex.Net
{
    public class ImapException : NetworkSessionException
    {
        public ImapException(string message, Exception innerException)
            : this(message, innerException, innerException is ImapException imap ? imap.Status : ImapExceptionStatus.UnclassifiableError)
        {
        }

        public ImapException(string message, Exception innerException, ImapExceptionStatus status)
            : base(message, innerException)
        {
            Status = status;
        }

        /// <summary>ProtocolError when the server answered NO or BAD.</summary>
        public ImapExceptionStatus Status { get; }
    }
}
