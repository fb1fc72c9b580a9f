namespace LS.Extensions.HtmlSanitizer
{
    /// <summary>
    /// Strips script and other unsafe markup from HTML that users wrote (ticket notes, article
    /// text) before it is shown; the work is done by the HtmlSanitizer package (Ganss.Xss).
    /// </summary>
    public static class HtmlSanitizer
    {
        /// <summary>
        /// The HTML with unsafe tags, attributes and URLs removed. allowedTags are allowed on top
        /// of the default safe tags.
        /// </summary>
        public static string SanitizeHtml(string html, string[] allowedTags = null)
        {
            if (string.IsNullOrEmpty(html))
            {
                return html ?? "";
            }
            var sanitizer = new Ganss.Xss.HtmlSanitizer();
            sanitizer.AllowedSchemes.Add("data");
            sanitizer.AllowedSchemes.Add("cid");
            if (allowedTags != null)
            {
                foreach (string tag in allowedTags)
                {
                    sanitizer.AllowedTags.Add(tag);
                }
            }
            return sanitizer.Sanitize(html);
        }
    }
}
