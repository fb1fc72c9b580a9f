using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace LS
{
    /// <summary>
    /// String helpers in the style of the old Basic functions. Positions are 0-based; InStr
    /// gives -1 when the text is not found.
    /// </summary>
    public static class Strings
    {
        public static string UCaseFirst(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text ?? "";
            }
            return char.ToUpper(text[0], CultureInfo.CurrentCulture) + text.Substring(1);
        }

        public static string LCase(string text)
        {
            return (text ?? "").ToLower(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Splits a camel-cased name into words: "ManagerDisplayName" gives "Manager Display
        /// Name", "OSVersion" gives "OS Version".
        /// </summary>
        public static string CamelCaseSplit(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text ?? "";
            }
            string split = Regex.Replace(text, @"(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
            return Regex.Replace(split, @"\s{2,}", " ");
        }

        /// <summary>
        /// Capitalizes each word; underscores and hyphens between words are dropped:
        /// "security_groups" gives "SecurityGroups", "my tickets" gives "My Tickets".
        /// </summary>
        public static string CamelCase(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text ?? "";
            }
            var result = new StringBuilder(text.Length);
            bool startOfWord = true;
            foreach (char c in text)
            {
                if (c == '_' || c == '-')
                {
                    startOfWord = true;
                    continue;
                }
                result.Append(startOfWord ? char.ToUpper(c, CultureInfo.CurrentCulture) : c);
                startOfWord = c == ' ';
            }
            return result.ToString();
        }

        public static string Replace(string text, string oldValue, string newValue)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(oldValue))
            {
                return text ?? "";
            }
            return text.Replace(oldValue, newValue ?? "");
        }

        /// <summary>
        /// Replaces each of the old values by the new value.
        /// </summary>
        public static string ReplaceAll(string text, string[] oldValues, string newValue)
        {
            return oldValues.Aggregate(text ?? "", (current, oldValue) => Replace(current, oldValue, newValue));
        }

        /// <summary>
        /// The 0-based position of find in text, -1 when it is not there.
        /// </summary>
        public static int InStr(string text, string find)
        {
            if (text == null || string.IsNullOrEmpty(find))
            {
                return -1;
            }
            return text.IndexOf(find, StringComparison.Ordinal);
        }

        /// <summary>
        /// The first length characters (the whole text when it is shorter).
        /// </summary>
        public static string Left(string text, int length)
        {
            text = text ?? "";
            return length >= text.Length ? text : text.Substring(0, Math.Max(0, length));
        }

        /// <summary>
        /// The text from the 0-based position start to the end.
        /// </summary>
        public static string Mid(string text, int start)
        {
            text = text ?? "";
            return start >= text.Length ? "" : text.Substring(Math.Max(0, start));
        }

        public static string Trim(string text)
        {
            return (text ?? "").Trim();
        }

        /// <summary>
        /// Shortens a text to at most maxLength characters, keeping its last keepEnd characters
        /// (e.g. a file extension) after "...".
        /// </summary>
        public static string Shorten(string text, int maxLength, int keepEnd)
        {
            text = text ?? "";
            if (text.Length <= maxLength)
            {
                return text;
            }
            int head = Math.Max(0, maxLength - keepEnd - 3);
            return text.Substring(0, head) + "..." + text.Substring(text.Length - keepEnd);
        }

        public static bool IsDBNullOrEmpty(object value)
        {
            return value == null || value == DBNull.Value || value.ToString() == "";
        }

        public static string StripLeftSlash(string text)
        {
            return (text ?? "").TrimStart('/', '\\');
        }
    }
}
