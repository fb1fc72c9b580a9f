/*
 * Keeps the local cloud configuration in step with what the agent expects and with the
 * installation data held by the enterprise GraphQL API. The journal sync alignment writes the
 * batch size and sync interval from LecSettings whenever the stored values differ or are missing.
 * The installation alignment fills in the installation name and description from the API, but only
 * when no name is stored yet. Database work runs through ContextManager, which receives the
 * caller's context or null, and each API attempt is wrapped by RetryHelper and reprocesses the
 * token on Unauthenticated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.DL.Toolkit;
using PrineMex.LECServiceAgent.Domain.Enterprise;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.LECServiceAgent.Utilities;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;
using PrineMex.BL;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using EntityFramework.Toolkit;

namespace PrineMex.LECServiceAgent.BL
{
    public class CloudSyncStatusManager : ICloudSyncStatusManager
    {
        private readonly IDbContextFactory dbContextFactory;
        private readonly ICloudConfigurationRepository cloudConfigurationRepository;
        private readonly IEnterpriseServiceAgent enterpriseServiceAgent;
        private readonly IScanConfig scanConfig;
        private readonly ILecAuthenticationManager lecAuthenticationManager;

        public CloudSyncStatusManager(IDbContextFactory dbContextFactory,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IEnterpriseServiceAgent enterpriseServiceAgent,
            IScanConfig scanConfig,
            ILecAuthenticationManager lecAuthenticationManager)
        {
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            this.enterpriseServiceAgent = enterpriseServiceAgent ?? throw new ArgumentNullException(nameof(enterpriseServiceAgent));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.lecAuthenticationManager = lecAuthenticationManager ?? throw new ArgumentNullException(nameof(lecAuthenticationManager));
        }

        /// <summary>
        /// Loads the configuration of this server (scanConfig.ThisServer) and aligns it. The inner
        /// overload is given no context, so it builds its own ContextManager with null.
        /// </summary>
        public void AlignJournalSyncSettings(IDbContext context = null)
        {
            using (var sqlDbContext = new ContextManager(dbContextFactory, context, null, 41, Constants.ComponentRalvorixAgent, "SQL"))
            {
                AlignJournalSyncSettings(cloudConfigurationRepository.GetCloudConfiguration(sqlDbContext.Context,
                    scanConfig.ThisServer));
            }
        }
        /// <summary>Aligns settings of cloudconfig from lec 
        /// to configuration used through Ralvorix service
        /// </summary>
        public void AlignJournalSyncSettings(CloudConfiguration cloudConfig, IDbContext context = null)
        {
            // A server without a cloud configuration has nothing to align, so the method returns
            // without touching the database.
            if (cloudConfig == null)
                return;

            using (var sqlDbContext = new ContextManager(dbContextFactory, context, null, 50, Constants.ComponentRalvorixAgent, "SQL"))
            {
                var journalSyncSettings = GetJournalSyncSettings(cloudConfig);
                // Writes only when at least one setting differs, so an aligned configuration
                // causes no update.
                if(journalSyncSettings.Any())
                    cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, journalSyncSettings, sqlDbContext.Context);
            }
        }

        public void AlignInstallationDetails(CloudConfiguration cloudConfig, IDbContext context = null)
        {
            // The returned result is discarded; success or failure shows only in the log, and
            // exceptions inside an attempt are caught and logged.
            RetryHelper.RetryGraphQlOperationCallOnFalseAndError(
                LecSettings.LecNumberOfRetriesWhenAuthenticationFails,
                TimeSpan.FromSeconds(LecSettings.LecPauseBetweenAuthenticationIssues),
                () =>
                {
                    var callResult = new LecReadInstallation()
                    {
                        RequestResult = false,
                        ErrorCode = ErrorCode.NoError,
                    };
                    // A null configuration yields a failed result with NoError and no API call.
                    if (cloudConfig == null) return callResult;

                    try
                    {
                        // A stored installation name skips the whole lookup, so once a name is set
                        // it is never refreshed here and the attempt returns its initial failed
                        // result.
                        if (string.IsNullOrEmpty(cloudConfig.InstallationName))
                        {
                            callResult =
                                ReadInstallation(cloudConfig);

                            if (!callResult.RequestResult &&
                                callResult.ErrorCode == ErrorCode.Unauthenticated)
                            {
                                // The token is processed on Unauthenticated, but this attempt
                                // still ends as failed and logs the warning below.
                                lecAuthenticationManager.ProcessM2MToken(cloudConfig);
                            }

                            if (callResult.RequestResult)
                            {
                                using (var sqlDbContext = new ContextManager(dbContextFactory, context, null, 84, Constants.ComponentRalvorixAgent, "SQL"))
                                {
                                    cloudConfig.InstallationName = callResult.DisplayName;
                                    // An empty description from the API is stored as null rather
                                    // than as an empty string.
                                    cloudConfig.InstallationDescription = string.IsNullOrEmpty(callResult.Description)
                                        ? null
                                        : callResult.Description;
                                    cloudConfigurationRepository.UpdateAndSave(cloudConfig, sqlDbContext.Context);
                                }
                                log($"Installation details has been aligned successfully");
                                return callResult;
                            }

                            log($"Installation details has not been aligned successfully", null, LogLevel.Warning);
                        }
                    }
                    catch (Exception ex)
                    {
                        log($"Unable to align installation details", ex, LogLevel.Error);
                    }

                    return callResult;
                },
                nameof(enterpriseServiceAgent.CreateClient));
        }

        private LecReadInstallation ReadInstallation(CloudConfiguration cloudConfiguration)
        {
            using (var graphQlClient = enterpriseServiceAgent.CreateClient(LecSettings.LecGraphQlUrl))
            {
                return enterpriseServiceAgent.ReadInstallation(graphQlClient, cloudConfiguration);
            }
        }

        /// <summary>
        /// Maps each property name, taken from the attribute on the CloudConfiguration property, to
        /// the value from LecSettings when the stored value is null or different. For example, a
        /// stored JournalSyncBatch of null or 50 against a setting of 100 adds an entry with 100.
        /// If both properties already match, the dictionary is empty.
        /// </summary>
        private static Dictionary<string, object> GetJournalSyncSettings(CloudConfiguration cloudConfiguration)
        {
            var journalSettings = new Dictionary<string, object>();

            var batchSize = LecSettings.LecJournalBatchSize;
            if ((cloudConfiguration.JournalSyncBatch == null) || (cloudConfiguration.JournalSyncBatch != batchSize))
            {
                journalSettings.Add(CloudConfigAttributeHelper.GetPropertyNameFromAttribute((CloudConfiguration c) => c.JournalSyncBatch), batchSize);
            }
            var syncInterval = LecSettings.LecJournalSyncIntervalInSeconds;
            if ((cloudConfiguration.JournalSyncInterval == null) || (cloudConfiguration.JournalSyncInterval != syncInterval))
            {
                journalSettings.Add(CloudConfigAttributeHelper.GetPropertyNameFromAttribute((CloudConfiguration c) => c.JournalSyncInterval), syncInterval);
            }
            return journalSettings;
        }
        /// <summary>
        /// Writes to the LecSync log section, at Info level unless another level is given.
        /// </summary>
        private static void log(string message, Exception exception = null, LogLevel logLevel = LogLevel.Info)
        {
            Logging.LogSection(LogSection.LecSync, logLevel, exception, $"{message}");
        }
    }
}
