using System.Linq;
using PrineMex.LECServiceAgent.Interfaces.IDL;

namespace PrineMex.LECServiceAgent.Utilities
{
    /// <summary>
    /// Builds the user-facing tail of a failure message from a cloud request's errors.
    /// </summary>
    public static class ErrorMessageHelper
    {
        /// <summary>
        /// " error(s): first; second" for a request with error messages, empty text otherwise.
        /// </summary>
        public static string GenerateUserErrorMessagePart(ILecRequest request)
        {
            var messages = request?.ErrorMessages?.Where(m => !string.IsNullOrWhiteSpace(m)).ToList();
            if (messages == null || messages.Count == 0)
            {
                return string.Empty;
            }

            return " error(s): " + string.Join("; ", messages);
        }
    }
}
