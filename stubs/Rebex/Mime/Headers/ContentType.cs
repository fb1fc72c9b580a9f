// Stands in for Rebex.Mime.Headers.ContentType (Rebex components, paid): a part's media type.
namespace Rebex.Mime.Headers
{
    public class ContentType : IHeader
    {
        public ContentType(string mediaType)
        {
            MediaType = (mediaType ?? "application/octet-stream").ToLowerInvariant();
        }

        public string MediaType { get; }

        public override string ToString()
        {
            return MediaType;
        }
    }
}
