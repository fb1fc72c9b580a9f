using System;
using Microsoft.IdentityModel.Tokens;

namespace PrineMex.LECServiceAgent.Exceptions
{
    /// <summary>
    /// A licence token with a valid signature that was not issued for this installation.
    /// </summary>
    public class SecurityTokenInvalidInstallationException : SecurityTokenValidationException
    {
        public SecurityTokenInvalidInstallationException(string message) : base(message)
        {
        }
    }
}
