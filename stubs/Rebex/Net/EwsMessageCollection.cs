// Stands in for Rebex.Net.EwsMessageCollection (Rebex components, paid): a page of an Exchange folder listing.
using System.Collections.ObjectModel;

namespace Rebex.Net
{
    public class EwsMessageCollection : Collection<EwsMessageInfo>
    {
    }
}
