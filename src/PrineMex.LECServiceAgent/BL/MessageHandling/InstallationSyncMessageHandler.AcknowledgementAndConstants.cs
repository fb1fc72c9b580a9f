using System;
using System.Collections.Generic;
using PrineMex.Domain.Lec.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public partial class InstallationSyncMessageHandler
    {
        /// <summary>
        /// Adds the acknowledgement of one item to the results; a failure is logged.
        /// </summary>
        private void LogActionResult(OnPremToLecMessageAction action, string cloudId, string onPremId, List<LecMessageResult> results, string entity,
            bool success, Exception exception = null, string message = null)
        {
            AddAcknowledgementSuccessToList(action, cloudId, onPremId, results, entity, success, exception, message);
        }

        /// <summary>
        /// The installation commands of the cloud platform (lower case, as the command's action is
        /// compared).
        /// </summary>
        private static class InstallationActions
        {
            public const string Unlink = "unlinkinstallation";

            public const string Relink = "relinkinstallation";

            public const string Remove = "removeinstallation";
        }

        /// <summary>
        /// Suffixes of the entity name in the results of the installation commands.
        /// </summary>
        private static class HandlerConstants
        {
            public const string RemoveInstallation = "RemoveInstallation";

            public const string InstallationActions = "InstallationActions";
        }

        private static class MessageHandlerConstants
        {
            public const string RoundTripConnection = "RoundTripConnection";
        }
    }
}
