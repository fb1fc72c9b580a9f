using System.Collections.Generic;
using System.Linq;
using PrineMex.Utilities.Strings;

namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// Helpers on stored credentials.
    /// </summary>
    public static class CredentialExtensions
    {
        /// <summary>
        /// The password sudo asks for when scanning with this SSH credential: its own sudo
        /// password (Password2, else its password) for an SSH-sudo credential, otherwise that of an
        /// SSH-sudo credential of the same user among the asset's credentials; null when commands
        /// are not to run through sudo.
        /// </summary>
        public static string GetSudo(this ICredential credential, IEnumerable<ICredential> credentials)
        {
            ICredential sudo = credential.Type == CredentialType.SSHSudo
                ? credential
                : credentials?.FirstOrDefault(c => c.Type == CredentialType.SSHSudo && string.Equals(c.Username, credential.Username, System.StringComparison.OrdinalIgnoreCase));
            if (sudo == null)
            {
                return null;
            }

            string password = sudo.Password2?.SecureStringToString();
            return string.IsNullOrEmpty(password) ? sudo.Password?.SecureStringToString() : password;
        }
    }
}
