using System;
using System.Linq;
using PrineMex.BL.Helper;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IBL.Helper;
using PrineMex.IDL;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Creates a PerformanceCounterTarget configured for the current machine
    /// </summary>
    public sealed class CreateDefaultPerformanceScanningTargetJob : JobDefinition
    {
        /// <summary>
        /// Interface for the first run helped
        /// </summary>
        readonly IFirstRunHelper _firstRunHelper;
        readonly IScanConfig _scanConfiguration;
        readonly IDbContextFactory _dbContextFactory;
        readonly IDB _db;
        readonly IAssetRepository _assetRepository;
        readonly IPerformanceCounterTargetRepository _performanceCounterTargetRepository;
        readonly IAsServerRepository _asServerRepository;

        /// <summary>
        /// Job instance state that lasts across runs: the first-run wait happens only once, and
        /// _loop counts failed attempts.
        /// </summary>
        bool _firstRunDone;
        bool _success;
        int _loop;

        /// <summary>
        /// Constructor for CreateDefaultPerformanceScanningTargetJob.
        /// </summary>
        /// <param name="scanConfiguration">IScanConfig object containing the scanning configuration ie: ThisServer..</param>
        /// <param name="dbContextFactory"><see cref="IDbContextFactory"/> used to create database context objects.</param>
        /// <param name="db">IDB object for using the IDb interface.</param>
        /// <param name="assetRepository">IAssetRepository object for connecting with assets.</param>
        /// <param name="performanceCounterTargetRepository">IPerformanceCounterTargetRepository for connection with targets.</param>
        /// <param name="asServerRepository">IAsServerRepository for connecting with servers.</param>
        /// <param name="firstRunHelper">IFirstRunHelper to check if the job is the first run. When true holds back some
        /// functionality.</param>
        public CreateDefaultPerformanceScanningTargetJob(IScanConfig scanConfiguration,
            IDbContextFactory dbContextFactory, IDB db, IAssetRepository assetRepository,
            IPerformanceCounterTargetRepository performanceCounterTargetRepository,
            IAsServerRepository asServerRepository,
            IFirstRunHelper firstRunHelper)
            : base(TimeSpan.FromMinutes(1))
        {
            _firstRunHelper = firstRunHelper ??
                              throw new ArgumentNullException(
                                  nameof(firstRunHelper));
            // The first attempt waits a minute after start.
            InitialDelay = TimeSpan.FromMinutes(1);
            _scanConfiguration = scanConfiguration ??
                                 throw new ArgumentNullException(
                                     nameof(scanConfiguration));
            _dbContextFactory = dbContextFactory ??
                                throw new ArgumentNullException(
                                    nameof(dbContextFactory));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _assetRepository = assetRepository ??
                               throw new ArgumentNullException(
                                   nameof(assetRepository));
            _performanceCounterTargetRepository = performanceCounterTargetRepository ??
                                                  throw new ArgumentNullException(
                                                      nameof(
                                                          performanceCounterTargetRepository));
            _asServerRepository = asServerRepository ??
                                  throw new ArgumentNullException(
                                      nameof(asServerRepository));
        }

        /// <summary>
        /// Create a <see cref="PerformanceCounterTarget"/> for the server we are scanning configured to gather all old style performance statistics for non push scanning data.
        /// </summary>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            // Cancels once a target exists or after 50 failed tries, for example 50 minutes after
            // the first attempt.
            if (_success || _loop >= 50)
            {
                e.ReturnStatus = JobReturnStatus.Cancel;
                return;
            }

            // Do we need to wait for a first run?
            // We wait for the first run if we need to load the config from server.
            if (!_firstRunDone)
            {
                // Blocks the job thread until the first run is done, so the server's config is
                // loaded before it is looked up.
                _firstRunHelper.WaitForFirstRun().Wait();
                _firstRunDone = true;
            }

            // Only try once per minute, max 50 times
            if (TryCreateJobForCurrentServer())
            {
                e.ReturnStatus = JobReturnStatus.Cancel;
            }
        }

        bool TryCreateJobForCurrentServer()
        {
            try
            {
                if (TryCreateJobForServer(_scanConfiguration.ThisServer))
                {
                    _success = true;
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.
                        PerformanceMonitoring_Scanning,
                    LogLevel.Information, @"Failed to create "
                                          + @"performancecountertarget for " +
                                          _scanConfiguration.ThisServer
                                              .ToUpperInvariant() + @", because: " +
                                          ex.Message);
            }

            // Counted both for an exception and for a false result, such as when the server or
            // asset row is not found yet.
            _loop++;
            return false;
        }

        /// <summary>
        /// If the specified server is valid (it exists in tsys_AsServer) we define a PerformanceCounterTarget for the current asset if it doesn't have one configured yet.
        /// </summary>
        /// <param name="serverName"></param>
        /// <returns>True if server exists in the table</returns>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        bool TryCreateJobForServer(string serverName)
        {
            // Names are matched in lower case here, in the asset lookup and in the SQL update, so
            // case differences in stored names do not matter.
            var name = serverName.ToLowerInvariant();
            // Open SQL connection
            var contextManager = new ContextManager(_dbContextFactory, null,
                null, 88, LoggingCategory.PerformanceMonitoring,
                    LoggingSubCategory.DataAccess);
            try
            {
                var sqlConnection = contextManager.Context.Database.Connection;
                _db.OpenConn(sqlConnection);

                var server = _asServerRepository
                    .GetAsServerByServerName(name, contextManager.Context);
                if (server == null)
                    return false;
                // This flag stops the target from being created again after a user deletes it.
                if (server.IsPerformanceCounterTargetCreated)
                    return true;

#pragma warning disable 472

                var asset = _assetRepository.FirstOrDefault(a =>
                        a.AssetName.ToLower() == name, contextManager.Context);

                // Returning false means this is tried again next minute, since the asset may not
                // have been scanned yet.
                if (asset == null)
                    return false;

                if (!_performanceCounterTargetRepository
                    .HasTargetForAssetId(asset.Id, contextManager.Context, _scanConfiguration.IsSqlServer))
                {
                    // Checks this asset hourly, and the metrics combine the Default, PhysicalDisk
                    // and ScanningQueue counter sets.
                    var newTarget = new PerformanceCounterTarget
                    {
                        Enabled = true,
                        IntervalInMinutes = 60,
                        Name = @"The Machine: " + serverName.ToUpperInvariant(),
                        TargetGroupType =
                            TargetGroupType.
                                Asset,
                        Metrics =
                            (int)
                            PerformanceCounterMetrics
                                .Default +
                            (int)
                            PerformanceCounterMetrics
                                .PhysicalDisk +
                            (int)
                            PerformanceCounterMetrics
                                .ScanningQueue // We also want to collect data about scanning queue
                    };

                    newTarget.PerformanceCounterTargetAssets.Add(
                        new PerformanceCounterTargetAsset {AssetId = asset.Id});

                    _performanceCounterTargetRepository
                        .AddAndSave(newTarget, contextManager.Context);

                    // Only now we are sure we have the lock, so only now can we register the config for this server and remove it from the queue
                    _db.ExecuteNonQuery(sqlConnection,
                        @"UPDATE tsys_AsServer SET LastRun = " +
                        _scanConfiguration.SqlRepository
                            .GetCurrentDateSql + @" WHERE Lower(servername) = @Servername",
                        _db.MakeInParam(@"Servername", name));

                    Logging.LogSection(LogSection.
                            PerformanceMonitoring_Scanning,
                        LogLevel.Information,
                        @"Created performancecountertarget for " +
                        serverName.ToUpperInvariant());
                }

                // Also set when a target already existed, so an existing target is never
                // duplicated and later runs stop early.
                server.IsPerformanceCounterTargetCreated = true;

                _asServerRepository.UpdateAndSave(server, contextManager.Context);

#pragma warning restore 472

                return true;
            }
            finally
            {
                contextManager.Dispose();
            }
        }
    }
}
