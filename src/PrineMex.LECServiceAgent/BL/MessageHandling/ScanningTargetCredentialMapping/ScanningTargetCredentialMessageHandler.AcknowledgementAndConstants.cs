using System;
using System.Collections.Generic;
using PrineMex.Domain.Lec.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargetCredentialMapping
{
    public abstract partial class ScanningTargetCredentialMessageHandler<T, TDto>
    {
        /// <summary>
        /// Adds the acknowledgement of one mapping to the results; a failure is logged.
        /// </summary>
        protected void BuildResult(OnPremToLecMessageAction action, string cloudId, string onPremId, List<LecMessageResult> results,
            bool succeeded = true, Exception exception = null, string typeName = null)
        {
            AddAcknowledgementSuccessToList(action, cloudId, onPremId, results, typeName, succeeded, exception, null);
        }

        /// <summary>
        /// Names under which the mapping contexts are opened, for the context factory's log.
        /// </summary>
        private static class IdentityPaths
        {
            public const string AssetInfoAgentLecServiceAgentAssetInfo = "LecServiceAgent.ScanningTargetCredentialMapping";
        }

        private static class IdentityRoot
        {
            public const string Assets = "Assets";
        }
    }
}
