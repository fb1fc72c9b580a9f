// Stands in for Rebex.Net.EwsPageView (Rebex components, paid): which page of a folder's items to list.
namespace Rebex.Net
{
    public class EwsPageView
    {
        private EwsPageView(int offset, int maxItems)
        {
            Offset = offset;
            MaxItems = maxItems;
        }

        public int Offset { get; }

        public int MaxItems { get; }

        public static EwsPageView CreateIndexed(int offset, int maxItems)
        {
            return new EwsPageView(offset, maxItems);
        }
    }
}
