/*
 * Sends locally journaled database changes to an Amazon Kinesis stream and manages the
 * installation's link with the cloud platform through the enterprise service agent. Process sends
 * one filtered journal batch, deletes the handled rows by Id and records progress or an error in
 * the cloud configuration. DoInitialPush gates StartInitialPush, which aligns settings, checks AWS
 * access and streams a database backup's journal tracker rows as a test; FinalizeInitialPush polls
 * remote progress and then turns the dependent managers back on. Unsync, resync and unlink call
 * the service through retry helpers, then drop triggers, clear the journal or delete the local
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using Amazon.Kinesis.Model;
using EntityFramework.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.DL.Infrastructure;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Enterprise;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.DL;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Utilities;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Logging;
using Newtonsoft.Json;
using PrineMex.Utilities.Strings;

namespace PrineMex.LECServiceAgent.BL
{
    /// <summary>
    /// IsEnabled, assigned in several methods below, is not declared in this class and so comes
    /// from LecBaseManager, which also receives the license manager. Most methods that change the
    /// push state flip IsPushToCloudEnabled, IsEnabled and the IsEnabled flags of the
    /// scanning-queue, installation-data, SQS and license-token-refresh managers as a group, so a
    /// change to one of those groups usually needs the same change in the others.
    /// </summary>
    public class AssetJournalManager : LecBaseManager, IAssetJournalManager, IJobManager
    {
        /// <summary>
        /// In-memory push switch, separate from the persisted cloudConfig.IsPushToCloudEnabled.
        /// StartInitialPush sets it after both AWS tests pass, DoInitialPush copies a persisted
        /// true into it, and resync, unlink, the Kinesis stream test and a remote NotConnected
        /// status clear it. While it is true, DoInitialPush does nothing but reconcile the status
        /// with the remote installation.
        /// </summary>
        public bool IsPushToCloudEnabled;
        private bool _isJobExecuted;
        /// <summary>
        /// Holds the track id of the last successful resync; it is handed to every
        /// SendToAwsRequestAsSizedList call of the test push and set back to null by
        /// StartInitialPush once both AWS tests succeed.
        /// </summary>
        private Guid? _testUntilLnewsVersion;

        /// <summary>
        /// Journal repository: Process reads one batch from it and later deletes every row whose Id
        /// is at or below the highest non-ping Id of that batch.
        /// </summary>
        private readonly IAssetJournalRepository _repo;
        private readonly IDbContextFactory _dbContextFactory;
        /// <summary>
        /// Decides which journal tables are skipped entirely and which have columns stripped from
        /// their row data before sending; managed-object messages bypass it.
        /// </summary>
        private readonly IAssetJournalTrackerBlackList _assetJournalTrackerBlackList;
        private readonly IAwsKinesisManager _awsKinesisManager;
        private readonly IEnterpriseServiceAgent _enterpriseServiceAgent;
        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;
        private readonly IAsServerRepository _asServerRepository;
        private readonly IDatabaseSqlServerManager _databaseSqlServerManager;
        private readonly PrineMex.Utilities.Data.IDB _db;
        private readonly IScanConfig _scanConfig;
        private readonly ISystemConfig _systemConfig;
        private readonly IDateTimeService _dateTimeService;
        private readonly IScanningQueueStatusManager _scanningQueueStatusManager;
        private readonly IInstallationDataManager _installationDataManager;
        private readonly ISystemReportRepository _systemReportRepository;
        private readonly Interfaces.IBL.Licenses.ILecLicenseManager _licenseManager;
        private readonly ILecAuthenticationManager _lecAuthenticationManager;
        private readonly ICloudSyncStatusManager _cloudSyncStatusManager;
        private readonly ICloudApiManager _cloudApiManager;
        /// <summary>
        /// Injected as a concrete type, not an interface; only its IsEnabled flag is used here,
        /// toggled together with the other managers.
        /// </summary>
        private readonly RefreshLicenseTokenManager _refreshLicenseTokenManager;
        private readonly ISqsManager _sqsManager;

        /// <summary>
        /// Every dependency is mandatory: a null argument throws ArgumentNullException with the
        /// parameter name. The license manager is both passed to the base class and kept in
        /// _licenseManager for RequestNewLicenseToken and DisablePushToCloud.
        /// </summary>
        public AssetJournalManager(IAssetJournalRepository repo, IDbContextFactory dbContextFactory,
            IAssetJournalTrackerBlackList assetJournalTrackerBlackList, IAwsKinesisManager awsKinesisManager,
            IEnterpriseServiceAgent enterpriseServiceAgent, ICloudConfigurationRepository cloudConfigurationRepository,
            IAsServerRepository asServerRepository, IDatabaseSqlServerManager databaseSqlServerManager,
            PrineMex.Utilities.Data.IDB db, IScanConfig scanConfig, ISystemConfig systemConfig, IDateTimeService dateTimeService,
            IScanningQueueStatusManager scanningQueueStatusManager, IInstallationDataManager installationDataManager,
            ISystemReportRepository systemReportRepository, Interfaces.IBL.Licenses.ILecLicenseManager lecLicenseManager,
            ILecAuthenticationManager lecAuthenticationManager, ICloudSyncStatusManager cloudSyncStatusManager,
            ISqsManager sqsManager, ICloudApiManager cloudApiManager, RefreshLicenseTokenManager refreshLicenseTokenManager) : base(lecLicenseManager)
        {
            _repo = repo ?? throw new ArgumentNullException(nameof(repo));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _assetJournalTrackerBlackList =
                assetJournalTrackerBlackList ?? throw new ArgumentNullException(nameof(assetJournalTrackerBlackList));
            _awsKinesisManager = awsKinesisManager ?? throw new ArgumentNullException(nameof(awsKinesisManager));
            _enterpriseServiceAgent =
                enterpriseServiceAgent ?? throw new ArgumentNullException(nameof(enterpriseServiceAgent));
            _cloudConfigurationRepository =
                cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            _asServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));
            _databaseSqlServerManager = databaseSqlServerManager ?? throw new ArgumentNullException(nameof(databaseSqlServerManager));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _systemConfig = systemConfig ?? throw new ArgumentNullException(nameof(systemConfig));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _scanningQueueStatusManager = scanningQueueStatusManager ?? throw new ArgumentNullException(nameof(scanningQueueStatusManager));
            _installationDataManager = installationDataManager ?? throw new ArgumentNullException(nameof(installationDataManager));
            _systemReportRepository = systemReportRepository ?? throw new ArgumentNullException(nameof(systemReportRepository));
            _licenseManager = lecLicenseManager ?? throw new ArgumentNullException(nameof(lecLicenseManager));
            _lecAuthenticationManager = lecAuthenticationManager ?? throw new ArgumentNullException(nameof(lecAuthenticationManager));
            _cloudSyncStatusManager = cloudSyncStatusManager ?? throw new ArgumentNullException(nameof(cloudSyncStatusManager));
            _sqsManager = sqsManager ?? throw new ArgumentNullException(nameof(sqsManager));
            _cloudApiManager = cloudApiManager ?? throw new ArgumentNullException(nameof(cloudApiManager));
            _refreshLicenseTokenManager = refreshLicenseTokenManager ?? throw new ArgumentNullException(nameof(refreshLicenseTokenManager));
        }

        public bool IsJobExecuted
        {
            get => _isJobExecuted;
            set => _isJobExecuted = value;
        }

        /// <summary>
        /// ResyncInstallationMethod writes through this property while StartInitialPush clears the
        /// backing field directly; both reach the same storage, so either route resets the value
        /// read by the test push.
        /// </summary>
        private Guid? TestUntilLnewsVersion
        {
            get => _testUntilLnewsVersion;
            set => _testUntilLnewsVersion = value;
        }

        /// <summary>
        /// Runs one push cycle and returns at once when the configuration, its InstallKey or its
        /// ClientKey is missing. The optional agent is fetched from the Kinesis manager only when
        /// the caller passes none, and the finally block disposes whatever agent the parameter
        /// holds, including one the caller passed in, even when the batch turns out empty. All
        /// failures inside the inner try are caught, logged and turned into an error state instead
        /// of propagating.
        /// </summary>
        public void Process(CloudConfiguration cloudConfiguration, IDbContext dbContext,
            IKinesisServiceAgent kinesisServiceAgent = null)
        {
            if (cloudConfiguration?.InstallKey == null || !cloudConfiguration.ClientKey.HasValue)
            {
                return;
            }

            try
            {
                var shouldExecuteQueryAgain = false;
                var numberOfRecordsToRemove = 0;
                try
                {
                    // The batch size comes from LecSettings.LecJournalBatchSize and the records
                    // are read through the caller's context; later deletions and status updates
                    // use separate contexts from the factory.
                    var records = _repo.Take(dbContext, LecSettings.LecJournalBatchSize).ToList();

                    if (records.Count == 0)
                    {
                        // An empty journal ends the cycle with no deletion and no status update;
                        // the finally block still disposes the agent.
                        return;
                    }

                    var lecObjects = new List<LecObject>();

                    foreach (var record in records)
                    {
                        // A numeric Action above 100 marks a managed-object message, which skips
                        // both blacklist checks below and is always forwarded.
                        var messageIsFromManagedObject = (int)record.Action > 100;
                        if (!messageIsFromManagedObject && _assetJournalTrackerBlackList.IsTableBlackListed(record.EntityTable))
                        {
                            // A skipped record is not sent, but it still counts toward maxId below
                            // because that value is taken from records, not lecObjects, so a
                            // blacklisted row is deleted from the journal like a sent one.
                            continue;
                        }

                        // Column stripping applies only to non-blank payloads that begin with
                        // "<r>" in any letter case; other payloads of a table with blacklisted
                        // columns are sent unchanged.
                        if (!messageIsFromManagedObject && _assetJournalTrackerBlackList.TableHasBlackListedColumns(record.EntityTable) &&
                            !string.IsNullOrWhiteSpace(record.Object) && record.Object.StartsWith("<r>", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The payload is replaced on the in-memory record, so the trimmed form
                            // is what goes to Kinesis and what the optional statistics log sees.
                            record.Object =
                                _assetJournalTrackerBlackList.RemoveBlackListedColumnsFromTableData(
                                    record.EntityTable, record.Object);
                        }

                        lecObjects.Add(record);
                    }

                    // Stays empty when every record was skipped, which leaves the failure check
                    // below with nothing to inspect while numberOfRecordsToRemove becomes
                    // lecObjects.Count, zero, so no status update happens.
                    var responses = new List<PutRecordsResponse>(0);

                    if (lecObjects.Count > 0)
                    {
                        kinesisServiceAgent ??= _awsKinesisManager.GetKinesisServiceAgent();

                        // Blocking on .Result means a fault surfaces as an AggregateException,
                        // which is why the catch below digs out the innermost exception. A null
                        // schema version is sent as an empty string.
                        responses = _awsKinesisManager.PrepareAwsRequestsAsync(kinesisServiceAgent,
                            cloudConfiguration.InstallKey.Value, cloudConfiguration.ClientKey.Value,
                            lecObjects, _scanConfig.ServiceVersion, _systemConfig.Schemaversion?.ToString() ?? string.Empty, string.Empty).Result;
                        
                        // Opt-in through the LogAssetJournalTrackerMessages app setting, compared
                        // as the exact string "true". Only the AssetJournalRecord instances among
                        // the sent objects are counted, and any failure here is logged and does
                        // not interrupt the push.
                        if (ConfigurationManager.AppSettings["LogAssetJournalTrackerMessages"] == "true")
                        {
                            try
                            {
                                LogAwsRequestsLogJournalTrackerChanges(cloudConfiguration.InstallKey.Value,
                                    lecObjects.OfType<AssetJournalRecord>());
                            }
                            catch (Exception e)
                            {
                                LogError($"ERROR Logging of the asset journal tracker messages that will be sent to {Constants.CloudAbbreviation}. No history will be created! This does not influence the synchronization process", e);
                            }
                        }
                    }

                    // Ping records never drive the cleanup. Example: a batch with Ids 5 (Insert),
                    // 7 (Ping) and 9 (Update) gives maxId 9 and deletes all three, while a batch
                    // of pings only gives maxId 0 and deletes nothing.
                    shouldExecuteQueryAgain = records.Any(x => x.Action != OnPremToLecMessageAction.Ping);
                    // Max runs only when at least one non-ping record exists, so the filtered
                    // sequence is never empty at this point.
                    var maxId = shouldExecuteQueryAgain ? records.Where(x => x.Action != OnPremToLecMessageAction.Ping).Max(x => x.Id) : 0;

                    //If we have at least 1 row then cleanup asset journal
                    if (maxId > 0)
                    {
                        // The deletion happens before the responses are checked, so the rows are
                        // removed even when some Kinesis records reported a failure.
                        using (var localDbContext = _dbContextFactory.Create(173, "AssetJournalManager", "LecApiManagerProcess"))
                        {
                            // The predicate removes every journal row with an Id up to maxId,
                            // including rows that were not part of this batch.
                            _repo.RemoveBy(x => x.Id <= maxId, localDbContext);
                        }
                    }

                    foreach (var response in responses)
                    {
                        // Goes through LogError without an exception, so each response summary is
                        // written at Warning level even on success.
                        LogError(
                            $"Response Logging | Succesfully sent {response.Records.Count} records out of {response.Records.Count + response.FailedRecordCount} | statusCode: {response.HttpStatusCode}");
                        // Entries carrying an ErrorMessage are the failed puts; each one is logged
                        // at Error level with its error code.
                        var putRecordsResultEntries = response.Records.Where(x => x.ErrorMessage != null).ToList();
                        foreach (var putRecordsResultEntry in putRecordsResultEntries)
                        {
                            LogError($"{putRecordsResultEntry.ErrorCode}, {putRecordsResultEntry.ErrorMessage}", null, LogLevel.Error);
                        }
                    }

                    //Check that no batch has failed
                    if (!responses.Any(x => x is { FailedRecordCount: > 0 }))
                    {
                        // The property pattern also ignores null responses, and with no responses
                        // at all Any is false, so every object in lecObjects counts as handled.
                        numberOfRecordsToRemove = lecObjects.Count;
                    }
                    
                    //only update if more than 0 rows are handled
                    if (numberOfRecordsToRemove > 0)
                    {
                        // Keys are property names taken with nameof and the values are written by
                        // UpdateMultipleConfigProperties; NumberOfFailedAttempts is written back
                        // unchanged, while the processed count and the database time mark this
                        // step.
                        var lecObject = new Dictionary<string, dynamic>
                        {
                            {nameof(cloudConfiguration.NumberOfFailedAttempts), cloudConfiguration.NumberOfFailedAttempts},
                            {nameof(cloudConfiguration.ServiceLastSuccessfulStep), _dateTimeService.GetDatabaseDateTime()},
                            {nameof(cloudConfiguration.ServiceProcessedItems), numberOfRecordsToRemove},
                            {nameof(cloudConfiguration.FeedbackMessage), "Pushing data to cloud platform."},
                            {nameof(cloudConfiguration.Status), CloudConfigurationStatus.PushingToCloud}
                        };

                        using (var localDbContext = _dbContextFactory.Create(205, "AssetJournalManager", "LecApiManagerProcess"))
                        {
                            _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfiguration, lecObject,
                                localDbContext);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Catches failures from reading, sending, deleting and the status update
                    // alike. An innermost exception of exactly type WebException whose response
                    // status is 403 Forbidden first triggers a request for new dynamic
                    // credentials; the error is still logged and the configuration still marked as
                    // syncing with errors afterwards.
                    var innermostException = e.GetInnermostException();
                    if (innermostException.GetType() == typeof(WebException))
                    {
                        if (((HttpWebResponse)((WebException)innermostException).Response)?.StatusCode ==
                            HttpStatusCode.Forbidden)
                        {
                            _cloudApiManager.RequestNewDynamicCredentials(cloudConfiguration);
                        }
                    }

                    LogError(
                        "Unable to push changes to the cloud platform: " +
                        e.GetInnermostExceptionMessage() +
                        ". ", e);

                    // The error state is written through a fresh context with the shared
                    // UnableToSyncWithCloudPlatformMessage; an exception thrown here leaves
                    // Process after the finally block has run.
                    using (var localDbContext = _dbContextFactory.Create(221, "AssetJournalManager", "LecApiManagerProcess"))
                    {
                        _cloudConfigurationRepository.SetCloudConfigurationSyncingWithErrors(cloudConfiguration,
                            Constants.UnableToSyncWithCloudPlatformMessage, localDbContext
                        );
                    }
                }
            }
            finally
            {
                kinesisServiceAgent?.Dispose();
            }
        }

        /// <summary>
        /// Used only by the failure path of the backup push test. When IsSqlServer holds, the
        /// change-tracking triggers are disabled, by passing false, before the journal table is
        /// cleared; otherwise nothing happens.
        /// </summary>
        private void ClearAssetJournalAndTriggersIfSqlServerDbContext(IDbConnection connection)
        {
            if (_db.IsSqlServer)
            {
                _databaseSqlServerManager.EnableChangeTrackingTriggers(connection, false);
                _databaseSqlServerManager.ClearAssetJournal(connection);
            }
        }

        /// <summary>
        /// The gates run in a fixed order: SQL Server only, then the retry back-off, then the
        /// in-memory flag, then the persisted flag, then the token check; past them the initial
        /// push starts.
        /// </summary>
        public void DoInitialPush(CloudConfiguration cloudConfig)
        {
            if (!_db.IsSqlServer)
            {
                return;
            }

            // Applies the retry back-off described on IsInitialPushAllowed, so after a failed
            // token check later calls return here until the wait has passed or for good once the
            // retry limit is reached.
            if (!IsInitialPushAllowed(cloudConfig))
            {
                return;
            }

            // Once the in-memory flag is on, each call only reconciles the local status with the
            // remote installation and never restarts the initial push.
            if (IsPushToCloudEnabled)
            {
                SyncCloudConfigurationStatus(cloudConfig);
                return;
            }

            // A persisted true flag is only copied into memory; the push itself is not restarted,
            // and the next call takes the status-sync branch above.
            if (cloudConfig.IsPushToCloudEnabled)
            {
                IsPushToCloudEnabled = true;
                return;
            }

            // A failed token check counts as a spent attempt. Example with a limit of 3: retries
            // going from 2 to 3 picks the auto-disabled wording, and IsInitialPushAllowed then
            // refuses every further attempt.
            if (!IsM2MAccessToken(cloudConfig))
            {
                cloudConfig.InitialPushRetries++;
                // The incremented count and the database time are persisted together, which is
                // what the 60-minute back-off in IsInitialPushAllowed measures from.
                var message = cloudConfig.InitialPushRetries >=
                              LecSettings.LecInitialPushNumberOfAttemptsBeforeAutoDisable
                    ? "Unable to sync with the cloud platform. Automatic retries have been disabled."
                    : "Unable to sync with the cloud platform. The initial push will be retried.";

                var lecObject = new Dictionary<string, dynamic>
                {
                    {nameof(cloudConfig.InitialPushRetries), cloudConfig.InitialPushRetries},
                    {nameof(cloudConfig.InitialPushRetryTime), _dateTimeService.GetDatabaseDateTime()},
                    {nameof(cloudConfig.FeedbackMessage), message},
                    {nameof(cloudConfig.Status), (int)CloudConfigurationStatus.ConnectedWithError}
                };

                using (var dbContext = _dbContextFactory.Create(279, "AssetJournalManager", "LecApiManagerProcess"))
                {
                    _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, lecObject, dbContext);
                }

                return;
            }

            // The boolean result of StartInitialPush is not used here; its outcome is visible only
            // through the flags and the persisted configuration.
            StartInitialPush(cloudConfig);
        }

        /// <summary>
        /// Reads every system report row with a non-empty ChangedBy or a set LastChanged and
        /// collects the ChangedBy values, which can include null or empty ones when only
        /// LastChanged is set. With no matching rows an empty list is returned without calling the
        /// SQL Server manager.
        /// </summary>
        private IList<LecObject> GetViewDefinitions()
        {
            using var dbContext =
                _dbContextFactory.Create(288, "AssetJournalManager", "LecApiManagerProcess");
            var version = _systemReportRepository.FindBy(x => (x.ChangedBy != null && x.ChangedBy != string.Empty) || x.LastChanged != default(DateTime?), dbContext).Select(x => x.ChangedBy).ToList();

            if (!version.Any())
            {
                return new List<LecObject>();
            }

            return _databaseSqlServerManager.GetViewDefinitionForUserDefinedReports(version);
        }

        /// <summary>
        /// Attempt 0 is always allowed and a count at or above
        /// LecInitialPushNumberOfAttemptsBeforeAutoDisable is never allowed. In between, at least
        /// 60 minutes must have passed since InitialPushRetryTime by database time: retry time
        /// 10:00 and database time 10:45 gives 45 minutes and false, 11:00 gives true. A missing
        /// retry time also means false.
        /// </summary>
        private bool IsInitialPushAllowed(CloudConfiguration lecCloudConfiguration)
        {
            if (lecCloudConfiguration.InitialPushRetries == 0)
            {
                return true;
            }

            if (lecCloudConfiguration.InitialPushRetries >= LecSettings.LecInitialPushNumberOfAttemptsBeforeAutoDisable)
            {
                return false;
            }

            var databaseDateTime = _dateTimeService.GetDatabaseDateTime();

            if (lecCloudConfiguration.InitialPushRetryTime != null)
            {
                var difference = (databaseDateTime -
                                  (DateTime)lecCloudConfiguration.InitialPushRetryTime).TotalMinutes;

                return difference >= 60;
            }

            return false;
        }

        /// <summary>
        /// Checks the M2M access token through the retry helper, with the attempt count and the
        /// pause in seconds taken from LecSettings; the cloud API manager and the configuration are
        /// handed to the helper alongside the check.
        /// </summary>
        private bool IsM2MAccessToken(CloudConfiguration cloudConfiguration)
        {
            var successFullRetry = RetryHelper.RetryBoolOperationCallUponAuthorizationException(
                LecSettings.LecNumberOfRetriesWhenAuthenticationFails, _cloudApiManager, cloudConfiguration,
                TimeSpan.FromSeconds(LecSettings.LecPauseBetweenAuthenticationIssues),
                () => _lecAuthenticationManager.IsValidLecM2MAccessToken(cloudConfiguration), nameof(LecAuthenticationManager.IsValidLecM2MAccessToken));

            return successFullRetry;
        }

        /// <summary>
        /// The order matters: settings alignment and the remote configuration cache come first,
        /// then the token and dynamic credentials, then the two AWS tests, and only after both pass
        /// are the push flags switched on and persisted. Any exception leaves the configuration in
        /// ConnectedWithError and returns false.
        /// </summary>
        private bool StartInitialPush(CloudConfiguration cloudConfiguration)
        {
            try
            {
                LogError(
                    "Aligning push to cloud settings, local data and json files for outgoing Kinesis messages.");

                // Passes null as the second argument of AlignJournalSyncSettings.
                _cloudSyncStatusManager.AlignJournalSyncSettings(cloudConfiguration, null);
                try
                {
                    // Refreshes the remote configuration cache on its own opened connection; a
                    // failure is logged and the initial push continues.
                    using (var dbContext = _db.NewDbConnection(335, "AssetJournalManager", "LecApiManagerProcess"))
                    {
                        dbContext.Open();
                        _scanConfig.RemoteConfigurationCache.Update(dbContext);
                    }
                }
                catch (Exception e)
                {
                    Logging.LogSection(LogSection.Lec, LogLevel.Error, e,
                        "Error aligning asset diff with remote config. Process continues");
                }

                // Requests a new M2M token only when the stored token is blank or already expired.
                ValidateAndProcessM2MToken(cloudConfiguration);

                // A failed credentials request is logged only when it carries error messages, and
                // in neither case does it stop the initial push.
                var lecDynamicCredentials = _cloudApiManager.RequestNewDynamicCredentials(cloudConfiguration);

                if (!lecDynamicCredentials.RequestResult && lecDynamicCredentials.ErrorMessages.Any())
                {
                    Logging.LogSection(LogSection.Lec, LogLevel.Error,
                        $"Retrieving {Constants.CloudPlatform} credentials failed. " +
                        ErrorMessageHelper.GenerateUserErrorMessagePart(lecDynamicCredentials));
                }

                // The feedback is persisted without being logged, because the last argument is
                // false.
                UpdateCloudConfigurationStatus(cloudConfiguration, "Aligned settings successfully. Waiting for initial push process to be completed.", false);

                // Requires EnablePushToCloud to be true and both keys to be present; otherwise the
                // method marks the configuration as ConnectedWithError in memory and writes the
                // failure feedback.
                if (cloudConfiguration.EnablePushToCloud == true && cloudConfiguration.InstallKey != null && cloudConfiguration.ClientKey != null)
                {
                    // A new push identifier is generated before the tests but persisted only on
                    // the success path below.
                    cloudConfiguration.PushIdentifierInternal = Guid.NewGuid().ToString();

                    // First checks the remote installation and prepares it for the initial push; a
                    // false result stops here with the flags unchanged.
                    if (!TestAwsAccessAndSetOutputSettings(cloudConfiguration))
                    {
                        return false;
                    }

                    // This test switches all AWS-related managers off and runs the backup push
                    // test, so a false result leaves them off.
                    if (!TestKinesisStreamExists(cloudConfiguration))
                    {
                        return false;
                    }

                    // Both in-memory flags go on only after both tests have succeeded.
                    IsPushToCloudEnabled = true;
                    IsEnabled = true;

                    // Clear test until version filter
                    _testUntilLnewsVersion = null;

                    // Resetting InitialPushRetries to 0 and clearing InitialPushRetryTime makes
                    // IsInitialPushAllowed accept the next attempt immediately, and the persisted
                    // IsPushToCloudEnabled lets DoInitialPush restore the in-memory flag later.
                    var lecObject = new Dictionary<string, dynamic>
                    {
                        {nameof(cloudConfiguration.PushIdentifierInternal), cloudConfiguration.PushIdentifierInternal},
                        {nameof(cloudConfiguration.InitialPushRetries), (byte)0},
                        {nameof(cloudConfiguration.InitialPushRetryTime), null},
                        {nameof(cloudConfiguration.IsPushToCloudEnabled), true},
                        {nameof(cloudConfiguration.ServiceLastSuccessfulStep), _dateTimeService.GetDatabaseDateTime()},
                        {nameof(cloudConfiguration.FeedbackMessage), $"Pushing data to {Constants.CloudPlatform}."}
                    };

                    _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfiguration, lecObject,
                        null);
                    return true;
                }

                // The missing-keys or disabled case: the failure feedback is logged because the
                // last argument of UpdateCloudConfigurationStatus is true.
                cloudConfiguration.Status = CloudConfigurationStatus.ConnectedWithError;
                var pushingFailed = $"Aligning push to cloud settings failed for {Constants.CloudPlatform}.";
                UpdateCloudConfigurationStatus(cloudConfiguration, pushingFailed, true);
                return false;
            }
            catch (Exception ex)
            {
                // Any exception from the steps above ends here; the feedback is stored without a
                // separate failure log, and the exception is logged with the message instead.
                cloudConfiguration.Status = CloudConfigurationStatus.ConnectedWithError;
                var pushingFailed = $"Aligning push to cloud settings and json files for outgoing Kinesis messages failed for {Constants.CloudPlatform}.";
                UpdateCloudConfigurationStatus(cloudConfiguration, pushingFailed, false);
                LogError(pushingFailed, ex);
                return false;
            }
        }

        /// <summary>
        /// Runs UnsyncInstallationMethod through the GraphQL retry helper, with the attempt count
        /// and pause taken from the authentication settings.
        /// </summary>
        public LecRequest UnsyncInstallation(CloudConfiguration cloudConfig, Guid trackId)
        {
            return RetryHelper.RetryGraphQlOperationCallOnFalseAndError(
                LecSettings.LecNumberOfRetriesWhenAuthenticationFails, TimeSpan.FromSeconds(
                    LecSettings.LecPauseBetweenAuthenticationIssues), () =>
                    UnsyncInstallationMethod(cloudConfig, trackId), nameof(UnsyncInstallation));
        }

        private LecRequest UnsyncInstallationMethod(CloudConfiguration cloudConfig, Guid trackId)
        {
            // Returned as is when an exception occurs before the service answers; the catch then
            // appends the innermost exception message to its error list.
            var request = new LecRequest();

            try
            {
                using (var client = _enterpriseServiceAgent.CreateClient(LecSettings.LecGraphQlUrl))
                {
                    request = _enterpriseServiceAgent.UnsyncInstallation(client, cloudConfig, trackId);
                }

                // An unauthenticated answer refreshes the M2M token before the failure is logged
                // below, so a later attempt from the retry helper runs with the new token.
                if (!request.RequestResult && request.ErrorCode == ErrorCode.Unauthenticated)
                {
                    _lecAuthenticationManager.ProcessM2MToken(cloudConfig);
                }

                // On success the push settings are disabled in the stored configuration first,
                // then the triggers are dropped and the journal cleared on a new connection.
                if (request.RequestResult)
                {
                    var lecObject = new Dictionary<string, dynamic>
                    {
                        {nameof(cloudConfig.EnablePushToCloud), false},
                        {nameof(cloudConfig.IsPushToCloudEnabled), false},
                        {nameof(cloudConfig.Status), CloudConfigurationStatus.Disabled},
                        {nameof(cloudConfig.FeedbackMessage),
                            $"Synchronisation is stopped for {Constants.CloudPlatform}."}
                    };


                    _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, lecObject, null);

                    // The trigger drop and the journal clear catch and log their own errors, but
                    // opening the connection does not, so an open failure lands in the catch below
                    // with RequestResult still true.
                    using var db = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection(440, "AssetJournalManager", "LecApiManagerProcess");
                    DropTriggersAndClearAssetJournal(db);
                }
                else
                {
                    // The failure is only logged; the returned request carries the service's
                    // result and error details to the retry helper and the caller.
                    var logError =
                        $"Unsyncing installation through enterprise service layer failed for {Constants.CloudPlatform}" +
                        ErrorMessageHelper.GenerateUserErrorMessagePart(request);
                    LogError(logError);
                }
            }
            catch (Exception ex)
            {
                request.ErrorMessages.Add(ex.GetInnermostExceptionMessage());
                var logError =
                    "Unsyncing installation through enterprise service layer failed.";
                LogError(logError, ex);
            }

            return request;
        }

        /// <summary>
        /// Runs ResyncInstallationMethod through the GraphQL retry helper with the same attempt
        /// count and pause as the other enterprise service calls.
        /// </summary>
        public LecResyncInstallation ResyncInstallation(CloudConfiguration cloudConfig, Guid trackId)
        {
            return RetryHelper.RetryGraphQlOperationCallOnFalseAndError(
                LecSettings.LecNumberOfRetriesWhenAuthenticationFails, TimeSpan.FromSeconds(
                    LecSettings.LecPauseBetweenAuthenticationIssues), () =>
                    ResyncInstallationMethod(cloudConfig, trackId), nameof(ResyncInstallation));
        }

        /// <summary>
        /// A resync counts as successful only when the service reports success and returns a
        /// non-blank InstallKey; anything else writes failure feedback and logs the error messages.
        /// </summary>
        private LecResyncInstallation ResyncInstallationMethod(CloudConfiguration cloudConfig, Guid trackId)
        {
            var request = new LecResyncInstallation();

            try
            {
                using (var client = _enterpriseServiceAgent.CreateClient(LecSettings.LecGraphQlUrl))
                {
                    request = _enterpriseServiceAgent.ResyncInstallation(client, cloudConfig, trackId);
                }

                if (!request.RequestResult && request.ErrorCode == ErrorCode.Unauthenticated)
                {
                    _lecAuthenticationManager.ProcessM2MToken(cloudConfig);
                }

                if (request.RequestResult && !string.IsNullOrWhiteSpace(request.InstallKey))
                {
                    // Stores the track id through the property so the next backup push test sends
                    // it with every Kinesis request.
                    TestUntilLnewsVersion = trackId;
                    // Only a Disabled configuration is moved to PushToCloudStarting; every other
                    // status is kept as is.
                    if (cloudConfig.Status == CloudConfigurationStatus.Disabled)
                    {
                        cloudConfig.Status = CloudConfigurationStatus.PushToCloudStarting;
                    }

                    // Both keys are parsed with the Guid constructor; a null or malformed
                    // ClientKey throws, and the catch records the exception message in the
                    // returned request.
                    cloudConfig.InstallKey = new Guid(request.InstallKey);
                    cloudConfig.ClientKey = new Guid(request.ClientKey);

                    // The persisted IsPushToCloudEnabled false with EnablePushToCloud true sends
                    // the next DoInitialPush past the persisted-flag gate to a fresh initial push,
                    // once the retry back-off allows it.
                    var lecObject = new Dictionary<string, dynamic>
                    {
                        {nameof(cloudConfig.IsPushToCloudEnabled), false},
                        {nameof(cloudConfig.EnablePushToCloud), true},
                        {nameof(cloudConfig.InstallKey), cloudConfig.InstallKeyInternal},
                        {nameof(cloudConfig.ClientKey), cloudConfig.ClientKeyInternal},
                        {nameof(cloudConfig.Status), cloudConfig.Status},
                        {nameof(cloudConfig.FeedbackMessage), "Resync configuration disabled."}
                    };

                    _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, lecObject, null);

                    // Only the SQS manager and the in-memory push flag are switched off here;
                    // IsEnabled and the other managers keep their state.
                    _sqsManager.IsEnabled = false;
                    IsPushToCloudEnabled = false;
                }
                else
                {
                    // The failure feedback is logged through UpdateCloudConfigurationStatus, and
                    // the error messages are logged once more joined by new lines, or a fixed text
                    // when the list is empty.
                    UpdateCloudConfigurationStatus(cloudConfig,
                        $"Resyncing installation through enterprise service layer failed for {Constants.CloudPlatform}" +
                        ErrorMessageHelper.GenerateUserErrorMessagePart(request), true);
                    LogError(
                        (request.ErrorMessages.Any()
                            ? string.Join(Environment.NewLine, request.ErrorMessages)
                            : "Resyncing installation through enterprise service layer failed."));
                }
            }
            catch (Exception e)
            {
                request.ErrorMessages.Add(e.GetInnermostExceptionMessage());
                LogError(
                    "Resyncing installation through enterprise service layer failed.",
                    e);
            }

            return request;
        }

        /// <summary>
        /// Remote data is removed only when the configured delete action is
        /// ForwardUninstallationToCloudPlatform; no track id is passed and the result of the unlink
        /// is discarded.
        /// </summary>
        public void UnlinkInstallationAndRemoveCloudConfiguration(CloudConfiguration cloudConfig)
        {
            LogError("Unlinking installation from the cloud platform.");
            bool removeseData = cloudConfig.CloudConfigurationDeleteAction ==
                                CloudConfigurationDeleteAction.ForwardUninstallationToCloudPlatform;
            UnlinkInstallationAndRemoveCloudConfigurationMethod(cloudConfig, removeseData);
        }

        /// <summary>
        /// Same flow as the configuration-driven unlink, but removeData and the track id come from
        /// the queue message and the result is returned to the caller.
        /// </summary>
        public LecRequest UnlinkInstallationAndRemoveCloudConfigurationFromSqs(CloudConfiguration cloudConfig, bool removeData, string trackId)
        {
            LogError("Unlinking installation from the cloud platform as requested by the message queue.");
            return UnlinkInstallationAndRemoveCloudConfigurationMethod(cloudConfig, removeData, trackId);
        }

        /// <summary>
        /// Polls the remote initial push and decides between three outcomes: give up after the time
        /// limit, keep waiting, or complete the switch-over. The first call stamps
        /// FirstGetInitialPushProgress through the repository with the database time; the timeout
        /// check below reads that value from cloudConfig again.
        /// </summary>
        public LecInitialPushProgress FinalizeInitialPush(CloudConfiguration cloudConfig, double retryAfterMinutes)
        {
            if (cloudConfig.FirstGetInitialPushProgress == null)
            {
                _cloudConfigurationRepository.UpdateFirstTimeFinalizeInitialPush(cloudConfig,
                    _dateTimeService.GetDatabaseDateTime(), null);
            }

            var progress = new LecInitialPushProgress();
            // The client is created outside the try and disposed in the finally, so a failed
            // progress call still releases it; the failure turns into RequestResult false with the
            // innermost message.
            var client = _enterpriseServiceAgent.CreateClient(LecSettings.LecGraphQlUrl);
            try
            {
                progress = _enterpriseServiceAgent.InitialPushProgress(client, cloudConfig);
            }
            catch (Exception e)
            {
                progress.RequestResult = false; 
                progress.ErrorMessages.Add(e.GetInnermostExceptionMessage());
            }
            finally
            {
                client?.Dispose();
            }

            if (cloudConfig.FirstGetInitialPushProgress != null)
            {
                // Example with a limit of 2 hours: a first poll at 08:00 means every call from
                // 10:00 on gives up. This check runs before the Completed check, so even a
                // completed progress is treated as a failure once the limit has passed.
                if (_dateTimeService.GetDatabaseDateTime() >= cloudConfig.FirstGetInitialPushProgress.Value.AddHours(LecSettings.LecRetryTimeSpanInHoursForFinalizingInitialPush))
                {
                    // The reason wording depends only on whether the latest progress call produced
                    // error messages.
                    var reason = progress.ErrorMessages.Any()
                        ? string.Format("The initial push progress could not be retrieved within {0} hour(s).", LecSettings.LecRetryTimeSpanInHoursForFinalizingInitialPush)
                        : string.Format("The initial push was not completed within {0} hour(s).", LecSettings.LecRetryTimeSpanInHoursForFinalizingInitialPush);
                    var userFeedbackMessage = "Initial push stopped due to errors in communication with " + Constants.CloudPlatform +
                                              ". " + reason +
                                              " Push to cloud enabled setting has been disabled. Please verify guest account credentials in agent configuration and try again.";

                    LogError(userFeedbackMessage);
                    // Triggers are dropped and the journal cleared before the configuration is
                    // reset, so no journal rows remain for a push that has been switched off.
                    using (var dbConnection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection(569, "RefreshLicenseTokenManager", "LecApiManagerProcess"))
                    {
                        DropTriggersAndClearAssetJournal(dbConnection);    
                    }
                    
                    // Clearing the push identifier and FirstGetInitialPushProgress and both push
                    // settings means a new initial push has to be enabled again before anything is
                    // sent.
                    var subLecObject = new Dictionary<string, dynamic>
                    {
                        {nameof(cloudConfig.PushIdentifierInternal), null},
                        {nameof(cloudConfig.FirstGetInitialPushProgress), null},
                        {nameof(cloudConfig.IsPushToCloudEnabled), false},
                        {nameof(cloudConfig.EnablePushToCloud), false},
                        {nameof(cloudConfig.Status), CloudConfigurationStatus.ConnectedWithError},
                        {nameof(cloudConfig.FeedbackMessage), userFeedbackMessage}
                    };

                    _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, subLecObject, null);
                    return progress;
                }
            }

            // While the remote push is not Completed nothing changes locally; a later call sees
            // either completion or the time limit.
            if (progress.Status != InitialPushStatus.Completed)
            {
                return progress;
            }

            // Completion switches on the four managers that were disabled during the AWS tests;
            // the in-memory IsPushToCloudEnabled is not touched here.
            _scanningQueueStatusManager.IsEnabled = true;
            _installationDataManager.IsEnabled = true;
            _sqsManager.IsEnabled = true;
            _refreshLicenseTokenManager.IsEnabled = true;

            cloudConfig.IsInitialPushSuccessful = true;

            // The new license token is requested before the success is persisted, with false as
            // the second argument.
            _licenseManager.RequestNewLicenseToken(cloudConfig, false);

            var lecObject = new Dictionary<string, dynamic>
            {
                {nameof(cloudConfig.PushIdentifierInternal), null},
                {nameof(cloudConfig.FirstGetInitialPushProgress), null},
                {nameof(cloudConfig.Status), CloudConfigurationStatus.PushingToCloud},
                {nameof(cloudConfig.IsInitialPushSuccessful), cloudConfig.IsInitialPushSuccessful}
            };

            _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, lecObject, null);

            // Runs last, after the configuration has moved to PushingToCloud; its failures are
            // logged inside and do not change the returned progress.
            SendVersionToCloudPlatform(cloudConfig);

            return progress;
        }

        /// <summary>
        /// Sends the user-defined report view definitions to the cloud platform and does nothing
        /// when none exist. A failed first send leads to one retry loop, preceded by a credentials
        /// refresh on a 403; if the retries also fail, the error is logged and the caller carries
        /// on.
        /// </summary>
        private void SendVersionToCloudPlatform(CloudConfiguration cloudConfiguration)
        {
            var viewSystemReportList = GetViewDefinitions();

            if (viewSystemReportList.Any())
            {
                try
                {
                    try
                    {
                        _awsKinesisManager.SendDataToLec(viewSystemReportList, cloudConfiguration, _scanConfig.ServiceVersion, _systemConfig.Schemaversion?.ToString() ?? string.Empty);
                    }
                    catch (Exception sendException)
                    {
                        // Unlike Process, this match accepts WebException subclasses and reads the
                        // response with a safe cast, so any 403 Forbidden response triggers a
                        // request for new dynamic credentials.
                        if (sendException.GetInnermostException() is WebException webException &&
                            (webException.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Forbidden)
                        {
                            _cloudApiManager.RequestNewDynamicCredentials(cloudConfiguration);
                        }

                        // The retry loop comes in addition to the failed first send, so the total
                        // number of sends can exceed LecNumberOfRetriesWhenAuthenticationFails by
                        // one.
                        RetryHelper.RetryVoidOperationCallUponException(LecSettings.LecNumberOfRetriesWhenAuthenticationFails, TimeSpan.FromSeconds(LecSettings.LecPauseBetweenAuthenticationIssues), () => _awsKinesisManager.SendDataToLec(viewSystemReportList, cloudConfiguration, _scanConfig.ServiceVersion, _systemConfig.Schemaversion?.ToString() ?? string.Empty), nameof(SendVersionToCloudPlatform));
                    }
                }
                catch (Exception exception)
                {
                    Logging.Error("Failed to send view definition metrics. Process continues.", exception);
                }
            }
        }
        
        /// <summary>
        /// The remote unlink has to succeed before anything local changes; on failure the
        /// configuration, triggers, journal and manager flags are left untouched and the failed
        /// request is returned.
        /// </summary>
        private LecRequest UnlinkInstallationAndRemoveCloudConfigurationMethod(CloudConfiguration cloudConfig, 
            bool removeData = false, string trackId = null)
        {
            var request = UnlinkInstallationAndRemoveCloudConfigurationInLecMethod(cloudConfig, removeData, trackId);
            if (!request.RequestResult)
            {
                return request;
            }

            // Local cleanup order: triggers and journal first, then the configuration row, then
            // the remote configuration cache, and finally every push-related flag is switched off.
            RemoveCloudConfigurationAndDropTriggersAndClearAssetJournal(cloudConfig);
            RemoveLastRoundTrip();

            IsPushToCloudEnabled = false;
            IsEnabled = false;
            _scanningQueueStatusManager.IsEnabled = false;
            _installationDataManager.IsEnabled = false;
            _sqsManager.IsEnabled = false;
            _refreshLicenseTokenManager.IsEnabled = false;

            return request;
        }

        private void RemoveLastRoundTrip()
        {
            _cloudApiManager.RemoveRemoteConfiguration();
        }

        /// <summary>
        /// The context is built on the same connection that dropped the triggers and cleared the
        /// journal; both using declarations dispose at the end of the method, the context before
        /// the connection.
        /// </summary>
        public void RemoveCloudConfigurationAndDropTriggersAndClearAssetJournal(CloudConfiguration cloudConfig)
        {
            using var db = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection(673, "AssetJournalManager", "LecApiManagerProcess");
            DropTriggersAndClearAssetJournal(db);

            using var dbContext = _dbContextFactory.Create(db, 677, "AssetJournalManager", "LecApiManagerProcess");
            LogError("Removing all cloud platform settings from local database");
            _cloudConfigurationRepository.RemoveAndSave(cloudConfig, dbContext);
        }

        /// <summary>
        /// The trigger drop runs before the journal clear; each step catches and logs its own
        /// errors, so a failed drop does not prevent the clear.
        /// </summary>
        private void DropTriggersAndClearAssetJournal(IDbConnection db)
        {
            DropTriggersIfCloudConfigIsValid(db);
            ClearAssetJournalTableIfCloudConfigIsValid(db);
        }
        
        /// <summary>
        /// Runs the unlink request through the GraphQL retry helper, passing the method name as a
        /// literal string.
        /// </summary>
        private LecRequest UnlinkInstallationAndRemoveCloudConfigurationInLecMethod(CloudConfiguration cloudConfig, 
            bool removeData = false, string trackId = null)
        {
            var request = RetryHelper.RetryGraphQlOperationCallOnFalseAndError(
                LecSettings.LecNumberOfRetriesWhenAuthenticationFails, TimeSpan.FromSeconds(
                    LecSettings.LecPauseBetweenAuthenticationIssues), () =>
                UnlinkInstallationAndRemoveCloudConfigurationRequest(cloudConfig, removeData, trackId), "UnlinkInstallationAndRemoveCloudConfigurationInLecMethod");
            return request;
        }

        /// <summary>
        /// Makes no configuration check of its own. The connection is opened outside the try, so an
        /// open failure propagates to the caller, while a failed trigger drop is logged at Error
        /// level with the exception message only.
        /// </summary>
        private void DropTriggersIfCloudConfigIsValid(IDbConnection db)
        {
            PrineMex.DL.Infrastructure.DB.Instance.OpenConn(db);
            try
            {
                _databaseSqlServerManager.DropChangeTrackingTriggers(db);
            }
            catch (Exception e)
            {
                LogError($"Trigger drop failed. {e.Message}", null, LogLevel.Error);
            }
        }

        /// <summary>
        /// Same pattern as the trigger drop: opening the connection can throw to the caller, while
        /// a failure to clear the journal is only logged.
        /// </summary>
        private void ClearAssetJournalTableIfCloudConfigIsValid(IDbConnection dbConnection)
        {
            PrineMex.DL.Infrastructure.DB.Instance.OpenConn(dbConnection);
            try
            {
                _databaseSqlServerManager.ClearAssetJournal(dbConnection);
            }
            catch (Exception e)
            {
                LogError($"Asset journal cleanup failed. {e.Message}", null, LogLevel.Error);
            }
        }

        /// <summary>
        /// Performs the remote unlink with its preconditions and keeps the local feedback in step.
        /// Every failure path sets RequestResult false and adds an error message, so the retry
        /// helper and UnlinkInstallationAndRemoveCloudConfigurationMethod rely only on the returned
        /// request.
        /// </summary>
        private LecRequest UnlinkInstallationAndRemoveCloudConfigurationRequest(CloudConfiguration cloudConfigToRemove, bool removeData = false, string trackId = null)
        {
            var lecRequest = new LecRequest();

            // The ClientKey, the InstallKey, the ClientId and the ClientSecret must all be
            // present; any missing one produces the same client-key message.
            if (cloudConfigToRemove?.ClientKey == null || !cloudConfigToRemove.InstallKey.HasValue ||
                string.IsNullOrWhiteSpace(cloudConfigToRemove.ClientId) ||
                string.IsNullOrWhiteSpace(cloudConfigToRemove.ClientSecret))
            {
                lecRequest.RequestResult = false;
                lecRequest.ErrorMessages.Add(
                    $"Client key must have a value for autonomous cloud service unlinking");

                return lecRequest;
            }

            try
            {
                ValidateAndProcessM2MToken(cloudConfigToRemove);
                // Both names are compared in lower case; a null ScanningServerName matches no
                // server and takes the branch below.
                var serverName = cloudConfigToRemove.ScanningServerName?.ToLowerInvariant();
                var asServer = _asServerRepository.FirstOrDefault(x => x.Servername.ToLower() == serverName, null);
                
                if (asServer == null)
                {
                    var warningMessage =
                        $"Not providing server information anymore to {Constants.CloudPlatform}.";
                    LogError(warningMessage);
                    cloudConfigToRemove.Status = CloudConfigurationStatus.ConnectedWithError;
                    UpdateCloudConfigurationStatus(cloudConfigToRemove, warningMessage, true);
                    lecRequest.RequestResult = false;
                    lecRequest.ErrorMessages.Add(warningMessage);
                    
                    return lecRequest;
                }

                LecReadInstallation readInstallation;
                using (var client = _enterpriseServiceAgent.CreateClient(LecSettings.LecGraphQlUrl))
                {
                    // ReadInstallation has already written ConnectedWithError with its own message
                    // when it returns null, and the branch below then overwrites the feedback.
                    readInstallation = ReadInstallation(client, cloudConfigToRemove);
                }

                if (readInstallation == null)
                {
                    var errorMessage =
                        $"Unlinking installation failed. Unable to request current installation details from {Constants.CloudPlatform}.";
                    cloudConfigToRemove.Status = CloudConfigurationStatus.ConnectedWithError;
                    UpdateCloudConfigurationStatus(cloudConfigToRemove, errorMessage, true);
                    lecRequest.RequestResult = false;
                    lecRequest.ErrorMessages.Add(errorMessage);
                    return lecRequest;
                }

                // Only the wording of the log line depends on removeData; the flag itself goes to
                // the service call below.
                var usageType = removeData ? $"removing installation and all associated data in {Constants.CloudPlatform}" : $"unlinking installation from {Constants.CloudPlatform}";
                var successfulLogMessage = $"Final execution phase for {Constants.CloudPlatform}. {usageType}";
                LogError(successfulLogMessage);

                LecRequest request;
                using (var client = _enterpriseServiceAgent.CreateClient(LecSettings.LecGraphQlUrl))
                {
                    request = _enterpriseServiceAgent.UnlinkInstallation(client, cloudConfigToRemove, removeData, trackId);

                    // Success feedback is passed with the failure flag set, so it is logged at
                    // Warning level as well as stored.
                    if (request.RequestResult)
                    {
                        UpdateCloudConfigurationStatus(cloudConfigToRemove, $"Successfully unlinked installation from {Constants.CloudPlatform}.", true);
                        lecRequest.RequestResult = true;
                        return lecRequest;
                    }

                    // An unauthenticated answer refreshes the M2M token before the failure is
                    // returned, so a later attempt from the retry helper runs with the new token.
                    if (!request.RequestResult && request.ErrorCode == ErrorCode.Unauthenticated)
                    {
                        _lecAuthenticationManager.ProcessM2MToken(cloudConfigToRemove);
                    }

                    if (request.ErrorMessages.Any())
                    {
                        LogError("Unlinking installation failed. " + string.Join(Environment.NewLine, request.ErrorMessages));
                    }

                    var errorMessage = $"Unlinking installation failed on {Constants.CloudPlatform}.";
                    cloudConfigToRemove.Status = CloudConfigurationStatus.ConnectedWithError;
                    UpdateCloudConfigurationStatus(cloudConfigToRemove, errorMessage, true);
                    lecRequest.RequestResult = false;
                    // The service's error list replaces the local one instead of being appended to
                    // it.
                    lecRequest.ErrorMessages = request.ErrorMessages;
                }
            }
            catch (Exception e)
            {
                // Only e.Message is logged, without the exception; the feedback is updated but the
                // in-memory Status is not changed on this path.
                var innermostExceptionMessage = $"Unlinking installation failed for {Constants.CloudPlatform}";
                LogError($"{innermostExceptionMessage} {e.Message}{Environment.NewLine}", null, LogLevel.Error);
                UpdateCloudConfigurationStatus(cloudConfigToRemove, innermostExceptionMessage, true);
                lecRequest.RequestResult = false;
                lecRequest.ErrorMessages.Add($"{innermostExceptionMessage} {e.Message}{Environment.NewLine}");
            }

            return lecRequest;
        }

        /// <summary>
        /// A new M2M token is requested when the configuration exists and its access token is blank
        /// or has an expiry earlier than database time. Example: a token valid until 09:00 checked
        /// at 09:05 is renewed, while a non-blank token without an expiry is kept.
        /// </summary>
        private void ValidateAndProcessM2MToken(CloudConfiguration cloudConfigToRemove)
        {
            if (cloudConfigToRemove != null && (string.IsNullOrWhiteSpace(cloudConfigToRemove.AccessToken) ||
                (cloudConfigToRemove.AccessTokenValidUntil.HasValue && cloudConfigToRemove.AccessTokenValidUntil.Value < _dateTimeService.GetDatabaseDateTime())))
            {
                _lecAuthenticationManager.ProcessM2MToken(cloudConfigToRemove);
            }
        }

        /// <summary>
        /// Creates an agent only to check that one can be built, and disposes it right away. After
        /// that it switches off all AWS-related work, logs the start of preliminary testing and
        /// returns the result of the backup push test.
        /// </summary>
        private bool TestKinesisStreamExists(CloudConfiguration cloudConfiguration)
        {
            if (cloudConfiguration == null)
            {
                return false;
            }

            using (var kinesisServiceAgent = _awsKinesisManager.CreateKinesisServiceAgent(cloudConfiguration))
            {
                if (kinesisServiceAgent == null)
                {
                    return false;
                }
            }

            //disable all AWS related tasks until successfull initial push
            IsPushToCloudEnabled = false;
            IsEnabled = false;
            _scanningQueueStatusManager.IsEnabled = false;
            _installationDataManager.IsEnabled = false;
            _sqsManager.IsEnabled = false;
            _refreshLicenseTokenManager.IsEnabled = false;

            UpdateCloudConfigurationStatus(cloudConfiguration,
                "Connection with the cloud platform found. " +
                "Starting with push to cloud setting disabled" +
                " for preliminary testing on provided credentials and policy permissions.", true);
            return TestAwsAssetJournalCleanupAndAssetTrackersForDataPushRequirement(cloudConfiguration);
        }

        /// <summary>
        /// Clears the live journal, backs up the database and streams the backup's journal tracker
        /// rows to Kinesis as a test. Success trims old journal rows and returns true; a failed
        /// backup or any exception sets ConnectedWithError and returns false, and a created backup
        /// is always dropped at the end.
        /// </summary>
        private bool TestAwsAssetJournalCleanupAndAssetTrackersForDataPushRequirement(CloudConfiguration cloudConfig)
        {
            var connectionString = PrineMex.DL.Infrastructure.DB.Instance.ConnectionString;

            using (var db = _db.NewDbConnection(connectionString, 857, "AssetJournalManager", "LecApiManagerProcess"))
            {
                db.Open();

                _databaseSqlServerManager.ClearAssetJournal(db);
            }

            var stopwatch = Stopwatch.StartNew();

            UpdateCloudConfigurationStatus(cloudConfig, "Starting database backup process", true);

            // MakeBackup receives the live connection string and true, and returns the backup
            // database name or null.
            var backupDatabaseName = _databaseSqlServerManager.MakeBackup(connectionString, true);

            // This return comes before the try, so the finally cleanup does not run on this path;
            // the triggers are dropped on a new connection instead.
            if (backupDatabaseName == null)
            {
                var message = "Test data push process has stopped unexpectedly.";

                var lecObject = new Dictionary<string, dynamic>
                {
                    {nameof(cloudConfig.Status), CloudConfigurationStatus.ConnectedWithError},
                    {nameof(cloudConfig.ServiceLastSuccessfulStep), _dateTimeService.GetDatabaseDateTime()},
                    {nameof(cloudConfig.FeedbackMessage), message}
                };

                _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, lecObject, null);

                using var fixTriggerDb = _db.NewDbConnection(connectionString, 877, "AssetJournalManager", "LecApiManagerProcess");
                fixTriggerDb.Open();

                _databaseSqlServerManager.DropChangeTrackingTriggers(fixTriggerDb);

                return false;
            }

            stopwatch.Stop();

            var backupMessage = $"Successfully backed up current database in {stopwatch.Elapsed.Hours} hour(s) {stopwatch.Elapsed.Minutes} minute(s) {stopwatch.Elapsed.Seconds} second(s).";
            
            LogError(backupMessage);

            // Same server and credentials as the live database, with only the catalog switched to
            // the backup.
            var builder = new SqlConnectionStringBuilder(connectionString)
            {
                InitialCatalog = backupDatabaseName
            };

            try
            {
                int dbRowCount = 0;

                using (var dbConnection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection(builder.ConnectionString, 893, "AssetJournalManager", "LecApiManagerProcess"))
                {
                    dbConnection.Open();

                    // The row count is read from the backup; that number is later passed to
                    // RemoveOldAssetJournalRows for the live database.
                    dbRowCount = PrineMex.Utilities.Utils.FixDbNullInt(PrineMex.DL.Infrastructure.DB.Instance.ExecuteScalar(dbConnection, "select count(1) from AssetJournalTracker_4A7770600BD2DB2833ED7CBF5B464D80;"));

                    // Rows come back grouped as a sequence of lists, which the test push slices
                    // further per Kinesis connection.
                    var tableListWithAllRowDataFromSqlConnection = _databaseSqlServerManager.BackupAsSizedList(dbConnection, "select * from AssetJournalTracker_4A7770600BD2DB2833ED7CBF5B464D80;");

                    stopwatch.Restart();

                    // Any failed Kinesis entry throws inside this call, sending control to the
                    // catch below; an early return inside it counts as success here.
                    TestAwsStreamSpeedAndOutputBackedUpAssetJournalTrackerData(tableListWithAllRowDataFromSqlConnection, dbConnection, cloudConfig);

                    stopwatch.Stop();

                    var durationMessage = "Total push test duration(hh:mm:ss): " + $"{stopwatch.Elapsed.Hours} hour(s) {stopwatch.Elapsed.Minutes} minute(s) {stopwatch.Elapsed.Seconds} second(s).";

                    LogError(durationMessage);
                }

                // Runs after the backup connection has been closed and uses the live connection
                // string.
                _databaseSqlServerManager.RemoveOldAssetJournalRows(connectionString, dbRowCount);

                return true;
            }
            catch (Exception e)
            {
                LogError("Test data push process has stopped unexpectedly.", e);

                var lecObject = new Dictionary<string, dynamic>
                {
                    {nameof(cloudConfig.Status), CloudConfigurationStatus.ConnectedWithError},
                    {nameof(cloudConfig.ServiceLastSuccessfulStep), _dateTimeService.GetDatabaseDateTime()},
                    {nameof(cloudConfig.FeedbackMessage), "Test data push process has stopped unexpectedly." }
                };

                _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, lecObject, null);

                using var dbConnection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection(connectionString, 922, "AssetJournalManager", "LecApiManagerProcess");
                dbConnection.Open();

                // The failure path disables the triggers and clears the journal again on a new
                // live connection, when IsSqlServer holds.
                ClearAssetJournalAndTriggersIfSqlServerDbContext(dbConnection);

                return false;
            }
            finally
            {
                // Runs on success and on exceptions alike, dropping the backup database through
                // the backup connection string.
                LogError($"Cleaning up backup database ({builder.InitialCatalog})... ");

                _databaseSqlServerManager.DropDatabase(builder.ConnectionString, builder.InitialCatalog);

                LogError($"Successfully removed backup database ({builder.InitialCatalog}).");
            }
        }

        /// <summary>
        /// Streams the backed-up rows in slices of LecNumberOfMessagesPerCloudConnection row lists,
        /// opening a new Kinesis agent for each slice. Missing keys, a null agent or a null
        /// PushIdentifier end the method silently, which the caller counts as a passed test. Any
        /// failed record throws ApplicationException.
        /// </summary>
        private void TestAwsStreamSpeedAndOutputBackedUpAssetJournalTrackerData(IEnumerable<List<RowData>> rowDatas, IDbConnection dbConnection, CloudConfiguration cloudConfig)
        {
            if (cloudConfig.ClientKey == null || cloudConfig.InstallKey == null)
            {
                return;
            }

            using (var kinesisServiceAgent = _awsKinesisManager.CreateKinesisServiceAgent(cloudConfig))
            {
                if (kinesisServiceAgent == null)
                {
                    return;
                }
            }

            // The total is read through the backup connection and reported in the progress log
            // line.
            var backedupAssetJournalTrackerRowsCount = _databaseSqlServerManager.GetDbRowCount(dbConnection);

            LogError(string.Format("Sending {0} asset journal tracker rows to {1}.", backedupAssetJournalTrackerRowsCount, Constants.CloudPlatform));

            UpdateCloudConfigurationStatus(cloudConfig,

                "Performing push test with database rows to determine speed compatibility.", false);

            // i numbers the responses across all slices, not within a single slice.
            var i = 1;
            var processedRows = 0L;

            var serviceVersion = _scanConfig.ServiceVersion;
            var schemaVersion = _systemConfig.Schemaversion?.ToString();
            // Starts as true and is then overwritten by the callback after each chunk; the latest
            // value goes into the next slice's send call.
            var isLastOperation = true;

            foreach (var rowDataList in rowDatas.SliceAsEnumerable(LecSettings.LecNumberOfMessagesPerCloudConnection))
            {
                using (var kinesisServiceAgent = _awsKinesisManager.CreateKinesisServiceAgent(cloudConfig))
                {
                    if (kinesisServiceAgent == null)
                    {
                        return;
                    }

                    if (cloudConfig.PushIdentifier == null)
                    {
                        return;
                    }

                    // The callback updates processedRows and isLastOperation, and the next slice
                    // starts from the updated offset. Example: 1,000 rows with 400 sent after the
                    // first slice logs 600 remaining and passes 400 as the starting count of the
                    // second slice.
                    foreach (var response in kinesisServiceAgent.SendToAwsRequestAsSizedList(cloudConfig, rowDataList, backedupAssetJournalTrackerRowsCount, processedRows, serviceVersion, schemaVersion, cloudConfig.PushIdentifier.Value, (outputFactor, rowsSent, isLast) =>
                    {
                        isLastOperation = isLast;
                        processedRows = rowsSent;
                        LogError(string.Format("Sending {0} asset journal tracker rows to {1}.", backedupAssetJournalTrackerRowsCount - processedRows, Constants.CloudPlatform));
                        UpdateCloudConfigurationStatus(cloudConfig, $"Output factor: {outputFactor}", false);
                    }, LecSettings.LecKinesisChunks, isLastOperation, string.Empty, TestUntilLnewsVersion, false))
                    {
                        LogError($"Attempt {i++} | Succesfully sent {response.Records.Count} records out of {response.Records.Count + response.FailedRecordCount} | statusCode: {response.HttpStatusCode}");
                        var putRecordsResultEntries = response.Records.Where(x => x.ErrorMessage != null).ToList();
                        foreach (var putRecordsResultEntry in putRecordsResultEntries)
                        {
                            LogError($"{putRecordsResultEntry.ErrorCode}, {putRecordsResultEntry.ErrorMessage}", null, LogLevel.Error);
                        }

                        // One failed entry in any response aborts the whole test, since a partial
                        // push is not accepted.
                        if (putRecordsResultEntries.Any())
                        {
                            throw new ApplicationException(
                                "Failed to send all kinesis records in one go. Migration needs to be restarted.");
                        }
                    }
                }
            }

            using var backupFinishedAgent = _awsKinesisManager.CreateKinesisServiceAgent(cloudConfig);
            if (backupFinishedAgent == null)
            {
                return;
            }

            if (cloudConfig.PushIdentifier == null)
            {
                return;
            }

            // Sends a one-row BackupFinished marker with a total of 1 and an offset of 0; ToList
            // enumerates the returned sequence in full, and the responses themselves are not
            // inspected.
            backupFinishedAgent.SendToAwsRequestAsSizedList(cloudConfig, new List<List<RowData>> { new List<RowData> { new RowData("BackupFinished", new Dictionary<string, dynamic> { { "BackupFinished", true } }) } }, 1, 0, serviceVersion, schemaVersion, cloudConfig.PushIdentifier.Value, (outputFactor, rowsSent, isLast) => { }, LecSettings.LecKinesisChunks, false, string.Empty, TestUntilLnewsVersion, true).ToList();
        }

        /// <summary>
        /// Prepares the remote installation for the initial push. A missing InstallKey or an
        /// unknown scanning server returns false. When the remote status is already
        /// pushToCloudStarting for the same install key, it returns true without an update;
        /// otherwise it updates the installation and persists either PushToCloudStarting or
        /// ConnectedWithError depending on the returned status.
        /// </summary>
        private bool TestAwsAccessAndSetOutputSettings(CloudConfiguration cloudConfig)
        {
            if (!cloudConfig.InstallKey.HasValue)
            {
                return false;
            }

            // Server names are compared case-insensitively; a failed lookup is logged and stored
            // as feedback before returning false.
            var asServer = _asServerRepository.FirstOrDefault(
                x => x.Servername.Equals(cloudConfig.ScanningServerName, StringComparison.InvariantCultureIgnoreCase), null);
            if (asServer == null)
            {
                UpdateCloudConfigurationStatus(cloudConfig, "Unable to obtain the scanning server details.", true);
                return false;
            }

            using (var client = _enterpriseServiceAgent.CreateClient(LecSettings.LecGraphQlUrl))
            {
                var workstationData = ReadInstallation(client, cloudConfig);
                if (workstationData == null)
                {
                    return false;
                }

                // A null remote status is treated as an empty string, so it never matches and the
                // installation is updated instead.
                if (string.Equals(workstationData.Status ?? string.Empty, "pushToCloudStarting", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (StringHelpers.CompareToGuid(workstationData.InstallKey, cloudConfig.InstallKey.Value))
                    {
                        UpdateCloudConfigurationStatus(cloudConfig, string.Format("No failure found. {1} is still waiting for initial push process to start with install key: '{0}'", cloudConfig.InstallKey.Value, Constants.CloudPlatform), true);
                        return true;
                    }
                }

                // A null result means UpdateInstallation has already stored ConnectedWithError
                // with the service's error details.
                var workstationDataRetryResult = UpdateInstallation(client, cloudConfig, asServer);
                if (workstationDataRetryResult == null)
                {
                    return false;
                }

                if (string.Equals(workstationDataRetryResult.Status, "pushToCloudStarting", StringComparison.InvariantCultureIgnoreCase))
                {
                    var message = string.Format("Installation '{0}' is ready for the initial push on {1}.", cloudConfig.InstallKey.Value, Constants.CloudPlatform);
                    LogError(message);

                    var outputSettings = new Dictionary<string, dynamic>
                    {
                        {nameof(cloudConfig.Status), CloudConfigurationStatus.PushToCloudStarting},
                        {nameof(cloudConfig.ServiceLastSuccessfulStep), _dateTimeService.GetDatabaseDateTime()},
                        {nameof(cloudConfig.FeedbackMessage), message}
                    };

                    _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, outputSettings, null);
                    return true;
                }

                var errorMessage = string.Format("Installation '{0}' could not be prepared for the initial push on {1}.", cloudConfig.InstallKey.Value, Constants.CloudPlatform);
                LogError(errorMessage);

                var errorSettings = new Dictionary<string, dynamic>
                {
                    {nameof(cloudConfig.Status), CloudConfigurationStatus.ConnectedWithError},
                    {nameof(cloudConfig.ServiceLastSuccessfulStep), _dateTimeService.GetDatabaseDateTime()},
                    {nameof(cloudConfig.FeedbackMessage), errorMessage}
                };

                _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, errorSettings, null);
                return false;
            }
        }

        /// <summary>
        /// Copies the remote installation status into the local configuration. A blank or
        /// unparsable status leaves everything untouched; Enum.TryParse ignores case here and also
        /// accepts numeric strings.
        /// </summary>
        private void SyncCloudConfigurationStatus(CloudConfiguration cloudConfig)
        {
            ValidateAndProcessM2MToken(cloudConfig);

            using (var client = _enterpriseServiceAgent.CreateClient(LecSettings.LecGraphQlUrl))
            {
                var installation = ReadInstallation(client, cloudConfig);
                if (string.IsNullOrWhiteSpace(installation?.Status) ||
                    !Enum.TryParse(installation.Status, true, out CloudConfigurationStatus status))
                {
                    return;
                }

                // NotConnected switches off the push flags and three managers even when the local
                // status already matches; the license-token-refresh manager is left as is.
                if (status == CloudConfigurationStatus.NotConnected)
                {
                    IsPushToCloudEnabled = false;
                    IsEnabled = false;
                    _scanningQueueStatusManager.IsEnabled = false;
                    _installationDataManager.IsEnabled = false;
                    _sqsManager.IsEnabled = false;
                }

                if (cloudConfig.Status == status)
                {
                    return;
                }

                // A remote PushToCloudStarting does not overwrite a local PushingToCloud.
                if (status == CloudConfigurationStatus.PushToCloudStarting && cloudConfig.Status == CloudConfigurationStatus.PushingToCloud)
                {
                    return;
                }

                // Only Connected and PushingToCloud get new feedback text; any other adopted
                // status keeps the previous message.
                cloudConfig.Status = status;
                if (status == CloudConfigurationStatus.Connected)
                {
                    cloudConfig.FeedbackMessage = "Connected to cloud platform.";
                }
                else if (status == CloudConfigurationStatus.PushingToCloud)
                {
                    cloudConfig.FeedbackMessage = "Pushing data to cloud platform.";
                }

                _cloudConfigurationRepository.UpdateAndSave(cloudConfig, null);
            }
        }

        /// <summary>
        /// Returns the service result on success. On failure it persists ConnectedWithError with
        /// the error details and returns null, so callers only need to check for null.
        /// </summary>
        private LecReadInstallation ReadInstallation(IGraphQLClient client, CloudConfiguration cloudConfig)
        {
            var readInstallation = _enterpriseServiceAgent.ReadInstallation(client, cloudConfig);
            if (readInstallation.RequestResult)
            {
                return readInstallation;
            }

            var errorMessage = $"Reading installation failed for {Constants.CloudPlatform}" +
                               ErrorMessageHelper.GenerateUserErrorMessagePart(readInstallation);
            var lecObject = new Dictionary<string, dynamic>
            {
                {nameof(cloudConfig.Status), CloudConfigurationStatus.ConnectedWithError},
                {nameof(cloudConfig.ServiceLastSuccessfulStep), _dateTimeService.GetDatabaseDateTime()},
                {nameof(cloudConfig.FeedbackMessage), errorMessage}
            };

            _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, lecObject, null);
            return null;
        }

        /// <summary>
        /// Same success-or-null contract as ReadInstallation. The host name sent is Servername and
        /// DNSName joined by a dot, for example "scan01" and "corp.local" give "scan01.corp.local".
        /// </summary>
        private LecReadInstallation UpdateInstallation(IGraphQLClient client, CloudConfiguration cloudConfig, AsServer asServer)
        {
            var updatedInstallation = _enterpriseServiceAgent.UpdateInstallation(client, asServer.Servername + "." + asServer.DNSName, cloudConfig);
            if (updatedInstallation.RequestResult)
            {
                return updatedInstallation;
            }

            var errorMessage = $"Updating installation failed for {Constants.CloudPlatform}" +
                               ErrorMessageHelper.GenerateUserErrorMessagePart(updatedInstallation);
            var lecObject = new Dictionary<string, dynamic>
            {
                {nameof(cloudConfig.Status), CloudConfigurationStatus.ConnectedWithError},
                {nameof(cloudConfig.ServiceLastSuccessfulStep), _dateTimeService.GetDatabaseDateTime()},
                {nameof(cloudConfig.FeedbackMessage), errorMessage}
            };

            _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfig, lecObject, null);
            return null;
        }

        /// <summary>
        /// Keeps running totals per installation in SynchronizationStats/{installKey}.json next to
        /// the executing assembly. Existing totals are read, this batch is added, and the file is
        /// rewritten with indentation. Any exception reaches the catch in Process, which logs it
        /// without stopping the push.
        /// </summary>
        private void LogAwsRequestsLogJournalTrackerChanges(Guid installKey, IEnumerable<AssetJournalRecord> records)
        {
            var assemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (string.IsNullOrWhiteSpace(assemblyDirectory))
            {
                LogError("Unable to determine the service directory for synchronization statistics.");
                return;
            }

            var statsDirectory = Path.Combine(assemblyDirectory, "SynchronizationStats");
            Directory.CreateDirectory(statsDirectory);
            var statsFile = Path.Combine(statsDirectory, string.Format("{0}.json", installKey));
            if (string.IsNullOrEmpty(statsFile))
            {
                return;
            }

            LogError(string.Format("Logging synchronization statistics for installation {0} in {1}.", installKey, statsDirectory));

            // CreatedOn is kept from the existing file when one exists, because the deserialized
            // object replaces this new one.
            var stats = new LecSynchronizationStats { CreatedOn = _dateTimeService.GetDatabaseDateTime() };
            if (File.Exists(statsFile))
            {
                stats = JsonConvert.DeserializeObject<LecSynchronizationStats>(File.ReadAllText(statsFile));
            }

            // Example: two Inserts and one Update on table A give A Insert +2 and Update +1. A
            // record without a table only raises the Acknowledgement count.
            foreach (var record in records)
            {
                var entityInfo = stats.EntityInfos.FirstOrDefault(x => x.Name == record.EntityTable);
                if (entityInfo != null)
                {
                    var index = stats.EntityInfos.IndexOf(entityInfo);
                    stats.EntityInfos[index] = UpdateEntityInfo(entityInfo, record);
                }
                else if (record.EntityTable == null)
                {
                    stats.Acknowledgement++;
                }
                else
                {
                    entityInfo = new LecSynchronizationStats.EntityInfo { Name = record.EntityTable };
                    stats.EntityInfos.Add(UpdateEntityInfo(entityInfo, record));
                }
            }

            stats.LastUpdated = _dateTimeService.GetDatabaseDateTime();
            File.WriteAllText(statsFile, JsonConvert.SerializeObject(stats, Formatting.Indented));
        }

        /// <summary>
        /// Only Insert, Update and Delete raise a counter; any other action returns the entry
        /// unchanged, though a new entry is still added to the list by the caller.
        /// </summary>
        private static LecSynchronizationStats.EntityInfo UpdateEntityInfo(LecSynchronizationStats.EntityInfo entityInfo, AssetJournalRecord record)
        {
            switch (record.Action)
            {
                case OnPremToLecMessageAction.Insert:
                    entityInfo.Insert++;
                    break;
                case OnPremToLecMessageAction.Update:
                    entityInfo.Update++;
                    break;
                case OnPremToLecMessageAction.Delete:
                    entityInfo.Delete++;
                    break;
            }

            return entityInfo;
        }

        /// <summary>
        /// Always stores the feedback in memory and through UpdateFeedbackMessage with a null
        /// context; the flag only decides whether the text is also logged, at Warning level.
        /// </summary>
        private void UpdateCloudConfigurationStatus(CloudConfiguration cloudConfiguration, string loggedFeedback, bool isLoggedAsFailure)
        {
            if (isLoggedAsFailure)
            {
                LogError(loggedFeedback);
            }

            cloudConfiguration.FeedbackMessage = loggedFeedback;
            _cloudConfigurationRepository.UpdateFeedbackMessage(cloudConfiguration, loggedFeedback, null);
        }

        /// <summary>
        /// Without an exception the message is logged at the given level, Warning by default, which
        /// covers informational messages too; with an exception the entry is always logged at Error
        /// and logLevel is ignored.
        /// </summary>
        private static void LogError(string message, Exception exception = null, LogLevel logLevel = LogLevel.Warning)
        {
            if (exception == null)
            {
                Logging.LogSection(LogSection.Lec, logLevel, message);
                return;
            }

            Logging.LogSection(LogSection.Lec, LogLevel.Error, exception, message);
        }

        /// <summary>
        /// Drops the change-tracking triggers on a new connection, leaving the journal table as it
        /// is, then logs the message and asks the license manager to disable push to cloud with
        /// false and null as its last two arguments.
        /// </summary>
        public void StopPushToCloud(CloudConfiguration cloudConfig, string message)
        {
            using (var dbConnection = _db.NewDbConnection(1282, "AssetJournalManager", "LecApiManagerProcess"))
            {
                DropTriggersIfCloudConfigIsValid(dbConnection);
            }

            Logging.Info(message);
            _licenseManager.DisablePushToCloud(cloudConfig, message, false, null);
        }
    }
}
