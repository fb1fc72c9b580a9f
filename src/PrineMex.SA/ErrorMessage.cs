/*
 * Holds an error code, an optional message, a credential check result and logging text, fixed at
 * construction, with helpers that compare the error to a code alone or to a code plus message.
 */
using PrineMex.Utilities.HttpClient;

namespace PrineMex.SA
{
    public class ErrorMessage
    {
        private readonly string _errorMsg;
        private readonly int _errorCode;
        private readonly CredentialCheckResult _credentialCheckResult;
        private readonly string _loggingMessage;

        /// <summary>
        /// Leaves the message null, so the two-argument IsSameError matches only when null is
        /// passed as the message.
        /// </summary>
        public ErrorMessage(int errorCode, CredentialCheckResult credentialCheckResult, string loggingMessage)
        {
            _errorCode = errorCode;
            _credentialCheckResult = credentialCheckResult;
            _loggingMessage = loggingMessage;
        }

        public ErrorMessage(int errorCode, string errorMessage, CredentialCheckResult credentialCheckResult, string loggingMessage)
        {
            _errorCode = errorCode;
            _errorMsg = errorMessage;
            _credentialCheckResult = credentialCheckResult;
            _loggingMessage = loggingMessage;
        }

        public string ErrorMsg
        {
            get { return _errorMsg; }
        }

        public int ErrorCode
        {
            get { return _errorCode; }
        }

        public CredentialCheckResult CredentialCheckResult
        {
            get { return _credentialCheckResult; }
        }

        public string LoggingMessage
        {
            get { return _loggingMessage; }
        }

        public bool IsSameError(int errorCode)
        {
            return errorCode == ErrorCode;
        }

        /// <summary>
        /// Both parts must match. The message test ignores case under invariant rules, so code 5
        /// with "Denied" matches an error holding 5 and "DENIED", and two null messages count as
        /// equal.
        /// </summary>
        public bool IsSameError(int errorCode, string errorMessage)
        {
            var equalCode = errorCode == ErrorCode;
            var equalError = string.Equals(errorMessage, ErrorMsg, System.StringComparison.InvariantCultureIgnoreCase);
            return equalCode && equalError;
        }
    }
}
