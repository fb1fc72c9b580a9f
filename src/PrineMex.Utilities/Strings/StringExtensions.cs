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

        /// <summary>
        /// The text with only the first occurrence of oldValue (compared as given) replaced; text without it comes
        /// back unchanged.
        /// </summary>
        public static string ReplaceFirst(this string text, string oldValue, string newValue, StringComparison comparison)
        {
            int index = text.IndexOf(oldValue, comparison);
            return index < 0 ? text : text.Substring(0, index) + newValue + text.Substring(index + oldValue.Length);
        }

        /// <summary>
        /// The OS code of a Windows version as the assets store it: its first three parts ("10.0.17763.1697" gives
        /// "10.0.17763"); null or blank text gives null.
        /// </summary>
        public static string GetWindowsOsCode(this string osVersion)
        {
            if (string.IsNullOrWhiteSpace(osVersion))
            {
                return null;
            }

            var parts = osVersion.Trim().Split('.');
            return string.Join(".", parts, 0, Math.Min(parts.Length, 3));
        }

        /// <summary>
        /// The first text that is not null or blank; null when there is none.
        /// </summary>
        public static string Coalesce(this System.Collections.Generic.IEnumerable<string> values)
        {
            foreach (var value in values)
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    return value;
                }
            }

            return null;
        }
    }
}
