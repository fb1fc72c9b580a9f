using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text.RegularExpressions;

namespace PrineMex.Utilities.Strings
{
    /// <summary>
    /// String helpers of the service.
    /// </summary>
    public static class MyStrings
    {
        /// <summary>
        /// Copies the text into a read-only SecureString; null gives null.
        /// </summary>
        public static SecureString StringToSecureString(this string text)
        {
            if (text == null)
            {
                return null;
            }

            var secure = new SecureString();
            foreach (var c in text)
            {
                secure.AppendChar(c);
            }

            secure.MakeReadOnly();
            return secure;
        }

        /// <summary>
        /// Reads a SecureString back into plain text; null gives null.
        /// </summary>
        public static string SecureStringToString(this SecureString secure)
        {
            if (secure == null)
            {
                return null;
            }

            var pointer = IntPtr.Zero;
            try
            {
                pointer = Marshal.SecureStringToGlobalAllocUnicode(secure);
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }

        /// <summary>
        /// At most length characters from the left; null counts as empty.
        /// </summary>
        public static string Left(this string text, int length)
        {
            if (string.IsNullOrEmpty(text) || length <= 0)
            {
                return string.Empty;
            }

            return text.Length <= length ? text : text.Substring(0, length);
        }

        /// <summary>
        /// At most length characters from the right; null counts as empty.
        /// </summary>
        public static string Right(this string text, int length)
        {
            if (string.IsNullOrEmpty(text) || length <= 0)
            {
                return string.Empty;
            }

            return text.Length <= length ? text : text.Substring(text.Length - length);
        }

        /// <summary>
        /// The text from a zero-based start to its end; a start past the end gives empty text.
        /// </summary>
        public static string Mid(string text, int start)
        {
            if (string.IsNullOrEmpty(text) || start >= text.Length)
            {
                return string.Empty;
            }

            return text.Substring(Math.Max(start, 0));
        }

        /// <summary>
        /// At most length characters from a zero-based start.
        /// </summary>
        public static string Mid(string text, int start, int length)
        {
            string rest = Mid(text, start);
            return rest.Length <= length ? rest : rest.Substring(0, Math.Max(length, 0));
        }

        /// <summary>
        /// The zero-based position of find in text, -1 when it is not there.
        /// </summary>
        public static int InStr(string text, string find)
        {
            return (text ?? string.Empty).IndexOf(find, StringComparison.Ordinal);
        }

        /// <summary>
        /// Lower case (invariant); null gives empty text.
        /// </summary>
        public static string LCase(this string text)
        {
            return (text ?? string.Empty).ToLowerInvariant();
        }

        /// <summary>
        /// Upper case (invariant); null gives empty text.
        /// </summary>
        public static string UCase(this string text)
        {
            return (text ?? string.Empty).ToUpperInvariant();
        }

        /// <summary>
        /// Every occurrence of find replaced; null text gives empty text.
        /// </summary>
        public static string Replace(string text, string find, string replacement)
        {
            return string.IsNullOrEmpty(text) ? string.Empty : text.Replace(find, replacement);
        }

        /// <summary>
        /// The value's text without surrounding white space; null and DBNull give empty text.
        /// </summary>
        public static string Trim(object value)
        {
            return value == null || value is DBNull ? string.Empty : value.ToString().Trim();
        }

        public static string VbLf()
        {
            return "\n";
        }

        /// <summary>
        /// Case-insensitive search; null text contains nothing.
        /// </summary>
        public static bool CaseInsensitiveContains(this string text, string value)
        {
            return text != null && value != null && text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// The text without control characters (such as the NULs and line breaks some WMI
        /// providers leave in their strings).
        /// </summary>
        public static string RemoveJunk(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            var result = new System.Text.StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (!char.IsControl(c))
                {
                    result.Append(c);
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// The text with each character a file name may not hold replaced by an underscore.
        /// </summary>
        public static string FixFilename(this string text)
        {
            var chars = (text ?? string.Empty).ToCharArray();
            var invalid = System.IO.Path.GetInvalidFileNameChars();
            for (int i = 0; i < chars.Length; i++)
            {
                if (Array.IndexOf(invalid, chars[i]) >= 0)
                {
                    chars[i] = '_';
                }
            }

            return new string(chars);
        }

        /// <summary>
        /// SQL LIKE matching without regard to case: % stands for any text, _ for one character.
        /// </summary>
        public static bool Like(this string text, string pattern)
        {
            if (text == null || pattern == null)
            {
                return false;
            }

            string regex = "^" + Regex.Escape(pattern).Replace("%", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(text, regex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        /// <summary>
        /// Compares two dotted version numbers part by part ("1.10" is newer than "1.9"): above 0
        /// when text is newer, below 0 when older, 0 when equal. Missing parts count as 0.
        /// </summary>
        public static int CompareVersions(this string text, string other)
        {
            string[] left = (text ?? string.Empty).Split('.');
            string[] right = (other ?? string.Empty).Split('.');
            for (int i = 0; i < Math.Max(left.Length, right.Length); i++)
            {
                long.TryParse(i < left.Length ? left[i] : "0", out long a);
                long.TryParse(i < right.Length ? right[i] : "0", out long b);
                if (a != b)
                {
                    return a.CompareTo(b);
                }
            }

            return 0;
        }

        /// <summary>
        /// The software name to store once for every version: the name without its version at the
        /// end ("Tool 1.2.3" with version "1.2.3" gives "Tool"), with runs of spaces made one.
        /// </summary>
        public static string CleanSoftwareName(this string name, string version)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }

            var cleaned = Regex.Replace(name.Trim(), @"\s+", " ");
            if (!string.IsNullOrWhiteSpace(version))
            {
                var trimmedVersion = version.Trim();
                if (cleaned.Length > trimmedVersion.Length && cleaned.EndsWith(trimmedVersion, StringComparison.OrdinalIgnoreCase))
                {
                    var withoutVersion = cleaned.Substring(0, cleaned.Length - trimmedVersion.Length).TrimEnd(' ', '-', '_', '(', ',');
                    if (withoutVersion.EndsWith(" v", StringComparison.OrdinalIgnoreCase))
                    {
                        withoutVersion = withoutVersion.Substring(0, withoutVersion.Length - 2);
                    }

                    if (withoutVersion.Length > 0)
                    {
                        cleaned = withoutVersion.TrimEnd();
                    }
                }
            }

            return cleaned;
        }
    }
}
