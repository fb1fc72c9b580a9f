/*
 * Builds a snapshot of this installation's database and scan servers and sends it to the cloud
 * platform. When LecSettings.LecSendStatusWithGrpc is on, the send is handed to a status job
 * executor created from the cloud configuration. Otherwise PrepareInstallationData builds an
 * InstallationDataMessage that SendDataToKinesis passes to the Kinesis manager. The
 * sendOnlyServerStatus flag picks the message shape. Partial messages carry the Asset_Journal size
 * and each server's name, status, last scan and role, while full ones add database size, edition,
 * server versions and scan totals. Errors are logged and rethrown, so the calling job decides how
 * to handle them.
 */
namespace PrineMex.LECServiceAgent.BL
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EntityFramework.Toolkit;
    using PrineMex.BL;
    using PrineMex.DL.Infrastructure;
    using PrineMex.Domain;
    using PrineMex.Domain.Lec;
    using PrineMex.Domain.Lec.Enums;
    using PrineMex.IDL;
    using PrineMex.IDL.Lec;
    using PrineMex.IDL.Toolkit;
    using PrineMex.LECServiceAgent.Domain;
    using PrineMex.LECServiceAgent.Interfaces.IBL;
    using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
    using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
    using PrineMex.Status;
    using PrineMex.Utilities;
    using PrineMex.Utilities.Data;
    using PrineMex.Utilities.Exceptions;
    using PrineMex.Utilities.Logging;
    using PrineMex.Utilities.Sql;

    /// <summary><inheritdoc cref="IInstallationDataManager"/></summary>
    public class InstallationDataManager : LecBaseManager, IInstallationDataManager, IJobManager
    {
        /// <summary>
        /// Injected collaborators: dbContextFactory opens the context used for server queries, and
        /// the raw-SQL repository calls receive the database field together with that context.
        /// </summary>
        private readonly IDbContextFactory dbContextFactory;
        private readonly IScanConfig scanConfig;
        private readonly ISystemConfig systemConfig;
        private readonly IScanningQueueStatusRepository scanningQueueStatusRepository;
        private readonly IDatabaseSqlRepository databaseSqlRepository;
        private readonly IAsServerRepository asServerRepository;
        private readonly IAwsKinesisManager awsKinesisManager;
        private readonly IAssetErrorRepository assetErrorRepository;
        private readonly IDB database;
        private readonly ISqlRepository sqlRepository;
        private readonly IDateTimeService dateTimeService;
        private readonly IStatusJobExecutorFactory jobExecutorFactory;

        /// <summary>Initializes a new instance of the <see cref="InstallationDataManager"/> class.</summary>
        /// <param name="dbContextFactory">The database context factory.</param>
        /// <param name="scanConfig">The scanning configuration.</param>
        /// <param name="systemConfig">The system configuration.</param>
        /// <param name="scanningQueueStatusRepository">The scanning queue status repository.</param>
        /// <param name="databaseSqlRepository">The database SQL repository.</param>
        /// <param name="assetErrorRepository">The error repository.</param>
        /// <param name="asServerRepository">The AS server repository.</param>
        /// <param name="awsKinesisManager">The AWS Kinesis manager.</param>
        /// <param name="database">The database.</param>
        /// <param name="sqlRepository">The SQL repository.</param>
        /// <param name="dateTimeService">The date time service.</param>
        /// <param name="lecLicenseManager">The LEC license manager.</param>
        /// <param name="jobExecutorFactory">The status job executor factory.</param>
        public InstallationDataManager(
            IDbContextFactory dbContextFactory,
            IScanConfig scanConfig,
            ISystemConfig systemConfig,
            IScanningQueueStatusRepository scanningQueueStatusRepository,
            IDatabaseSqlRepository databaseSqlRepository,
            IAssetErrorRepository assetErrorRepository,
            IAsServerRepository asServerRepository,
            IAwsKinesisManager awsKinesisManager,
            IDB database,
            ISqlRepository sqlRepository,
            IDateTimeService dateTimeService,
            ILecLicenseManager lecLicenseManager,
            IStatusJobExecutorFactory jobExecutorFactory)
            : base(lecLicenseManager)
        {
            // Every dependency is required, and each null argument is rejected with
            // ArgumentNullException, so the members below use the fields without null checks.
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.systemConfig = systemConfig ?? throw new ArgumentNullException(nameof(systemConfig));
            this.scanningQueueStatusRepository = scanningQueueStatusRepository ?? throw new ArgumentNullException(nameof(scanningQueueStatusRepository));
            this.databaseSqlRepository = databaseSqlRepository ?? throw new ArgumentNullException(nameof(databaseSqlRepository));
            this.asServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));
            this.assetErrorRepository = assetErrorRepository ?? throw new ArgumentNullException(nameof(assetErrorRepository));
            this.awsKinesisManager = awsKinesisManager ?? throw new ArgumentNullException(nameof(awsKinesisManager));
            this.database = database ?? throw new ArgumentNullException(nameof(database));
            this.sqlRepository = sqlRepository ?? throw new ArgumentNullException(nameof(sqlRepository));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.jobExecutorFactory = jobExecutorFactory ?? throw new ArgumentNullException(nameof(jobExecutorFactory));
        }

        /// <summary>
        /// Gets a value indicating whether job was executed.
        /// </summary>
        public bool IsJobExecuted { get; set; }

        /// <summary>
        /// Sends the installation data to LEC.
        /// </summary>
        /// <param name="cloudConfig">The cloud configuration.</param>
        /// <param name="sendOnlyServerStatus">Determines if only server status should be send. By default it will send also the installation data.</param>
        public void SendInstallationDataToLec(CloudConfiguration cloudConfig, bool sendOnlyServerStatus)
        {
            // The setting picks the transport. The executor path does its own sending, while the
            // other path builds the message here through PrepareInstallationData.
            if (LecSettings.LecSendStatusWithGrpc)
            {
                try
                {
                    this.LogInfo("Starting to send the status with Gps");
                    // A new executor is created on every call and disposed when the using block
                    // ends, after the blocking send has finished.
                    using (var statusJobExecutor = this.jobExecutorFactory.Create(cloudConfig))
                    {
                        if (sendOnlyServerStatus)
                        {
                            // Wait() blocks until the async send completes, so a failure surfaces
                            // here wrapped in an AggregateException and reaches the catch below.
                            statusJobExecutor.SendStatusInfoPartialAsync().Wait();
                        }
                        else
                        {
                            statusJobExecutor.SendStatusInfoFullAsync().Wait();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The failure is logged together with the exception and then rethrown. LogInfo
                    // sends any call that carries an exception to Logging.Error whatever level is
                    // passed.
                    this.LogInfo("Sending the status with Gps failed with error: " + ex.GetInnermostExceptionMessage(string.Empty), ex);
                    throw;
                }
            }
            else
            {
                try
                {
                    this.LogInfo("Start sending data to Kinesis");
                    this.SendDataToKinesis(cloudConfig, sendOnlyServerStatus);
                }
                catch (Exception ex)
                {
                    this.LogInfo("Sending data to Kinesis failed with error: " + ex.GetInnermostExceptionMessage(string.Empty), ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// The single message is wrapped in a one-element list and sent with the service version
        /// and the schema version. A null schema version is sent as an empty string.
        /// </summary>
        private void SendDataToKinesis(CloudConfiguration cloudConfig, bool sendOnlyServerStatus)
        {
            this.awsKinesisManager.SendDataToLec(
                new List<LecObject> { this.ReadInstallationDataToSend(cloudConfig, sendOnlyServerStatus) },
                cloudConfig,
                this.scanConfig.ServiceVersion,
                this.systemConfig.Schemaversion?.ToString() ?? string.Empty);
        }

        /// <summary>Reads the installation data to send.</summary>
        /// <param name="cloudConfig">The cloud configuration.</param>
        /// <param name="sendOnlyServerStatus">Determines if only server status should be send. By default it will send also the installation data.</param>
        /// <returns>The installation data.</returns>
        public InstallationDataMessage ReadInstallationDataToSend(CloudConfiguration cloudConfig, bool sendOnlyServerStatus)
        {
            // This public entry runs the same builder that the Kinesis path uses, so each call
            // opens its own database context.
            return this.PrepareInstallationData(cloudConfig, sendOnlyServerStatus);
        }

        /// <summary>
        /// Builds the whole message inside one database context. With sendOnlyServerStatus false it
        /// adds database info, server versions and scan totals. With true it keeps only the fields
        /// that are read in both modes. For example, three servers in partial mode give three Data
        /// entries, each with ScanServerVersion null and no totals.
        /// </summary>
        private InstallationDataMessage PrepareInstallationData(CloudConfiguration cloudConfig, bool sendOnlyServerStatus)
        {
            // Action tells the receiver which shape it is getting: PartialData for status-only
            // messages and FullData otherwise.
            var installationDataMessage = new InstallationDataMessage
            {
                Action = sendOnlyServerStatus
                    ? OnPremToLecMessageAction.PartialData
                    : OnPremToLecMessageAction.FullData,
            };
            try
            {
                // The context is tagged with the LECServiceAgent connection context and a caller
                // name. It is disposed at the end of the block, so every repository call that
                // takes dbContext must stay inside it.
                using (var dbContext = this.dbContextFactory.Create((int)SqlConnection.Context.LECServiceAgent, "InstallationDataManager_PrepareInstallationData"))
                {
                    if (!sendOnlyServerStatus)
                    {
                        this.LogInfo("Getting row size and unused space for db");
                        var dbInfo = this.databaseSqlRepository.GetDbTotalSizeAndUnusedSpace(this.scanConfig.SqlServerEngine);
                        this.LogInfo("Logging unused space to file");

                        // The instance name is read from the shared DB.Instance.
                        dbInfo.InstanceName = DB.Instance.GetInstanceName();

                        var dbEdition = this.databaseSqlRepository.GetDatabaseEdition();
                        // Details joins a version label derived from the full SQL Server version
                        // string, the full string itself in parentheses, and the edition after
                        // "Edition:".
                        dbInfo.Details = $"{SqlUtils.GetSqlServerVersion(this.scanConfig.SqlServerVersionFull)} ({this.scanConfig.SqlServerVersionFull}), Edition: {dbEdition}";

                        installationDataMessage.DbInfo = dbInfo;
                    }

                    this.LogInfo("Getting Table Size");
                    // Asset_Journal size and row count are read in both modes.
                    var tableInfo = this.databaseSqlRepository.GetTableSizeInMbAndRowCount("Asset_Journal");
                    installationDataMessage.AssetJournalSizeInMb = tableInfo.SizeInMb;
                    installationDataMessage.AssetJournalSizeInRows = tableInfo.RowCount;

                    var servers = this.asServerRepository.GetAll(dbContext);
                    this.LogInfo($"Pushing data for: {servers.Count} scan servers");
                    foreach (var server in servers)
                    {
                        var scanServerData = new ScanServerData
                        {
                            ScanServerName = server.Servername,
                            ScanServerVersion = !sendOnlyServerStatus ? server.Version : null,
                            ScanServerStatus = this.GetScanServerStatus(server, dbContext),
                        };

                        // The object the repository returns replaces scanServerData, so every
                        // later assignment goes to that returned object.
                        scanServerData = this.asServerRepository.GetScanServerLastScannedDateAndType(scanServerData, this.database, dbContext);
                        if (scanServerData.LastScannedAt is not null)
                        {
                            // Last scan times are stored in database time and converted to UTC
                            // before sending. A null value stays null.
                            scanServerData.LastScannedAt = this.dateTimeService.DatabaseToUtcDateTime(scanServerData.LastScannedAt.Value);
                        }

                        // A server is Master only when its name matches the configured scanning
                        // server name ignoring case; every other server is Worker. For example,
                        // "SCAN01" in the config and "scan01" on the server give Master. If both
                        // names are null, null equals null and the server is also Master.
                        scanServerData.ScanServerPriority = cloudConfig.ScanningServerName?.ToLowerInvariant() == scanServerData.ScanServerName?.ToLowerInvariant()
                            ? ScanServerRole.Master : ScanServerRole.Worker;

                        if (!sendOnlyServerStatus)
                        {
                            this.LogInfo($"Getting statistics for server: {servers.Count}");

                            // Total and last-30-days scan counts are added only to full messages,
                            // and again the returned object replaces the current one.
                            scanServerData = this.asServerRepository.GetTotalScannedAndScannedLast30DaysByAsServerName(scanServerData, this.database, dbContext);
                        }

                        installationDataMessage.Data.Add(scanServerData);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged at Error level without the exception object and then
                // rethrown, so no partly built message is returned.
                this.LogInfo("Exception occurred on PrepareInstallationData: " + ex.GetInnermostExceptionMessage(string.Empty), null, LogLevel.Error);
                throw;
            }

            return installationDataMessage;
        }

        /// <summary>
        /// Every message is prefixed with the cloud abbreviation. Without an exception it goes to
        /// the Lec section at the given level, which defaults to Debug. With an exception it always
        /// goes to Logging.Error and logLevel is ignored.
        /// </summary>
        private void LogInfo(string message, Exception ex = null, LogLevel logLevel = LogLevel.Debug)
        {
            if (ex == null)
            {
                Logging.LogSection(LogSection.Lec, logLevel, $"The {Constants.CloudAbbreviation} service agent manager - {message}");
            }
            else
            {
                Logging.Error($"The {Constants.CloudAbbreviation} service agent manager - {message}", ex);
            }
        }

        /// <summary>
        /// The status is decided in order. A server the SQL repository reports as down is Offline.
        /// An up server with no scanning queue status row naming it is Inactive. An up server with
        /// such rows is Degraded if it has any asset errors and Healthy if it has none. For
        /// example, a server that is up with two queue rows and zero errors is Healthy.
        /// </summary>
        private ScanServerStatus GetScanServerStatus(AsServer server, IDbContext dbContext)
        {
            if (!this.sqlRepository.IsServerDown(this.database, server.Servername))
            {
                if (this.scanningQueueStatusRepository.FindBy(x => x.ScanServer == server.Servername, dbContext).Any())
                {
                    var totalErrors = this.assetErrorRepository.GetTotalErrorsByServerName(server.Servername, this.database, dbContext);
                    return totalErrors > 0 ? ScanServerStatus.Degraded : ScanServerStatus.Healthy;
                }

                return ScanServerStatus.Inactive;
            }

            return ScanServerStatus.Offline;
        }
    }
}
