// Stands in for Rebex.Net.ImapMessageCollection (Rebex components, paid): the result of an IMAP search.
using System.Collections.ObjectModel;

namespace Rebex.Net
{
    public class ImapMessageCollection : Collection<ImapMessageInfo>
    {
    }
}
