/*
 * Keeps the locally stored cloud secrets in step with the enterprise GraphQL API and exposes a few
 * cloud configuration helpers. CheckIfNewCredentialsAreAvailableAndSaveOrUpdate first calls
 * AreNewDynamicCredentialsAvailable, sending the last-changed date of the stored secrets entry.
 * Only when that call reports newer data does it call RequestNewDynamicCredentials, which fetches
 * the credentials and upserts the single secrets row for the current agent environment. It then
 * flags the remote configuration cache as changed in the database and reloads the in-memory
 * RemoteConfigurationCache. Both API calls build a fresh GraphQL client per attempt, hand their
 * attempt to RetryHelper, and call ProcessM2MToken when the server answers Unauthenticated.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Http;
using PrineMex.BL;
using PrineMex.BL.Helper;
using PrineMex.Domain;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.Domain.IpLocation;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IDL;
using PrineMex.IDL.Configuration;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Enterprise;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.LECServiceAgent.Utilities;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Logging;
using Amazon.S3.Model;
using PrineMex.DL;
using Newtonsoft.Json;

namespace PrineMex.LECServiceAgent.BL
{
    /// <summary>Provides some helper method to the outside world.</summary>
    public class CloudApiManager : ICloudApiManager
    {
        /// <summary>
        /// Used only in RequestNewDynamicCredentials, to open the SQL context in which the secrets
        /// row is read and saved.
        /// </summary>
        private readonly IDbContextFactory dbContextFactory;
        private readonly ICloudConfigurationRepository cloudConfigurationRepository;
        private readonly IRemoteConfigurationRepository remoteConfigurationRepository;
        private readonly ISystemUpdateRepository systemUpdateRepository;
        private readonly ILecAuthenticationManager lecAuthenticationManager;
        private readonly IEnterpriseServiceAgent enterpriseServiceAgent;
        /// <summary>
        /// Holds the RemoteConfigurationCache that UpdateSettingCaches reloads after new secrets
        /// are stored; it is filled from the scanConfig constructor argument.
        /// </summary>
        private readonly IScanConfig settingsAndConstants;
        /// <summary>
        /// Supplies the plain database connection used for the cache reload, separate from the
        /// context that dbContextFactory creates.
        /// </summary>
        private readonly IDB db;

        /// <summary>Initializes a new instance of the <see cref="CloudApiManager" /> class. Used by autofac.</summary>
        /// <param name="dbContextFactory">The database context factory.</param>
        /// <param name="cloudConfigurationRepository">The cloud configuration repository.</param>
        /// <param name="enterpriseServiceAgent">The enterprise service agent.</param>
        /// <param name="remoteConfigurationRepository">The remote configuration repository.</param>
        /// <param name="systemUpdateRepository">The system update repository.</param>
        /// <param name="lecAuthenticationManager">The lec authentication manager.</param>
        /// <param name="scanConfig">The scan config.</param>
        /// <param name="db">The database.</param>
        /// <exception cref="System.ArgumentNullException">
        ///   dbContextFactory is null.
        ///   or
        ///   cloudConfigurationRepository is null.
        ///   or
        ///   enterpriseServiceAgent is null.
        /// </exception>
        public CloudApiManager(
            IDbContextFactory dbContextFactory,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IEnterpriseServiceAgent enterpriseServiceAgent,
            IRemoteConfigurationRepository remoteConfigurationRepository,
            ISystemUpdateRepository systemUpdateRepository,
            ILecAuthenticationManager lecAuthenticationManager,
            IScanConfig scanConfig,
            IDB db
        )
        {
            // Every one of the eight dependencies is checked here, so a null argument fails
            // construction at once instead of failing later inside a sync call.
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.cloudConfigurationRepository =
                cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            this.enterpriseServiceAgent =
                enterpriseServiceAgent ?? throw new ArgumentNullException(nameof(enterpriseServiceAgent));
            this.remoteConfigurationRepository =
                remoteConfigurationRepository ?? throw new ArgumentNullException(nameof(remoteConfigurationRepository));
            this.systemUpdateRepository =
                systemUpdateRepository ?? throw new ArgumentNullException(nameof(systemUpdateRepository));
            this.lecAuthenticationManager =
                lecAuthenticationManager ?? throw new ArgumentNullException(nameof(lecAuthenticationManager));
            this.settingsAndConstants = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
        }

        /// <summary>Gets the scanning credential by cloud identifier.</summary>
        /// <param name="id">The identifier.</param>
        public SystemCredential GetScanningCredentialByCloudId(string id)
        {
            return new SystemCredential();
        }

        /// <summary>Gets the ip location by cloud identifier.</summary>
        /// <param name="id">The identifier.</param>
        public IpLocation GetIpLocationByCloudId(string id)
        {
            return new IpLocation();
        }

        /// <summary>Gets the asset group by cloud identifier.</summary>
        /// <param name="id">The identifier.</param>
        public AssetGroup GetAssetGroupByCloudId(string id)
        {
            return new AssetGroup();
        }

        /// <summary>Gets the cloud configuration by server name (hostname).</summary>
        /// <param name="serverName">Name of the server.</param>
        public CloudConfiguration GetCloudConfiguration(string serverName)
        {
            // Looks the configuration up by server name alone, passing null for the repository's
            // context argument.
            return cloudConfigurationRepository.GetCloudConfiguration(null, serverName);
        }

        /// <summary>
        /// Removes the remote configuration from the ralvorix database
        /// </summary>
        public void RemoveRemoteConfiguration()
        {
            // The environment narrows the delete, so entries stored for other environments of the
            // same category and keys stay in place.
            var environment = EnvironmentHelper.GetCurrentEnvironmentForComponent(RalvorixComponent.RalvorixAgent);
            // Matches the cloud secrets entry and the public settings entry of the current agent
            // environment only; other categories and environments keep theirs.
            var remoteConfigEntities = remoteConfigurationRepository.FindBy(rc =>
                                                                       rc.Category == ConfigurationCategory.Cloud &&
                                                                       rc.Environment == environment &&
                                                                       (rc.ConfigurationKey == Constants.CloudConfigurationSettings ||
                                                                        rc.ConfigurationKey == Constants.CloudConfigurationPublicSettings), null
            );
            // With no matching rows nothing is removed and no save is made, so calling this twice
            // is harmless.
            if (remoteConfigEntities.Any())
                remoteConfigurationRepository.RemoveAndSaveMultiple(remoteConfigEntities, null);
        }

        /// <summary>Sets the cloud configuration to "syncing" with an error.</summary>
        /// <param name="cloudConfig">The cloud configuration.</param>
        /// <param name="feedbackMessage">The feedback message.</param>
        public void SetCloudConfigurationSyncingWithErrors(CloudConfiguration cloudConfig, string feedbackMessage)
        {
            cloudConfigurationRepository.SetCloudConfigurationSyncingWithErrors(cloudConfig, feedbackMessage);
        }

        /// <summary>Checks if there's a newer secrets-configuration on the cloud
        /// and saves it.</summary>
        /// <param name="cloudConfig">The cloud configuration.</param>
        public void CheckIfNewCredentialsAreAvailableAndSaveOrUpdate(CloudConfiguration cloudConfig)
        {
            // RequestResult true here means the cloud holds secrets newer than the stored
            // last-changed date; ErrorMessages carries the reason when the check failed.
            var cloudLastChanged = AreNewDynamicCredentialsAvailable(cloudConfig);
            // Any error message aborts the sync after logging, even if RequestResult happens to be
            // true, so new credentials are never fetched from a failed check.
            if (cloudLastChanged.ErrorMessages.SafeNativeAny())
            {
                Logging.LogSection(LogSection.LecSync, LogLevel.Error,
                    $"{Constants.CloudPlatform} not reachable or credentials have been revoked." +
                    ErrorMessageHelper.GenerateUserErrorMessagePart(cloudLastChanged));
                return;
            }

            // False without errors means the stored secrets are current, and the method ends
            // without any further call.
            if (cloudLastChanged.RequestResult)
            {
                //Let's get the cloud credentials and save them
                var requestResult = RequestNewDynamicCredentials(cloudConfig);

                // A failed fetch is logged only when it carries messages; a failure with an empty
                // message list passes silently.
                if (!requestResult.RequestResult && requestResult.ErrorMessages.SafeNativeAny())
                {
                    Logging.LogSection(LogSection.LecSync, LogLevel.Error,
                        $"Unable to sync credentials with {Constants.CloudPlatform}." +
                        ErrorMessageHelper.GenerateUserErrorMessagePart(requestResult));
                }
            }
        }

        /// <summary>Checks the cloud with the "lastChanged" date, if there are new credentials available.</summary>
        /// <param name="cloudConfig">The cloud configuration.</param>
        public LecLastChanged AreNewDynamicCredentialsAvailable(CloudConfiguration cloudConfig)
        {
            // Each attempt is a delegate handed to RetryHelper along with the retry count and
            // pause from LecSettings, and the result of the last attempt is returned to the
            // caller.
            return RetryHelper.RetryGraphQlOperationCallOnFalseAndError(
                LecSettings.LecNumberOfRetriesWhenAuthenticationFails,
                TimeSpan.FromSeconds(LecSettings.LecPauseBetweenAuthenticationIssues),
                () =>
                {
                    var callResult = new LecLastChanged();
                    try
                    {
                        var environment = EnvironmentHelper.GetCurrentEnvironmentForComponent(RalvorixComponent.RalvorixAgent);
                        // This is the last-changed value of the stored secrets row for this
                        // environment, and the server compares it with its own data to decide
                        // whether newer credentials exist.
                        var knownCloudSecrets = remoteConfigurationRepository.GetLastChangedDateByUniqueKey(null, ConfigurationCategory.Cloud, environment, Constants.CloudConfigurationSettings);

                        // A new client is created and disposed on every attempt, so no connection
                        // state carries over between retries.
                        using (var graphQlClient = enterpriseServiceAgent.CreateClient(LecSettings.LecGraphQlUrl))
                        {
                            callResult = enterpriseServiceAgent.NewDynamicCredentialsAvailable(graphQlClient,
                                cloudConfig, knownCloudSecrets);

                            if (callResult.RequestResult)
                            {
                                return callResult;
                            }

                            // On Unauthenticated the machine-to-machine token is processed before
                            // the failed result is returned, so that a repeated attempt can use
                            // whatever ProcessM2MToken sets up.
                            if (!callResult.RequestResult && callResult.ErrorCode == ErrorCode.Unauthenticated)
                            {
                                lecAuthenticationManager.ProcessM2MToken(cloudConfig);
                            }

                            return callResult;
                        }

                    }
                    catch (Exception exception)
                    {
                        // The exception is not rethrown; it becomes a GeneralError with the
                        // innermost message. If it was thrown after the service call, the message
                        // is appended to the service's own result.
                        callResult.ErrorCode = ErrorCode.GeneralError;
                        callResult.ErrorMessages.Add(exception.GetInnermostExceptionMessage());
                        Logging.Error("Failed to connect to the Ralvorix Enterprise GraphQl API.",
                            exception.GetInnermostException());
                    }
                    return callResult;
                },
                nameof(enterpriseServiceAgent.NewDynamicCredentialsAvailable));
        }

        /// <summary>Sends a graphQL query to lec and gets a list of credentials.</summary>
        /// <param name="cloudConfig">The cloud configuration.</param>
        public LecDynamicCredentials RequestNewDynamicCredentials(CloudConfiguration cloudConfig)
        {
            return RetryHelper.RetryGraphQlOperationCallOnFalseAndError(
                LecSettings.LecNumberOfRetriesWhenAuthenticationFails,
                TimeSpan.FromSeconds(LecSettings.LecPauseBetweenAuthenticationIssues),
                () =>
                {
                    var callResult = new LecDynamicCredentials();

                    try
                    {
                        using (var graphQlClient = enterpriseServiceAgent.CreateClient(LecSettings.LecGraphQlUrl))
                        {
                            callResult = enterpriseServiceAgent.RetrieveDynamicCredentials(graphQlClient,
                                cloudConfig);

                            // Nothing is written unless the call succeeded and returned at least
                            // one credential, so a successful but empty answer leaves the stored
                            // secrets as they were.
                            if (callResult.RequestResult && callResult.DynamicCredentials.SafeNativeAny())
                            {
                                using (var sqlDbContext = dbContextFactory.Create(159, "SQL", Constants.ComponentRalvorixAgent))
                                {
                                    var environment = EnvironmentHelper.GetCurrentEnvironmentForComponent(RalvorixComponent.RalvorixAgent);
                                    // Either loads the existing row for this category, environment
                                    // and key, or builds a new one with the same three values.
                                    // AddOrUpdateAndSave therefore keeps at most one secrets row
                                    // per environment.
                                    var configurationRemote = remoteConfigurationRepository.FirstOrDefault(
                                                                   rc =>
                                                                       rc.Category == ConfigurationCategory.Cloud &&
                                                                       rc.Environment == environment &&
                                                                       rc.ConfigurationKey == Constants.CloudConfigurationSettings, sqlDbContext) ?? new RemoteConfiguration
                                                                       {
                                                                           Category = ConfigurationCategory.Cloud,
                                                                           Environment = environment,
                                                                           ConfigurationKey = Constants.CloudConfigurationSettings
                                                                       };


                                    // Only the entry keyed as the cloud settings is stored. If the
                                    // list holds other keys only, the value and LastChanged are
                                    // both written as null.
                                    var dynamicCredentialsRemote =
                                        callResult.DynamicCredentials.FirstOrDefault(rc =>
                                            rc.ConfigurationKey == Constants.CloudConfigurationSettings);

                                    configurationRemote.ConfigurationValue = dynamicCredentialsRemote?.ConfigurationValue;
                                    // Storing the server's LastChanged is what lets the next
                                    // AreNewDynamicCredentialsAvailable call report no change
                                    // until the cloud data changes again.
                                    configurationRemote.LastChanged = dynamicCredentialsRemote?.LastChanged;

                                    remoteConfigurationRepository.AddOrUpdateAndSave(configurationRemote, sqlDbContext);

                                    // The row is saved first, then the RemoteConfigurations cache
                                    // item is flagged in the database, and then the local cache is
                                    // reloaded, so the reload reads the newly saved value.
                                    systemUpdateRepository.UpdateCacheItems(sqlDbContext, PrineMex.Domain.Enums.SystemUpdate.RemoteConfigurations);
                                    UpdateSettingCaches();
                                }
                            }

                            // Success and any error other than Unauthenticated return at once;
                            // only Unauthenticated falls through to the token processing and then
                            // returns the failed result below.
                            if (callResult.RequestResult || callResult.ErrorCode != ErrorCode.Unauthenticated)
                                return callResult;

                            lecAuthenticationManager.ProcessM2MToken(cloudConfig);
                        }
                    }
                    catch (Exception exception)
                    {
                        // RequestResult is set to false explicitly, so a result that the service
                        // had already marked as successful still reads as failed when saving or
                        // the cache reload throws.
                        callResult.RequestResult = false;
                        callResult.ErrorMessages.Add(exception.GetInnermostExceptionMessage());
                        Logging.Error("Failed to connect to the Ralvorix Enterprise GraphQl API.",
                            exception.GetInnermostException());
                    }
                    return callResult;
                },
                nameof(enterpriseServiceAgent.RetrieveDynamicCredentials));
        }

        /// <summary>
        /// Opens a new connection and hands it, already open, to the cache's Update, and disposes
        /// it when the reload finishes.
        /// </summary>
        private void UpdateSettingCaches()
        {
            using (var sqlConnection = db.NewDbConnection(205, "SQL", Constants.ComponentRalvorixAgent))
            {
                sqlConnection.Open();
                settingsAndConstants.RemoteConfigurationCache.Update(sqlConnection);
            }
        }
    }
}
