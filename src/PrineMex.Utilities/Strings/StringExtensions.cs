using System;

namespace PrineMex.Utilities.Strings
{
    /// <summary>
    /// Small text helpers used as extension methods.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// The text with its first letter in upper case and the rest in lower case
        /// ("ACTIVE" gives "Active"); null and empty text come back unchanged.
        /// </summary>
        public static string UpperFirst(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return char.ToUpperInvariant(text[0]) + text.Substring(1).ToLowerInvariant();
        }

        /// <summary>
        /// Ordinal comparison without regard to case; two nulls are equal.
        /// </summary>
        public static bool EqualsIgnoreCase(this string text, string other)
        {
            return string.Equals(text, other, StringComparison.OrdinalIgnoreCase);
        }
    }
}
