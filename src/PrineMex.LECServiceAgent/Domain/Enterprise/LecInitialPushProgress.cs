/*
 * Request result that reports an `InitialPushStatus` together with the shared success flag, error
 * messages and error code. `RequestResult` is false until set.
 */
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IDL;
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    public class LecInitialPushProgress : ILecRequest
    {
        /// <summary>
        /// Holds the enum's default value until a caller assigns a status.
        /// </summary>
        private InitialPushStatus status;
        private bool requestResult;
        /// <summary>
        /// Initialised empty so messages can be added directly. The setter can replace the list.
        /// </summary>
        private List<string> errorMessages = new List<string>();
        private ErrorCode errorCode;

        public InitialPushStatus Status
        {
            get => status;
            set => status = value;
        }

        public bool RequestResult
        {
            get => requestResult;
            set => requestResult = value;
        }

        public List<string> ErrorMessages
        {
            get => errorMessages;
            set => errorMessages = value;
        }

        public ErrorCode ErrorCode
        {
            get => errorCode;
            set => errorCode = value;
        }
    }
}
