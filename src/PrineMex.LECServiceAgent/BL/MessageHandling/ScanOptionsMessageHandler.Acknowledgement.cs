using System;
using System.Collections.Generic;
using PrineMex.Domain.Lec.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public partial class ScanOptionsMessageHandler
    {
        /// <summary>
        /// Adds the acknowledgement of one item to the results; a failure is logged.
        /// </summary>
        private void CreateResult(OnPremToLecMessageAction action, string cloudId, string onPremId, List<LecMessageResult> results, string entity,
            bool isSuccessful = false, Exception ex = null, string customSuccessMessage = null)
        {
            AddAcknowledgementSuccessToList(action, cloudId, onPremId, results, entity, isSuccessful, ex, customSuccessMessage);
        }
    }
}
