using System;
using System.Collections.Generic;
using PrineMex.Domain.Lec.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public partial class SystemWarrantyQueueMessageHandler
    {
        /// <summary>
        /// Adds the acknowledgement of one item to the results; a failure is logged.
        /// </summary>
        private void LogMessage(OnPremToLecMessageAction action, string cloudId, string onPremId, List<LecMessageResult> results, string entity,
            bool success, Exception exception = null, string message = null)
        {
            AddAcknowledgementSuccessToList(action, cloudId, onPremId, results, entity, success, exception, message);
        }

        /// <summary>
        /// The custom actions this handler takes (lower case, as the command's action is compared).
        /// </summary>
        private static class LecMessageActionJson
        {
            public const string ProcessSystemForWarranty = "processsystemforwarranty";
        }
    }
}
