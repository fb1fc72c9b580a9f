using System;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.Utilities.Exceptions
{
    /// <summary>
    /// Thrown while checking a credential when the outcome is already known; carries that outcome to
    /// the catch that reports it.
    /// </summary>
    public class CredentialCheckException : Exception
    {
        public CredentialCheckException(string message, CredentialCheckResult credentialCheckResult)
            : base(message)
        {
            CredentialCheckResult = credentialCheckResult;
        }

        public CredentialCheckResult CredentialCheckResult { get; }
    }
}
