using System.Security;

namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// The outcome of a deployment's access check on a computer: whether it could be reached, and
    /// the account that reached it.
    /// </summary>
    public class DeploymentAccess
    {
        public bool AccessOk { get; set; }

        /// <summary>
        /// The account as "DOMAIN\user" or "user"; null when no credential was needed or found.
        /// </summary>
        public string UserName { get; set; }

        public SecureString Password { get; set; }
    }
}
