namespace Ralvorix.PassiveScanning.Tools
{
    /// <summary>
    /// String helpers in the manner of VB.Net.
    /// </summary>
    public static class MyStrings
    {
        /// <summary>
        /// Returns the first value that is neither null nor empty, or null when there is none.
        /// </summary>
        public static string Coalesce(params string[] values)
        {
            foreach (string value in values)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    return value;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns at most length characters from the left side; null counts as empty.
        /// </summary>
        public static string Left(string text, int length)
        {
            if (string.IsNullOrEmpty(text) || length <= 0)
            {
                return string.Empty;
            }

            return text.Length <= length ? text : text.Substring(0, length);
        }
    }
}
