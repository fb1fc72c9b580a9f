using System;
using System.Collections.Generic;
using PrineMex.Domain.Lec.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public partial class ChromeOsScanningTargetMessageHandler
    {
        /// <summary>
        /// Adds the acknowledgement of one item to the results; a failure is logged.
        /// </summary>
        private void LogHandleMessageError(OnPremToLecMessageAction action, string cloudId, string onPremId, List<LecMessageResult> results, string entity,
            bool success, Exception exception = null, string message = null)
        {
            AddAcknowledgementSuccessToList(action, cloudId, onPremId, results, entity, success, exception, message);
        }

        /// <summary>
        /// How the contexts of this handler are named in the context factory's log.
        /// </summary>
        private const int LocalCallElement = 0;

        private const string NAMESPACE = "PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets.ChromeOsScanningTargetMessageHandler";
    }
}
