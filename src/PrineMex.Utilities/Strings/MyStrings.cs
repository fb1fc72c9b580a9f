using System;
using System.Runtime.InteropServices;
using System.Security;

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
    }
}
