using System;
using System.Collections.Generic;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Utilities.Exceptions;

namespace PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling.ScanningTargets
{
    /// <summary>
    /// Adds acknowledgements to a handler's result list.
    /// </summary>
    public static class LecMessageResultExtensions
    {
        /// <summary>
        /// A failed acknowledgement carrying the innermost message of the exception.
        /// </summary>
        public static void AddResult(this List<LecMessageResult> results, OnPremToLecMessageAction action, Exception exception,
            string cloudId, string onPremId, string entity)
        {
            results.Add(LecMessageResult.CreateFailAcknowledgement(action, cloudId, onPremId, entity, exception?.GetInnermostExceptionMessage()));
        }
    }
}
