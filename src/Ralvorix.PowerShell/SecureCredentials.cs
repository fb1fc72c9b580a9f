using System.Security;

namespace Ralvorix.PowerShell
{
    /// <summary>
    /// A user name and password, both held as SecureString, for a remote PowerShell session.
    /// </summary>
    public class SecureCredentials
    {
        public SecureCredentials(SecureString userName, SecureString password)
        {
            UserName = userName;
            Password = password;
        }

        public SecureString UserName { get; }

        public SecureString Password { get; }
    }
}
