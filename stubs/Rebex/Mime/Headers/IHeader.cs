// Stands in for Rebex.Mime.Headers.IHeader (Rebex components, paid): a parsed header value.
namespace Rebex.Mime.Headers
{
    public interface IHeader
    {
        string ToString();
    }
}
