namespace PrineMex.Utilities.Strings
{
    public static class StringHelpers
    {
        /// <summary>
        /// Escapes the forward slashes of a distinguished name ("OU=A/B,DC=x" gives "OU=A\/B,DC=x"),
        /// which an ADSI path would otherwise read as separators; a leading "LDAP://" or "GC://" and
        /// slashes already escaped stay as they are. Null stays null.
        /// </summary>
        public static string FixAdsiPath(string adsiPath)
        {
            if (adsiPath == null)
            {
                return null;
            }

            int start = adsiPath.IndexOf("://", System.StringComparison.Ordinal);
            start = start < 0 ? 0 : start + 3;
            var result = new System.Text.StringBuilder(adsiPath.Substring(0, start), adsiPath.Length + 8);
            for (int i = start; i < adsiPath.Length; i++)
            {
                if (adsiPath[i] == '/' && (i == start || adsiPath[i - 1] != '\\'))
                {
                    result.Append('\\');
                }

                result.Append(adsiPath[i]);
            }

            return result.ToString();
        }

        /// <summary>
        /// True when the text is a Guid equal to value, in any of the formats Guid.Parse reads.
        /// </summary>
        public static bool CompareToGuid(string text, System.Guid value)
        {
            return System.Guid.TryParse(text, out System.Guid parsed) && parsed == value;
        }

        /// <summary>
        /// The UTF-8 text that the base64 text encodes.
        /// </summary>
        public static string DecodeBase64String(string base64)
        {
            return System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(base64));
        }

        /// <summary>
        /// The DNS domain of an ADSI path, from its DC parts: "LDAP://OU=x,DC=corp,DC=local" gives
        /// "corp.local". A path without DC parts gives empty text.
        /// </summary>
        public static string GetDnsDomainFromAdsiPath(this string adsiPath)
        {
            var parts = new System.Collections.Generic.List<string>();
            foreach (string part in (adsiPath ?? string.Empty).Split(','))
            {
                string trimmed = part.Trim();
                int slash = trimmed.LastIndexOf('/');
                if (slash >= 0)
                {
                    trimmed = trimmed.Substring(slash + 1);
                }

                if (trimmed.StartsWith("DC=", System.StringComparison.OrdinalIgnoreCase))
                {
                    parts.Add(trimmed.Substring(3));
                }
            }

            return string.Join(".", parts);
        }

        /// <summary>
        /// The ADSI form of a DNS domain: "corp.local" gives "DC=corp,DC=local".
        /// </summary>
        public static string ConvertDnsToAdsi(this string dnsName)
        {
            var parts = (dnsName ?? string.Empty).Split(new[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);
            return string.Join(",", System.Array.ConvertAll(parts, p => "DC=" + p));
        }

        /// <summary>
        /// The number with its sign, also when positive: 2 gives "+2", -3.5 gives "-3.5".
        /// </summary>
        public static string AddSignToInputValue(double value)
        {
            return (value >= 0 ? "+" : string.Empty) + value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
