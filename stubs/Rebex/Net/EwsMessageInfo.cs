// Stands in for Rebex.Net.EwsMessageInfo (Rebex components, paid): one message of an Exchange folder listing.
using Rebex.Mime.Headers;

namespace Rebex.Net
{
    public class EwsMessageInfo
    {
        private EwsMessageInfo(EwsItemId id, string subject, EwsBody body, bool hasAttachments, MailAddress from)
        {
            Id = id;
            Subject = subject;
            Body = body;
            HasAttachments = hasAttachments;
            From = from;
        }

        public EwsItemId Id { get; }

        public string Subject { get; }

        public EwsBody Body { get; }

        public bool HasAttachments { get; }

        public MailAddress From { get; }
    }
}
