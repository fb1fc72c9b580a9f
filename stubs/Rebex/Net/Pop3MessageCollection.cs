// Stands in for Rebex.Net.Pop3MessageCollection (Rebex components, paid): a POP3 message list.
using System.Collections.ObjectModel;

namespace Rebex.Net
{
    public class Pop3MessageCollection : Collection<Pop3MessageInfo>
    {
    }
}
