using System;
using System.Collections.Generic;
using PrineMex.Domain.Lec.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public abstract partial class ScanningTargetMessageHandler<T, TDto>
    {
        /// <summary>
        /// Adds the acknowledgement of one item to the results; a failure is logged.
        /// </summary>
        protected void UpdateLecAndCreateAcknowledgement(OnPremToLecMessageAction action, string cloudId, string onPremId, List<LecMessageResult> results, string entity,
            bool success, Exception exception = null, string message = null)
        {
            AddAcknowledgementSuccessToList(action, cloudId, onPremId, results, entity, success, exception, message);
        }

        /// <summary>
        /// The custom actions of scanning targets (lower case, as the command's action is compared).
        /// </summary>
        protected static class LecMessageRequestTypes
        {
            public const string ScanNow = "scannow";
        }
    }
}
