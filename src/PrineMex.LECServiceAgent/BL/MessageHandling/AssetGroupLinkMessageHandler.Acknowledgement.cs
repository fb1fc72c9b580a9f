using System;
using System.Collections.Generic;
using PrineMex.Domain.Lec.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public partial class AssetGroupLinkMessageHandler
    {
        /// <summary>
        /// Adds the acknowledgement of one item to the results; a failure is logged.
        /// </summary>
        private void AddMessageResult(OnPremToLecMessageAction action, string cloudId, string onPremId, List<LecMessageResult> results, string entity,
            bool success = false, Exception exception = null, string message = null)
        {
            AddAcknowledgementSuccessToList(action, cloudId, onPremId, results, entity, success, exception, message);
        }
    }
}
