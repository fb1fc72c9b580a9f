// Stands in for Rebex.Net.ImapMessageFlags (Rebex components, paid): the system flags of an IMAP message.
using System;

namespace Rebex.Net
{
    [Flags]
    public enum ImapMessageFlags
    {
        None = 0,
        Seen = 1,
        Answered = 2,
        Flagged = 4,
        Deleted = 8,
        Draft = 16,
        Recent = 32,
    }
}
