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
    }
}
