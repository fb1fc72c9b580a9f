using System.Security;

namespace PrineMex.BL.ActiveDirectory
{
    /// <summary>
    /// An Active Directory domain being scanned and the account that reached it.
    /// </summary>
    public class Domain
    {
        public string DnsName { get; set; }

        public string NetbiosName { get; set; }

        /// <summary>The domain as an LDAP path, e.g. "dc=corp,dc=local".</summary>
        public string ADSIName { get; set; }

        public string Username { get; set; }

        public SecureString Password { get; set; }

        /// <summary>The credentials to try on the domain, as the active scan gathers them.</summary>
        public PrineMex.Utilities.Credentials.KeyRing credentials;

        public override string ToString()
        {
            return NetbiosName + " (" + DnsName + ")";
        }
    }
}
