/*
 * Request result with no payload, holding only the shared success flag, error messages and error
 * code. Static factories build success or failure instances. The error code is never set by these
 * factories, so it keeps the enum's default value.
 */
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IDL;
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    public class LecRequest : ILecRequest
    {
        private bool requestResult;
        /// <summary>
        /// Initialised empty, so instances built by the factories without messages still expose a
        /// non-null list.
        /// </summary>
        private List<string> errorMessages = new List<string>();
        private ErrorCode errorCode;

        /// <inheritdoc />
        public bool RequestResult { get => requestResult; set => requestResult = value; }

        /// <inheritdoc />
        public List<string> ErrorMessages { get => errorMessages; set => errorMessages = value; }

        /// <inheritdoc />
        public ErrorCode ErrorCode { get => errorCode; set => errorCode = value; }

        /// <summary>
        ///     Create a success LecRequest.
        /// </summary>
        public static LecRequest CreateSuccess()
        {
            // Only the flag is set. `ErrorMessages` stays the empty list from the field
            // initialiser.
            return new LecRequest() { RequestResult = true };
        }

        /// <summary>
        ///     Create a failure LecRequest.
        /// </summary>
        public static LecRequest CreateFailure()
        {
            // Same as success but with the flag false. The message list stays empty, so a caller
            // sees failure with no reason attached.
            return new LecRequest() { RequestResult = false };
        }

        /// <summary>
        /// Failure carrying exactly one message.
        /// </summary>
        public static LecRequest CreateFailure(string errorMessage)
        {
            // Replaces the initial list with a new one-element list. A null argument yields a list
            // holding one null entry.
            return new LecRequest() { RequestResult = false, ErrorMessages = new List<string>() { errorMessage} };
        }
    }
}
