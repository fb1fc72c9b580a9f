// Stands in for Rebex.Net.EwsItemId (Rebex components, paid): names an Exchange item.
namespace Rebex.Net
{
    public class EwsItemId
    {
        private EwsItemId(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public override string ToString()
        {
            return Id;
        }
    }
}
