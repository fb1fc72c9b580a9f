// Stands in for the body of Rebex.Net.EwsMessageInfo (Rebex components, paid).
namespace Rebex.Net
{
    public class EwsBody
    {
        private EwsBody(string content)
        {
            Content = content;
        }

        public string Content { get; }
    }
}
