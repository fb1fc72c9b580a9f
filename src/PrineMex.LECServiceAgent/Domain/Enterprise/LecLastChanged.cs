using System;
using System.Collections.Generic;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IDL;

namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    /// <summary>
    ///     Represents the license time in seconds last change for a particular installation ID.
    /// </summary>
    public class LecLastChanged : ILecRequest
    {
        private DateTime lastchanged;
        private bool requestResult;
        private List<string> errorMessages = new List<string>();
        private ErrorCode errorCode;

        /// <summary>
        ///     Gets or sets the last changed time.
        /// </summary>
        /// <value>
        ///     The last changed time.
        /// </value>
        public DateTime LastChanged
        {
            // DateTime kind is not fixed here; callers must agree on UTC or local.
            get { return lastchanged; }
            set { lastchanged = value; }
        }

        /// <inheritdoc />
        public bool RequestResult
        {
            get => requestResult;
            set => requestResult = value;
        }

        /// <inheritdoc />
        public List<string> ErrorMessages
        {
            get => errorMessages;
            set => errorMessages = value;
        }

        /// <inheritdoc />
        public ErrorCode ErrorCode
        {
            get => errorCode;
            set => errorCode = value;
        }
    }
}
