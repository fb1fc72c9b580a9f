// Stands in for Rebex.Net.SmtpException (Rebex components, paid): an SMTP command failed.
using System;

namespace Rebex.Net
{
    public class SmtpException : NetworkSessionException
    {
        private readonly SmtpRejectedRecipient[] _rejected;

        public SmtpException(string message, SmtpResponse response, Exception innerException, params SmtpRejectedRecipient[] rejected)
            : base(message, innerException)
        {
            Response = response;
            _rejected = rejected ?? new SmtpRejectedRecipient[0];
        }

        /// <summary>The reply that failed the command, null when the failure was not a reply.</summary>
        public SmtpResponse Response { get; }

        public SmtpRejectedRecipient[] GetRejectedRecipients()
        {
            return _rejected;
        }
    }
}
