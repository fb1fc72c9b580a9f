using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Ralvorix.PowerShell
{
    /// <summary>
    /// A user name and password, both held as SecureString, for a remote PowerShell session.
    /// </summary>
    public class SecureCredentials : IDisposable
    {
        public SecureCredentials(SecureString userName, SecureString password)
        {
            UserName = userName;
            Password = password;
        }

        public SecureString UserName { get; }

        public SecureString Password { get; }

        /// <summary>
        /// The user name as plain text, for logs and for scripts that name the user.
        /// </summary>
        public string PlainUserName
        {
            get
            {
                if (UserName == null)
                {
                    return null;
                }

                var pointer = IntPtr.Zero;
                try
                {
                    pointer = Marshal.SecureStringToGlobalAllocUnicode(UserName);
                    return Marshal.PtrToStringUni(pointer);
                }
                finally
                {
                    Marshal.ZeroFreeGlobalAllocUnicode(pointer);
                }
            }
        }

        /// <summary>
        /// Clears the user name and password from memory.
        /// </summary>
        public void Dispose()
        {
            UserName?.Dispose();
            Password?.Dispose();
        }
    }
}
