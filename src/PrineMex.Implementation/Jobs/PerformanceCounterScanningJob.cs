/*
 * Queues performance-counter rescans for assets that this scan server handles, with Execute called
 * by the job base on a 10-second interval. Execute waits once for the first-run helper, checks the
 * license and this server's entry, opens a connection, and hands it to the private Execute. That
 * method picks the cached targets that are due now and resolves each target's asset ids from a
 * report, an asset group or an explicit asset list. It queues a rescan for each asset whose last
 * performance scan is more than 290 seconds old, then saves a per-server scan record for the
 * target. Interrupt and Continue toggle a flag that makes Execute return early.
 */
using EntityFramework.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IBL.Helper;
using PrineMex.IDL;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;

namespace PrineMex.Jobs
{
    public sealed class PerformanceCounterScanningJob : JobDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IFirstRunHelper firstRunHelper;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IScanConfig scanConfiguration;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IDbContextFactory dbContextFactory;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IDB db;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IAssetRepository assetRepository;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IDynamicGroupRepository dynamicGroupRepository;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IPerformanceCounterTargetScanRepository performanceCounterTargetScanRepository;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IPerformanceCountersScanRepository performanceCountersScanRepository;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IDateTimeService dateTimeService;

        /// <summary>
        /// Set by Interrupt and cleared by Continue; while true, Execute returns before any
        /// database work.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isInterrupted;

        /// <summary>
        /// Set once the skip message has been logged, so it is logged only once while feature
        /// access is missing; cleared whenever the license has feature access again.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool licenseHasNoAssetLimit;

        /// <summary>
        /// False until the first Execute has waited on the first-run helper; after that the wait is
        /// skipped.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool firstRun;

        /// <summary>
        /// Every dependency is required, and a null one throws ArgumentNullException.
        /// </summary>
        public PerformanceCounterScanningJob(IScanConfig scanConfiguration, IDbContextFactory dbContextFactory, IDB db, IAssetRepository assetRepository, IDynamicGroupRepository dynamicGroupRepository, IPerformanceCounterTargetScanRepository performanceCounterTargetScanRepository, IPerformanceCountersScanRepository performanceCountersScanRepository, IDateTimeService dateTimeService, IFirstRunHelper firstRunHelper)
            : base(TimeSpan.FromSeconds(10.0))
        {
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException("firstRunHelper");
            this.scanConfiguration = scanConfiguration ?? throw new ArgumentNullException("scanConfiguration");
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException("dbContextFactory");
            this.db = db ?? throw new ArgumentNullException("db");
            this.assetRepository = assetRepository ?? throw new ArgumentNullException("assetRepository");
            this.dynamicGroupRepository = dynamicGroupRepository ?? throw new ArgumentNullException("dynamicGroupRepository");
            this.performanceCounterTargetScanRepository = performanceCounterTargetScanRepository ?? throw new ArgumentNullException("performanceCounterTargetScanRepository");
            this.performanceCountersScanRepository = performanceCountersScanRepository ?? throw new ArgumentNullException("performanceCountersScanRepository");
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
        }

        public void Interrupt()
        {
            isInterrupted = true;
        }

        public void Continue()
        {
            isInterrupted = false;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!firstRun)
            {
                // Blocks the job thread on the task, so no scanning happens before the first run
                // has finished.
                firstRunHelper.WaitForFirstRun().Wait();
                firstRun = true;
            }
            // Returns without logging when there is no license, the job is interrupted, or this
            // server has no entry in the server cache.
            if (!scanConfiguration.LicenseCache.HasLicense || isInterrupted || (object)scanConfiguration.TsysAsServersCache.ThisServer == null)
            {
                return;
            }
            if (scanConfiguration.LicenseCache.License.HasAccessToFeatures())
            {
                licenseHasNoAssetLimit = false;
                using IDbConnection dbConnection = db.NewDbConnection();
                db.OpenConn(dbConnection);
                Execute(dbConnection);
                db.CloseConn(dbConnection);
            }
            else if (!licenseHasNoAssetLimit)
            {
                Logging.LogSection(LogSection.SCANNING_PERFORMANCE_COUNTERS, LogLevel.DEBUG, "Skipping PerformanceCounter Scanning due to outdated unlimited asset license.");
                licenseHasNoAssetLimit = true;
            }
        }

        private void Execute(IDbConnection con)
        {
            IList<PerformanceCounterTarget> performanceCounterTargetsCache = scanConfiguration.PerformanceCounterTargetsCache?.CachedItems;
            // Also covers a null cache, which gives a null list through the null-conditional
            // access; no DbContext is created then.
            if (performanceCounterTargetsCache.IsNullOrEmpty())
            {
                return;
            }
            // One context serves every target's repository calls and is disposed in the finally
            // block; the early return below and any escaping exception both skip the cache refresh
            // and end log after it.
            IDbContext dbContext = dbContextFactory.Create(con);
            try
            {
                // Database time is used so that due-ness follows the database clock, not the local
                // one.
                DateTime dateTime = dateTimeService.GetDatabaseDateTime();
                List<PerformanceCounterTarget> dueTargets = performanceCounterTargetsCache.Where((PerformanceCounterTarget a) => a.IsScanNow(scanConfiguration.ThisServer, dateTime)).ToList();
                if (dueTargets.IsNullOrEmpty())
                {
                    return;
                }
                Logging.LogSection(LogSection.SCANNING_PERFORMANCE_COUNTERS, LogLevel.DEBUG, "PerformanceCounterScanningJob: Trigger PerformanceCounter scanning");
                foreach (PerformanceCounterTarget target in dueTargets)
                {
                    // Reuses this server's existing scan record for the target; otherwise a new
                    // one is tied to the target id and this server, and AddOrUpdateAndSave below
                    // stores either kind.
                    PerformanceCounterTargetScan performanceCounterTargetScan = target.PerformanceCounterTargetScans.FirstOrDefault(ValidScanservers);
                    if (performanceCounterTargetScan == null)
                    {
                        performanceCounterTargetScan = new PerformanceCounterTargetScan();
                        performanceCounterTargetScan.PerformanceCounterTargetId = target.Id;
                        performanceCounterTargetScan.ScanServer = scanConfiguration.ThisServer;
                    }
                    try
                    {
                        // Clears the previous run's error, so a target that now succeeds no longer
                        // shows an old message.
                        performanceCounterTargetScan.ErrorText = string.Empty;
                        IList<int> assetIds = null;
                        switch (target.TargetGroupType)
                        {
                            case TargetGroupType.Unknown:
                                performanceCounterTargetScan.ErrorText = "Invalid target group type";
                                break;
                            case TargetGroupType.Report:
                                // Report ids come from GetAssetIds, which runs its query when
                                // ToList enumerates it; the repository then limits them to this
                                // scan server, and only Windows or Linux assets are kept.
                                assetIds = (from a in assetRepository.GetAssetByIdsAndScanServer(GetAssetIds(target.ReportQuery, con).ToList(), scanConfiguration.ThisServer, dbContext)
                                         where a.Assettype == AssetTypes.AT_Windows || a.Assettype == AssetTypes.AT_Linux
                                         select a.Id).ToList();
                                break;
                            case TargetGroupType.DynamicAssetGroup:
                                // Dynamic is nullable here, so null as well as false takes the
                                // static-group branch.
                                if (target.AssetGroup.Dynamic == true)
                                {
                                    // The query built for the group and this server is filtered
                                    // with a DataTable.Select expression on Assettype, and ids are
                                    // read from the AssetID column.
                                    assetIds = (from a in dynamicGroupRepository.Querybuilder(target.AssetGroup.AssetGroupId, scanConfiguration.ThisServer, con).Select($"Assettype={-1} OR Assettype={11}")
                                             select a.Field<int>("AssetID")).ToList();
                                }
                                else
                                {
                                    // Group members are kept only when their scan server matches
                                    // this one, ignoring case, and they are Windows or Linux
                                    // assets.
                                    assetIds = (from a in assetRepository.GetAssetsFromGroup(target.AssetGroup.AssetGroupId, dbContext)
                                             where string.Equals(a.Scanserver, scanConfiguration.ThisServer, StringComparison.InvariantCultureIgnoreCase) && (a.Assettype == AssetTypes.AT_Windows || a.Assettype == AssetTypes.AT_Linux)
                                             select a.Id).ToList();
                                }
                                break;
                            case TargetGroupType.Targets:
                                assetIds = (from a in target.PerformanceCounterTargetAssets.Select((PerformanceCounterTargetAsset a) => a.Asset).Where(ValidOSAssetType)
                                         select a.Id).ToList();
                                break;
                            default:
                                performanceCounterTargetScan.ErrorText = "Invalid target group type";
                                break;
                        }
                        // Unknown and unrecognised group types leave assetIds null, so they land
                        // here too, keeping the error text set in the switch.
                        if (assetIds.IsNullOrEmpty())
                        {
                            Logging.LogSection(LogSection.SCANNING_PERFORMANCE_COUNTERS, LogLevel.DEBUG, "PerformanceCounterScanningJob: Performance target '" + target.Name + "' doesn't target any Windows or Linux assets with '" + scanConfiguration.ThisServer + "' as scan server.");
                        }
                        else
                        {
                            int count = assetIds.Count;
                            int queued = 0;
                            // Fetches the last scan times for all of the target's assets in one
                            // call, rather than one query per asset.
                            Dictionary<int, DateTime> lastScanDateTimes = performanceCountersScanRepository.GetLastScanDateTimes(assetIds, db, con);
                            DateTime databaseDateTime = dateTimeService.GetDatabaseDateTime();
                            // The 290-second threshold sits just under the five minutes named in
                            // the log text: an asset scanned 295 s ago is queued, one scanned 280
                            // s ago is skipped.
                            TimeSpan t = TimeSpan.FromSeconds(290.0);
                            for (int i = 0; i < count; i++)
                            {
                                int assetId = assetIds[i];
                                if (!lastScanDateTimes.TryGetValue(assetId, out DateTime lastScan))
                                {
                                    // An asset with no recorded scan gets DateTime.MinValue, so
                                    // its elapsed time is far over the threshold and it is queued.
                                    lastScan = DateTime.MinValue;
                                }
                                if (databaseDateTime - lastScan > t)
                                {
                                    // A target without a Metrics value requests every metric.
                                    PerformanceMetrics performanceMetrics = ((target == null || !target.Metrics.HasValue) ? PerformanceMetrics.All : (PerformanceMetrics)target.Metrics.Value);
                                    // Adds the asset to the rescan queue that RescanAssetsJob
                                    // processes.
                                    AssetRescanner.RescanAsset(assetId, ScanMethod.PERFORMANCECOUNTER, false, con, 0, 15, performanceMetrics);
                                    queued++;
                                }
                                else
                                {
                                    Logging.LogSection(LogSection.SCANNING_PERFORMANCE_COUNTERS, LogLevel.DEBUG, $"PerformanceCounterScanningJob: Asset {assetId} not added to the queue because the previous scan was less than 5 minutes (minimum scanning interval) ago.");
                                }
                            }
                            Logging.LogSection(LogSection.SCANNING_PERFORMANCE_COUNTERS, LogLevel.DEBUG, $"PerformanceCounterScanningJob: Added {queued} target(s) to queue");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are kept on the scan record and logged, and the loop goes on with
                        // the next due target.
                        performanceCounterTargetScan.ErrorText = ex.Message;
                        Logging.LogSection(LogSection.SCANNING_PERFORMANCE_COUNTERS, LogLevel.ERROR, ex, "PerformanceCounterScanningJob: Error scanning performance counters");
                    }
                    // Every due target gets a Lastscanned stamp and a saved record, whether it
                    // queued assets, found none or failed.
                    performanceCounterTargetScan.Lastscanned = dateTimeService.GetDatabaseDateTime();
                    performanceCounterTargetScanRepository.AddOrUpdateAndSave(performanceCounterTargetScan, dbContext);
                }
            }
            finally
            {
                dbContext?.Dispose();
            }
            // Refreshes the target cache after the scan records have been saved; this is skipped
            // when no target was due.
            scanConfiguration.PerformanceCounterTargetsCache?.ForceUpdate(null);
            Logging.LogSection(LogSection.SCANNING_PERFORMANCE_COUNTERS, LogLevel.DEBUG, "PerformanceCounterScanningJob: Ended PerformanceCounter scanning");
        }

        /// <summary>
        /// An iterator, so its query runs only when the caller enumerates it. A failed query is
        /// logged as a warning and gives an empty sequence, so the target then simply has no
        /// assets.
        /// </summary>
        private IEnumerable<int> GetAssetIds(string queryName, IDbConnection conn)
        {
            DataTable dataTable = null;
            try
            {
                // On SQL Server the report name is used as a bracketed object name, with any
                // closing bracket doubled so it stays inside the identifier.
                string strSQL = "SELECT DISTINCT AssetID FROM [" + queryName.Replace("]", "]]") + "]";
                if (!scanConfiguration.IsSqlServer)
                {
                    // On other databases the report's stored query text is looked up by name in
                    // tsysdbobjects and wrapped as a subquery, and rows with a null AssetID are
                    // dropped.
                    strSQL = "SELECT DISTINCT AssetID FROM (" + Utils.FixDbNull<string>(db.ExecuteScalar(conn, "SELECT query FROM tsysdbobjects where dbobjname=@Report", db.NewDBParameter("@Report", queryName))) + ") AS SQ WHERE AssetID IS NOT NULL";
                }
                dataTable = db.ExecuteDataset(conn, strSQL);
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.SCANNING_PERFORMANCE_COUNTERS, LogLevel.WARN, "PerformanceCounterScanningJob: Error getting assets for report '" + queryName + "': " + ex.Message);
            }
            if (dataTable == null)
            {
                yield break;
            }
            foreach (DataRow row in dataTable.Rows)
            {
                int assetId = Utils.FixDbNullInt(row[0]);
                // Only positive ids are yielded.
                if (assetId > 0)
                {
                    yield return assetId;
                }
            }
            dataTable.Dispose();
        }

        /// <summary>
        /// Used with FirstOrDefault to find the scan record that belongs to this server, comparing
        /// names without case.
        /// </summary>
        private bool ValidScanservers(PerformanceCounterTargetScan item)
        {
            return string.Equals(item.ScanServer, scanConfiguration.ThisServer, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Applies the same server and operating-system filter as the static-group branch, to
        /// explicitly listed target assets.
        /// </summary>
        private bool ValidOSAssetType(Asset a)
        {
            return string.Equals(a.Scanserver, scanConfiguration.ThisServer, StringComparison.InvariantCultureIgnoreCase) && (a.Assettype == AssetTypes.AT_Windows || a.Assettype == AssetTypes.AT_Linux);
        }
    }
}
