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
