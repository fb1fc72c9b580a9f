using System;
using System.Collections.Generic;
using PrineMex.Domain.Lec.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets
{
    public partial class AdDomainScanningTargetMessageHandler
    {
        /// <summary>
        /// Adds the acknowledgement of one item to the results; a failure is logged.
        /// </summary>
        private void AddErrorResult(OnPremToLecMessageAction action, string cloudId, string onPremId, List<LecMessageResult> results, string entity,
            bool success, Exception exception = null, string message = null)
        {
            AddAcknowledgementSuccessToList(action, cloudId, onPremId, results, entity, success, exception, message);
        }

        private static readonly string className = nameof(AdDomainScanningTargetMessageHandler);

        /// <summary>
        /// Ids of what a context is opened for, for the context factory's log.
        /// </summary>
        private static class LogEntity
        {
            public const int AllScanningTargetTypes = 1;

            public const int ActiveDirectorySites = 2;
        }

        private static class Resources
        {
            internal static class Messages
            {
                internal const string CloudIdIsUnknownForOnPremScanningTarget = "The cloud id is unknown for the on-premises scanning target.";

                internal const string DbGetScanningTargetForUpdate = "GetScanningTargetForUpdate";

                internal const string AppDomainScanningTargetCanNotByUpdatedCloudIdIsUnknownForDomain = "The AD domain scanning target cannot be updated: the cloud id is unknown for domain ";

                internal const string YouCanForceAddItByEnablingAutoDiscoveryForDomain = ". You can add it by enabling auto discovery for the domain.";
            }
        }
    }
}
