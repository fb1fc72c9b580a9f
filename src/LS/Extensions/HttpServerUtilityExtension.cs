using System.Web;

namespace LS.Extensions
{
    public static class HttpServerUtilityExtension
    {
        /// <summary>
        /// Encodes text for an HTML attribute value, as HttpUtility does, beside the page's own
        /// Server.HtmlEncode.
        /// </summary>
        public static string HtmlAttributeEncode(this HttpServerUtility server, string text)
        {
            return HttpUtility.HtmlAttributeEncode(text);
        }
    }
}
