/*
 * Request result that carries a list of `RemoteConfiguration` entries alongside the shared success
 * flag, error messages and error code. The list fields start empty.
 */
using PrineMex.Domain.Configuration;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IDL;
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Enterprise
{

    public class LecDynamicCredentials : ILecRequest
    {
        /// <summary>
        /// Public field, not a property, initialised to an empty list. Callers can add entries
        /// without a null check, but any caller can also replace or null the list.
        /// </summary>
        public List<RemoteConfiguration> DynamicCredentials = new List<RemoteConfiguration>();
        private bool requestResult;
        /// <summary>
        /// Starts empty, but the setter accepts any list, including null, so readers cannot assume
        /// it is non-null.
        /// </summary>
        private List<string> errorMessages = new List<string>();
        /// <summary>
        /// Left at the enum's default value unless a caller assigns it.
        /// </summary>
        private ErrorCode errorCode;

        /// <inheritdoc/>
        public bool RequestResult
        {
            get => requestResult;
            set => requestResult = value;
        }

        /// <inheritdoc/>
        public List<string> ErrorMessages
        {
            get => errorMessages;
            set => errorMessages = value;
        }

        /// <inheritdoc/>
        public ErrorCode ErrorCode
        {
            get => errorCode;
            set => errorCode = value;
        }
    }
}
