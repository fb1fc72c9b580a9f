using System.Collections.Generic;
using System.Globalization;

namespace LS
{
    /// <summary>
    /// Text helpers used as extension methods by the pages.
    /// </summary>
    public static class StringExtensions
    {
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        public static string Join(this IEnumerable<string> values, string separator)
        {
            return string.Join(separator, values);
        }

        /// <summary>
        /// The text in the current user's language (Tr.Do without encoding).
        /// </summary>
        public static string Translate(this string text)
        {
            return Tr.Do(text, Tr.TranslationEncoding.Raw);
        }

        /// <summary>
        /// The text with its first letter in upper case (Strings.UCaseFirst).
        /// </summary>
        public static string UCaseFirst(this string text)
        {
            return Strings.UCaseFirst(text);
        }
    }
}
