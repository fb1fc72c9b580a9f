/*
 * Request result that carries a token string together with the shared success flag, error messages
 * and error code. A fresh instance reports failure (`RequestResult` false) with a null token and
 * an empty message list.
 */
using System.Collections.Generic;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IDL;

namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    public class LecLicenseToken : ILecRequest
    {
        /// <summary>
        /// Null until assigned. No format check is applied to the token.
        /// </summary>
        private string token;
        private bool requestResult;
        /// <summary>
        /// Starts as an empty list so callers can add to it directly. The setter can swap in
        /// another list or null.
        /// </summary>
        private List<string> errorMessages = new List<string>();
        private ErrorCode errorCode;

        public string Token
        {
            get { return token; }
            set { token = value; }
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
