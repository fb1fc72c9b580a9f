namespace PrineMex.BL.Mailing.Sanitizer
{
    /// <summary>
    /// Removes script and other unsafe markup from HTML stored by users (helpdesk messages) before
    /// it is shown; the work is done by the HtmlSanitizer package (Ganss.Xss).
    /// </summary>
    public static class HtmlSanitizer
    {
        public static string SanitizeHtml(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return html ?? string.Empty;
            }

            var sanitizer = new Ganss.Xss.HtmlSanitizer();
            sanitizer.AllowedSchemes.Add("data");
            sanitizer.AllowedSchemes.Add("cid");
            return sanitizer.Sanitize(html);
        }
    }
}
