// Stands in for Rebex.Net.ImapMessageInfo (Rebex components, paid): what a search tells of one message (envelope, no body).
using Rebex.Mime.Headers;

namespace Rebex.Net
{
    public class ImapMessageInfo
    {
        internal ImapMessageInfo(string uniqueId, string subject, MailAddressCollection from, bool hasAttachment)
        {
            UniqueId = uniqueId;
            Subject = subject ?? string.Empty;
            From = from ?? new MailAddressCollection();
            HasAttachment = hasAttachment;
        }

        public string UniqueId { get; }

        public string Subject { get; }

        public MailAddressCollection From { get; }

        /// <summary>Not fetched by a search: null.</summary>
        public string BodyHtml => null;

        /// <summary>Not fetched by a search: null.</summary>
        public string BodyText => null;

        public bool HasAttachment { get; }
    }
}
