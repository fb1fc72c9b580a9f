// Stands in for Rebex.Net.ImapSearchParameter (Rebex components, paid): one IMAP search criterion, made into a MailKit query.
using MailKit;
using MailKit.Search;

namespace Rebex.Net
{
    public class ImapSearchParameter
    {
        private ImapSearchParameter(SearchQuery query)
        {
            Query = query;
        }

        internal SearchQuery Query { get; }

        /// <summary>Messages that carry none of the given flags.</summary>
        public static ImapSearchParameter HasFlagsNoneOf(ImapMessageFlags flags)
        {
            return new ImapSearchParameter(SearchQuery.NotFlags(ToMailKit(flags)));
        }

        private static MessageFlags ToMailKit(ImapMessageFlags flags)
        {
            var result = MessageFlags.None;
            if ((flags & ImapMessageFlags.Seen) != 0) result |= MessageFlags.Seen;
            if ((flags & ImapMessageFlags.Answered) != 0) result |= MessageFlags.Answered;
            if ((flags & ImapMessageFlags.Flagged) != 0) result |= MessageFlags.Flagged;
            if ((flags & ImapMessageFlags.Deleted) != 0) result |= MessageFlags.Deleted;
            if ((flags & ImapMessageFlags.Draft) != 0) result |= MessageFlags.Draft;
            if ((flags & ImapMessageFlags.Recent) != 0) result |= MessageFlags.Recent;
            return result;
        }
    }
}
