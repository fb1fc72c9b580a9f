using System;

namespace PrineMex.Utilities.URI
{
    /// <summary>
    /// URL text helpers.
    /// </summary>
    public static class UriHelper
    {
        /// <summary>
        /// The URL with a scheme: one that already names http:// or https:// comes back as it is;
        /// otherwise "http://" (useHttp) or "https://" is put in front. Blank text comes back as it is.
        /// </summary>
        public static string SetValidProtocolToUrl(string url, bool useHttp)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return url;
            }

            var trimmed = url.Trim();
            if (trimmed.StartsWith(Uri.UriSchemeHttp + Uri.SchemeDelimiter, StringComparison.OrdinalIgnoreCase) ||
                trimmed.StartsWith(Uri.UriSchemeHttps + Uri.SchemeDelimiter, StringComparison.OrdinalIgnoreCase))
            {
                return trimmed;
            }

            return (useHttp ? Uri.UriSchemeHttp : Uri.UriSchemeHttps) + Uri.SchemeDelimiter + trimmed;
        }
    }
}
