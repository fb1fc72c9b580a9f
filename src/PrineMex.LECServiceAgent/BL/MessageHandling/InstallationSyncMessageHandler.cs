/*
 * Handles installation-level cloud-configuration messages: it patches the stored installation name
 * and description, removes a matching configuration on delete, and dispatches unlink, relink and
 * remove actions. Each handler opens its own database context over the supplied connection and
 * loads the CloudConfiguration through the repository. It then acts on it through the repository,
 * asset journal manager, authentication manager or license manager. Outcomes are reported through
 * LogActionResult into a list that the handler returns, and exceptions are caught and reported the
 * same way instead of propagating. For a cloud call that fails as Unauthenticated, the token is
 * refreshed and the call is retried once; if the retry also fails, push to cloud is disabled.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Domain.Enterprise;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.LECServiceAgent.Utilities;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public partial class InstallationSyncMessageHandler : MessageHandler<CloudConfiguration, CloudConfigDto>
    {
        /// <summary>
        /// Appended to TypeName as the source label for relink results, keeping them apart from
        /// remove and unlink results, which use HandlerConstants suffixes instead.
        /// </summary>
        private const string ResynchronizeInstallationSuffix = "ResynchronizeInstallation";

        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;
        private readonly IAssetJournalManager _assetJournalManager;
        private readonly ILecLicenseManager _lecLicenseManager;
        private readonly ILecAuthenticationManager _lecAuthenticationManager;
        /// <summary>
        /// Base label passed to every LogActionResult call; action handlers add a suffix so results
        /// of different actions carry distinct sources.
        /// </summary>
        protected readonly string TypeName = typeof(InstallationSyncMessageHandler).Name;

        /// <summary>
        /// The base class receives the shared dependencies, including the cloud configuration
        /// repository, which is also kept here for direct use. The four dependencies held locally
        /// are checked for null when the handler is constructed, so a missing one fails at
        /// construction time rather than during message handling.
        /// </summary>
        public InstallationSyncMessageHandler(ICloudConfigurationRepository cloudConfigurationRepository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IAssetJournalRepository assetJournalRepository,
            IDateTimeService dateTimeService,
            IAssetJournalManager assetJournalManager,
            ILecLicenseManager lecLicenseManager,
            ILecAuthenticationManager lecAuthenticationManager,
            IRoundTripJobExecutorFactory jobExecutorFactory)
            : base(dbContextFactory, systemUpdateRepository, assetJournalRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory)
        {
            _cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException($"{nameof(cloudConfigurationRepository)} cannot be null.");
            _assetJournalManager = assetJournalManager ?? throw new ArgumentNullException($"{nameof(assetJournalManager)} cannot be null.");
            _lecLicenseManager = lecLicenseManager ?? throw new ArgumentNullException($"{nameof(lecLicenseManager)} cannot be null.");
            _lecAuthenticationManager = lecAuthenticationManager ?? throw new ArgumentNullException($"{nameof(lecAuthenticationManager)} cannot be null.");
        }

        #region Handling Machine Sync requests

        /// <summary>
        /// No database work is done for an add, and the connection is ignored. The returned list is
        /// filled only by LogActionResult, and the outcome it reports is not successful.
        /// </summary>
        protected override List<LecMessageResult> HandleAdd(CloudConfigDto param, IDbConnection dbConnection)
        {
            var handleResult = new List<LecMessageResult>();
            // Add is not actionable: the configuration of an added installation is not pushed to the cloud from here.
            this.LogActionResult(OnPremToLecMessageAction.Add, param.CloudId, param.OnPremId.ToString(), handleResult, TypeName, false);
            return handleResult;
        }

        /// <summary>
        /// Validates the incoming name, loads the configuration for the message's ServerName and
        /// writes only when the name or the description differs from the stored values. Every path,
        /// including exceptions, ends in a single Patch result that records success or failure.
        /// </summary>
        protected override List<LecMessageResult> HandleUpdate(CloudConfigDto param, IDbConnection dbConnection)
        {
            CloudConfiguration cloudConfig;
            var handleResult = new List<LecMessageResult>();
            try
            {
                string installationName = param.InstallationName;
                string installationDescription = param.InstallationDescription;
                // Checked before any database access; the exception is caught below and reported
                // as a failed Patch, so an empty name never reaches the stored configuration.
                if (string.IsNullOrEmpty(installationName))
                {
                    throw new ArgumentException("InstallationName cannot be null or an empty string when trying to retrieve by name.");
                }

                // The context is disposed at the end of the using block, so every read and save
                // below shares this one context.
                using (var dbContext = DbContextFactory.Create(dbConnection, 63, nameof(HandleUpdate), MessageHandlerConstants.RoundTripConnection))
                {
                    cloudConfig = _cloudConfigurationRepository.GetCloudConfiguration(dbContext, param.ServerName);
                    if (cloudConfig != null)
                    {
                        // string.Equals without a comparison argument is ordinal and
                        // case-sensitive, so stored "Plant A" and incoming "plant a" count as a
                        // change and trigger a save. A null stored name throws here and ends in
                        // the catch block as a failed Patch.
                        bool hasNameChanged = !cloudConfig.InstallationName.Equals(installationName);
                        bool hasDescriptionChanged = !(cloudConfig.InstallationDescription ?? string.Empty).Equals(installationDescription ?? string.Empty);
                        if (hasNameChanged || hasDescriptionChanged)
                        {
                            cloudConfig.InstallationName = installationName;
                            cloudConfig.InstallationDescription = installationDescription;
                            // Both fields are written together even when only one changed; the
                            // repository saves through the same context that loaded the entity.
                            _cloudConfigurationRepository.UpdateAndSave(cloudConfig, dbContext);
                            this.LogActionResult(OnPremToLecMessageAction.Patch, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName
                                , true, null, $"Cloud configuration update handled for installation {param.ServerName}");
                        }
                        else
                        {
                            // Still reported as a success: an unchanged configuration is a valid
                            // outcome, and only the message text notes that nothing was saved.
                            this.LogActionResult(OnPremToLecMessageAction.Patch, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName
                                , true, null, $"Cloud configuration update handled for installation {param.ServerName} without new changes, enqueuing skipped.");
                        }
                    }
                    else
                    {
                        // A missing configuration is a failure rather than a silent skip, so the
                        // sender can see that the server had nothing to update.
                        this.LogActionResult(OnPremToLecMessageAction.Patch, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName
                            , false, null, $"Cannot update cloud configuration of installation {param.ServerName} because cloud configuration does not exist in the database.");
                    }
                }
            }
            catch (Exception e)
            {
                this.LogActionResult(OnPremToLecMessageAction.Patch, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName, false, e);
            }

            return handleResult;
        }

        /// <summary>
        /// Removes the stored configuration only when its installation name matches the message,
        /// compared case-insensitively under the invariant culture. The configuration is first
        /// marked for removal and then handed to the asset journal manager; when there is no match,
        /// nothing is changed and a failure with the reason is reported.
        /// </summary>
        protected override List<LecMessageResult> HandleDelete(CloudConfigDto param, IDbConnection dbConnection)
        {
            var handleResult = new List<LecMessageResult>();
            CloudConfiguration cloudConfiguration;
            try
            {
                using (var dbContext = DbContextFactory.Create(dbConnection, 105, nameof(HandleDelete), MessageHandlerConstants.RoundTripConnection))
                {
                    // The lookup here passes string.Empty instead of the message's ServerName,
                    // unlike the other handlers in this class.
                    cloudConfiguration = _cloudConfigurationRepository.GetCloudConfiguration(dbContext, string.Empty);
                    // On a match, the removal state (delete action, RemoveInitiated, IsDeleted) is
                    // persisted before the manager call, so that state is saved even if the call
                    // below throws.
                    if (cloudConfiguration != null && cloudConfiguration.InstallationName.Equals(param.InstallationName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        UpdateCloudConfigurationProperties(param, cloudConfiguration, dbContext);
                    }

                    // This repeats the match test from above, so the manager call runs exactly
                    // when the properties were just updated.
                    if (cloudConfiguration != null && cloudConfiguration.InstallationName.Equals(param.InstallationName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Receives the already-updated configuration object. Any exception from
                        // this call ends in the catch block as a failed Delete, even though the
                        // removal state was already saved.
                        _assetJournalManager.RemoveCloudConfigurationAndDropTriggersAndClearAssetJournal(cloudConfiguration);
                        this.LogActionResult(OnPremToLecMessageAction.Delete, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName, true,
                            message: $"'{Constants.CloudAbbreviation}' successfully removed the installation {param.ServerName}");
                    }
                    else
                    {
                        // The failure text distinguishes a configuration that is missing from one
                        // whose stored installation name differs from the message's name.
                        string cloudConfigState = cloudConfiguration == null ? "cloud configuration does not exist in the database" : "cloud configuration has a different installation name";
                        this.LogActionResult(OnPremToLecMessageAction.Delete, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName, false
                            , message: $"'{Constants.CloudAbbreviation}' tried to remove an installation which was not synchronized in the database, aborting the operation for installation {param.ServerName}: {cloudConfigState}");
                    }
                }
            }
            catch (Exception e)
            {
                // Catches both database and manager failures, so the caller always gets a result
                // list instead of an exception.
                this.LogActionResult(OnPremToLecMessageAction.Delete, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName, false, e);
            }

            return handleResult;
        }
        #endregion

        #region Handling Installation Actions requests
        /// <summary>
        /// Routes the action string to the matching handler. An action that matches none of the
        /// three constants returns an empty list and logs nothing.
        /// </summary>
        protected override List<LecMessageResult> HandleAction(CloudConfigDto param, IDbConnection dbConnection, string action)
        {
            List<LecMessageResult> result = new List<LecMessageResult>();
            switch (action)
            {
                case InstallationActions.Unlink:
                    result = UnsynchronizeInstallation(param, dbConnection);
                    break;
                case InstallationActions.Relink:
                    result = ResynchronizeInstallation(param, dbConnection);
                    break;
                case InstallationActions.Remove:
                    result = HandleRemoveInstallation(param, dbConnection);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Marks the configuration for removal and then asks the asset journal manager to unlink
        /// the installation, passing RemoveData and the TrackId. An Unauthenticated failure gets
        /// one retry after the token is refreshed; any other failure is reported as it stands.
        /// </summary>
        private List<LecMessageResult> HandleRemoveInstallation(CloudConfigDto param, IDbConnection dbConnection)
        {
            var handleResult = new List<LecMessageResult>();
            CloudConfiguration cloudConfiguration;
            try
            {
                using (var dbContext = DbContextFactory.Create(dbConnection, 159, nameof(HandleRemoveInstallation), MessageHandlerConstants.RoundTripConnection))
                {
                    cloudConfiguration = _cloudConfigurationRepository.GetCloudConfiguration(dbContext, param.ServerName);
                    if (cloudConfiguration != null)
                    {
                        // The removal state is saved before the unlink call and is not reverted by
                        // any path in this method, so a failed unlink leaves the configuration
                        // marked RemoveInitiated and IsDeleted.
                        UpdateCloudConfigurationProperties(param, cloudConfiguration, dbContext);

                        // The TrackId is passed as a string here, while the unlink and relink
                        // handlers pass it in its original form.
                        LecRequest unlinkResult = _assetJournalManager.UnlinkInstallationAndRemoveCloudConfigurationFromSqs(cloudConfiguration, param.RemoveData, param.TrackId.ToString());
                        if (unlinkResult.RequestResult)
                        {
                            this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + HandlerConstants.RemoveInstallation, true, message: $"Removal was successful of installation {param.ServerName}");
                        }
                        else
                        {
                            // Only ErrorCode.Unauthenticated is retried, because refreshing the
                            // token can fix it. Other error codes go straight to the failure
                            // report below.
                            if (unlinkResult.ErrorCode == ErrorCode.Unauthenticated)
                            {
                                // The token is refreshed for this configuration before the single
                                // retry, which reuses the same arguments.
                                _lecAuthenticationManager.ProcessM2MToken(cloudConfiguration);
                                unlinkResult = _assetJournalManager.UnlinkInstallationAndRemoveCloudConfigurationFromSqs(cloudConfiguration, param.RemoveData, param.TrackId.ToString());
                                if (!unlinkResult.RequestResult)
                                {
                                    string exceptionMessage = $"Cloud configuration ended up in error state because the m2m token was invalid while removing the installation, we tried again after fetching a new token but it was still invalid. The m2m token exception might be caused by wrong client id and/or secret in " + Constants.CloudPlatform + ErrorMessageHelper.GenerateUserErrorMessagePart(unlinkResult);
                                    // A second consecutive failure disables push to cloud for this
                                    // configuration. The stored message carries the user-facing
                                    // error details built from the retry result.
                                    _lecLicenseManager.DisablePushToCloud(cloudConfiguration, exceptionMessage, false);
                                    // The retry's error messages are appended one per line only
                                    // when MatchesN holds for them; otherwise the text ends after
                                    // the fixed explanation.
                                    this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + HandlerConstants.RemoveInstallation, false
                                        , message: $"Removal failed of installation {param.ServerName} because of unauthenticated errors even though we did reauthenticate we still got authenticated error(s){(unlinkResult.ErrorMessages.MatchesN()
                                            ? ": " + string.Join("\n", unlinkResult.ErrorMessages)
                                            : string.Empty)}");
                                }
                                else
                                {
                                    this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + HandlerConstants.RemoveInstallation, true, message: $"Removal was successful of installation {param.ServerName}");
                                }
                            }
                            else
                            {
                                // A non-authentication failure gets no retry and does not disable
                                // push to cloud, so a later remove action can be attempted again.
                                this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + HandlerConstants.RemoveInstallation, false
                                    , message: $"Removal failed of installation {param.ServerName}{(unlinkResult.ErrorMessages.MatchesN()
                                        ? ": " + string.Join("\n", unlinkResult.ErrorMessages)
                                        : string.Empty)}");
                            }
                        }
                    }
                    else
                    {
                        // Without a stored configuration nothing is changed and no cloud call is
                        // made.
                        this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + HandlerConstants.RemoveInstallation, false
                            , message: $"Removal failed of installation {param.ServerName} because cloud configuration does not exist in the database.");
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from the property update or the token refresh,
                // becomes a single failed result under the remove-installation label.
                this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + HandlerConstants.RemoveInstallation, false, e);
            }
            return handleResult;
        }

        /// <summary>
        /// Sets the three removal fields on the entity and then passes only those names and values
        /// to the repository, so other properties are not included in this update. For example,
        /// RemoveData true gives CloudConfigurationDeleteAction.Delete, and false gives Retain.
        /// </summary>
        private void UpdateCloudConfigurationProperties(CloudConfigDto param, CloudConfiguration cloudConfiguration, IDbContext dbContext)
        {
            //CloudConfiguration updates
            cloudConfiguration.CloudConfigurationDeleteAction = param.RemoveData ? CloudConfigurationDeleteAction.Delete : CloudConfigurationDeleteAction.Retain;
            cloudConfiguration.Status = CloudConfigurationStatus.RemoveInitiated;
            cloudConfiguration.IsDeleted = true;

            // The keys come from nameof, so renaming a property keeps these keys in step with the
            // entity. The values are read back from the entity that was just assigned.
            var properties = new Dictionary<string, object>
            {
                { nameof(cloudConfiguration.CloudConfigurationDeleteAction), cloudConfiguration.CloudConfigurationDeleteAction },
                { nameof(cloudConfiguration.Status), cloudConfiguration.Status },
                { nameof(cloudConfiguration.IsDeleted), cloudConfiguration.IsDeleted },
            };

            _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfiguration, properties, dbContext);
        }

        /// <summary>
        /// Unlinks an installation unless its configuration is in ReadOnly status. The call goes
        /// through the asset journal manager, with the same single token-refresh retry for
        /// Unauthenticated failures that the other actions use.
        /// </summary>
        private List<LecMessageResult> UnsynchronizeInstallation(CloudConfigDto param, IDbConnection dbConnection)
        {
            List<LecMessageResult> handleResult = new List<LecMessageResult>();
            try
            {
                using (var dbContext = DbContextFactory.Create(dbConnection, 225, nameof(UnsynchronizeInstallation), MessageHandlerConstants.RoundTripConnection))
                {
                    CloudConfiguration cloudConfiguration = _cloudConfigurationRepository.GetCloudConfiguration(dbContext, param.ServerName);
                    if (cloudConfiguration != null)
                    {
                        // ReadOnly blocks unlinking and no cloud call is made. This is the
                        // opposite of relink, which requires ReadOnly.
                        if (cloudConfiguration.Status == CloudConfigurationStatus.ReadOnly)
                        {
                            //Cloud configuration is in read-only mode, so it cannot be unsynced
                            this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + HandlerConstants.InstallationActions, false
                                , message: $"Unlink failed of installation {param.ServerName} because it was in read-only mode, which is aborting the operation. The cloud configuration needs to be in the 'Configured' state for unlinking");
                        }
                        else
                        {
                            // The configuration and TrackId go to the manager unchanged, and its
                            // RequestResult decides which branch reports the outcome.
                            LecRequest unlinkResult = _assetJournalManager.UnsyncInstallation(cloudConfiguration, param.TrackId);
                            if (unlinkResult.RequestResult)
                            {
                                this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + HandlerConstants.InstallationActions, true, message: $"Unlink was successful of installation {param.ServerName}");
                            }
                            else
                            {
                                if (unlinkResult.ErrorCode == ErrorCode.Unauthenticated)
                                {
                                    // Refreshes the token for this configuration and then retries
                                    // the unlink once with the same arguments.
                                    _lecAuthenticationManager.ProcessM2MToken(cloudConfiguration);
                                    unlinkResult = _assetJournalManager.UnsyncInstallation(cloudConfiguration, param.TrackId);
                                    if (!unlinkResult.RequestResult)
                                    {
                                        string exceptionMessage = $"Cloud configuration ended up in error state because the m2m token was invalid while unlinking the installation, we tried again after fetching a new token but it was still invalid. The m2m token exception might be caused by wrong client id and/or secret in " + Constants.CloudPlatform + ErrorMessageHelper.GenerateUserErrorMessagePart(unlinkResult);
                                        // If the retry fails too, push to cloud is disabled, with
                                        // the user-facing error details built from the retry
                                        // result.
                                        _lecLicenseManager.DisablePushToCloud(cloudConfiguration, exceptionMessage, false);
                                        this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + HandlerConstants.InstallationActions, false
                                            , message: $"Unlink failed of installation {param.ServerName} because of unauthenticated errors even though we did reauthenticate we still got authenticated error(s){(unlinkResult.ErrorMessages.MatchesN()
                                                ? ": " + string.Join("\n", unlinkResult.ErrorMessages)
                                                : string.Empty)}");
                                    }
                                }

                                this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + HandlerConstants.InstallationActions, false
                                    , message: $"Unlink failed of installation {param.ServerName}{(unlinkResult.ErrorMessages.MatchesN()
                                        ? ": " + string.Join("\n", unlinkResult.ErrorMessages)
                                        : string.Empty)}");
                            }
                        }
                    }
                    else
                    {
                        // Without a stored configuration nothing is changed and no cloud call is
                        // made.
                        this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + HandlerConstants.InstallationActions, false
                            , message: $"Unlink failed of installation {param.ServerName} because cloud configuration does not exist in the database.");
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception becomes a single failed result under the installation-actions
                // label.
                this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + HandlerConstants.InstallationActions, false, e);
            }
            return handleResult;
        }

        /// <summary>
        /// Relinks an installation whose initial push succeeded and which is currently ReadOnly. It
        /// disables push to cloud on the loaded object and asks the asset journal manager to
        /// resynchronize, with the same single retry after a token refresh for Unauthenticated
        /// failures.
        /// </summary>
        private List<LecMessageResult> ResynchronizeInstallation(CloudConfigDto param, IDbConnection dbConnection)
        {
            List<LecMessageResult> handleResult = new List<LecMessageResult>();
            LecResyncInstallation resyncResult;
            CloudConfiguration cloudConfiguration;
            try
            {
                using (var dbContext = DbContextFactory.Create(dbConnection, 278, nameof(ResynchronizeInstallation), MessageHandlerConstants.RoundTripConnection))
                {
                    cloudConfiguration = _cloudConfigurationRepository.GetCloudConfiguration(dbContext, param.ServerName);
                    if (cloudConfiguration != null)
                    {
                        // Both conditions must hold. A ReadOnly configuration whose initial push
                        // never succeeded is refused, just like one in any other status.
                        if (cloudConfiguration.IsInitialPushSuccessful && cloudConfiguration.Status == CloudConfigurationStatus.ReadOnly)
                        {
                            // Allow resync only if the initial push was successful and the installation is read-only
                            cloudConfiguration.IsPushToCloudEnabled = false;
                            // IsPushToCloudEnabled is set false on the object handed to
                            // ResyncInstallation; this method itself never saves the
                            // configuration.
                            resyncResult = _assetJournalManager.ResyncInstallation(cloudConfiguration, param.TrackId);

                            if (resyncResult.RequestResult)
                            {
                                this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + ResynchronizeInstallationSuffix, true
                                    , message: $"Resync was successful of installation {param.ServerName}");
                            }
                            else
                            {
                                if (resyncResult.ErrorCode == ErrorCode.Unauthenticated)
                                {
                                    // Refreshes the token for this configuration and then retries
                                    // the resync once with the same arguments.
                                    _lecAuthenticationManager.ProcessM2MToken(cloudConfiguration);
                                    resyncResult = _assetJournalManager.ResyncInstallation(cloudConfiguration, param.TrackId);
                                    if (!resyncResult.RequestResult)
                                    {
                                        string exceptionMessage = $"Cloud configuration ended up in error state because the m2m token was invalid while resyncing the installation, we tried again after fetching a new token but it was still invalid. The m2m token exception might be caused by wrong client id and/or secret in " + Constants.CloudPlatform + ErrorMessageHelper.GenerateUserErrorMessagePart(resyncResult);
                                        // If the retry fails too, push to cloud is disabled, with
                                        // the user-facing error details built from the retry
                                        // result.
                                        _lecLicenseManager.DisablePushToCloud(cloudConfiguration, exceptionMessage, false);
                                        this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + ResynchronizeInstallationSuffix, false
                                            , message: $"Resync failed of installation {param.ServerName} because of unauthenticated errors even though we did reauthenticate we still got authenticated error(s){(resyncResult.ErrorMessages.MatchesN()
                                                ? ": " + string.Join("\n", resyncResult.ErrorMessages)
                                                : string.Empty)}");
                                    }
                                }

                                this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + ResynchronizeInstallationSuffix, false
                                    , message: $"Resync failed of installation {param.ServerName}{(resyncResult.ErrorMessages.MatchesN()
                                        ? ": " + string.Join("\n", resyncResult.ErrorMessages)
                                        : string.Empty)}");
                            }
                        }
                        else
                        {
                            // The failure text names both required conditions, because this single
                            // branch covers either one being unmet.
                            this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + ResynchronizeInstallationSuffix, false
                                , message: $"Resync failed of installation {param.ServerName} because the installation was not in the correct state to perform the command (needs to be in read-only mode and IsInitialPushSuccessful must be true).");
                        }
                    }
                    else
                    {
                        // Without a stored configuration nothing is changed and no cloud call is
                        // made.
                        this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + ResynchronizeInstallationSuffix, false
                            , message: $"Resync failed of installation {param.ServerName} because cloud configuration does not exist in the database.");
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception becomes a single failed result under the resynchronize label.
                this.LogActionResult(OnPremToLecMessageAction.InstallationActions, param.CloudId, param.OnPremId?.ToString(), handleResult, TypeName + ResynchronizeInstallationSuffix, false, e);
            }
            return handleResult;
        }
        #endregion Handling Installation Actions requests

        /// <summary>
        /// Flags the CloudConfiguration system-update entry through the given context, using the
        /// system update repository inherited from the base class.
        /// </summary>
        protected override void InvalidateCache(IDbContext context)
        {
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.CloudConfiguration);
        }

        /// <summary>
        /// Handlers in this class load the stored configuration through the repository instead of
        /// mapping the DTO. Any base path that calls this overload ends in NotSupportedException.
        /// </summary>
        protected override List<CloudConfiguration> MapToDomainObject(CloudConfigDto dtoObject, IDbContext context, bool updateWithDeleteExistingMappings = false)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported for the same reason as the context-based overload; a call throws
        /// NotSupportedException.
        /// </summary>
        protected override CloudConfiguration MapToDomainObject(CloudConfigDto dtoObject)
        {
            throw new NotSupportedException();
        }
    }
}
