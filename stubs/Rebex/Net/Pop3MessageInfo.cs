// Stands in for Rebex.Net.Pop3MessageInfo (Rebex components, paid): one entry of a POP3 message list.
using Rebex.Mime.Headers;

namespace Rebex.Net
{
    public class Pop3MessageInfo
    {
        internal Pop3MessageInfo(int sequenceNumber, string uniqueId)
        {
            SequenceNumber = sequenceNumber;
            UniqueId = uniqueId;
        }

        /// <summary>1-based number of the message in this session.</summary>
        public int SequenceNumber { get; }

        public string UniqueId { get; }

        /// <summary>The list reads no headers: empty.</summary>
        public string Subject => string.Empty;

        /// <summary>The list reads no headers: empty.</summary>
        public MailAddressCollection From { get; } = new MailAddressCollection();
    }
}
