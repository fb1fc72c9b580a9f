namespace PrineMex.BL.WindowsCluster
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using EntityFramework.Toolkit;

    using PrineMex.Domain;
    using PrineMex.Domain.Enums;
    using PrineMex.Domain.HyperV;
    using PrineMex.Domain.WindowsCluster;
    using PrineMex.DL.Toolkit;
    using PrineMex.IBL;
    using PrineMex.IBL.HyperV;
    using PrineMex.IBL.WindowsCluster;
    using PrineMex.IDL;
    using PrineMex.IDL.Toolkit;
    using PrineMex.IDL.WindowsCluster;
    using PrineMex.ISA.WindowsCluster;
    using PrineMex.Utilities;
    using PrineMex.Utilities.BaseClasses;
    using PrineMex.Utilities.ELinq;
    using PrineMex.Utilities.Logging;
    using PrineMex.Utilities.Strings;

    /// <summary>
    /// Windows Cluster log manager.
    /// </summary>
    public class WindowsClusterLogManager : IWindowsClusterLogManager
    {
        /// <summary>
        /// The windows cluster log repository
        /// </summary>
        private readonly IWindowsClusterLogRepository windowsClusterLogRepository;

        /// <summary>
        /// The windows cluster log client
        /// </summary>
        private readonly IWindowsClusterLogClient windowsClusterLogClient;

        /// <summary>
        /// The asset error manager
        /// </summary>
        private readonly IAssetErrorManager assetErrorManager;

        /// <summary>
        /// The windows cluster node manager
        /// </summary>
        private readonly IWindowsClusterNodeManager windowsClusterNodeManager;

        /// <summary>
        /// The scanning target of scan
        /// </summary>
        private WindowsClusterNode scanningTargetOfScan;

        /// <summary>
        /// The n tlog message manager
        /// </summary>
        private readonly INtlogMessageManager ntLogMessageManager;

        /// <summary>
        /// The hyper v guest manager
        /// </summary>
        private readonly IHyperVGuestManager hyperVGuestManager;

        /// <summary>
        /// The asset manager
        /// </summary>
        private readonly IAssetManager assetManager;

        /// <summary>
        /// The database context factory
        /// </summary>
        private readonly IDbContextFactory dbContextFactory;

        /// <summary>
        /// The log helper
        /// </summary>
        private readonly LogHelper logHelper;

        /// <summary>
        /// The last scan repository
        /// </summary>
        private readonly ILastScanRepository lastScanRepository;

        /// <summary>
        /// The date time service
        /// </summary>
        private readonly IDateTimeService dateTimeService;

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsClusterLogManager" /> class.
        /// </summary>
        /// <param name="windowsClusterLogClient">The windows cluster log client.</param>
        /// <param name="windowsClusterLogRepository">The windows cluster log repository.</param>
        /// <param name="assetErrorManager">The asset error manager.</param>
        /// <param name="windowsClusterNodeManager">The windows cluster node manager.</param>
        /// <param name="ntLogMessageManager">The n tlog message manager.</param>
        /// <param name="hyperVGuestManager">The hyper v guest manager.</param>
        /// <param name="assetManager">The asset manager.</param>
        /// <param name="dbContextFactory">The database context factory.</param>
        /// <param name="lastScanRepository">The last scan repository.</param>
        /// <param name="dateTimeService">The date time service.</param>
        /// <exception cref="System.ArgumentNullException">
        /// </exception>
        public WindowsClusterLogManager(
            IWindowsClusterLogClient windowsClusterLogClient,
            IWindowsClusterLogRepository windowsClusterLogRepository,
            IAssetErrorManager assetErrorManager,
            IWindowsClusterNodeManager windowsClusterNodeManager,
            INtlogMessageManager ntLogMessageManager,
            IHyperVGuestManager hyperVGuestManager,
            IAssetManager assetManager,
            IDbContextFactory dbContextFactory,
            ILastScanRepository lastScanRepository,
            IDateTimeService dateTimeService)
        {
            this.windowsClusterLogRepository = windowsClusterLogRepository ?? throw new ArgumentNullException(nameof(windowsClusterLogRepository));
            this.windowsClusterLogClient = windowsClusterLogClient ?? throw new ArgumentNullException(nameof(windowsClusterLogClient));
            this.assetErrorManager = assetErrorManager ?? throw new ArgumentNullException(nameof(assetErrorManager));
            this.windowsClusterNodeManager = windowsClusterNodeManager ?? throw new ArgumentNullException(nameof(windowsClusterNodeManager));
            this.ntLogMessageManager = ntLogMessageManager ?? throw new ArgumentNullException(nameof(ntLogMessageManager));
            this.hyperVGuestManager = hyperVGuestManager ?? throw new ArgumentNullException(nameof(hyperVGuestManager));
            this.assetManager = assetManager ?? throw new ArgumentNullException(nameof(assetManager));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.logHelper = new LogHelper();
            this.lastScanRepository = lastScanRepository ?? throw new ArgumentNullException(nameof(lastScanRepository));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// Saves Windows Cluster logs of an asset.
        /// </summary>
        /// <param name="windowsClusterLogs">The windows cluster logs.</param>
        /// <param name="windowsClusterNodeAssetId">The windows Cluster node asset identifier.</param>
        /// <param name="dbContext">The database context.</param>
        /// <param name="startCurrentWindowsClusterLogsScan">The start current windows cluster logs scan.</param>
        public void SaveWindowsClusterLogsOfAsset(
            WindowsClusterLogScanResult windowsClusterLogs,
            int windowsClusterNodeAssetId,
            IDbContext dbContext,
            DateTime startCurrentWindowsClusterLogsScan)
        {
            string messageContent;
            WindowsClusterNode windowsClusterNode;

            // Every lookup and write below goes through contextManager.Context. Nothing staged
            // here is committed until SaveChanges runs at the end of the method.
            using var contextManager = new ContextManager(this.dbContextFactory, dbContext);
            windowsClusterNode = this.windowsClusterNodeManager.GetWindowsClusterNodeByAssetId(
                windowsClusterNodeAssetId,
                contextManager.Context);

            // If no cluster node is stored for the asset, the method returns without changes. The
            // scan result is not modified, and no errors or last-scan rows are written.
            if (windowsClusterNode == null)
            {
                return;
            }

            var logsToRemove = new List<WindowsClusterLog>();

            foreach (WindowsClusterLog windowsClusterLog in windowsClusterLogs.Logs)
            {
                // Stamp the cluster and the scanned node before OnLogAdded runs. That method may
                // clear the scanned node id again for some event ids, and the duplicate check
                // compares against these values.
                windowsClusterLog.WindowsClusterId = windowsClusterNode.WindowsClusterId;
                windowsClusterLog.WindowsClusterNodeScannedId = windowsClusterNode.Id;

                // A default DateTime means the client left the time unset. Database time is used
                // so that the age cut in RemoveOlderThanAndSave applies to these rows too.
                if (windowsClusterLog.LastChanged == default)
                {
                    windowsClusterLog.LastChanged = this.dateTimeService.GetDatabaseDateTime();
                }

                messageContent = string.Empty;

                // The text of an attached message wins over the raw MessageContent. The text is
                // what links the log to a stored message.
                if (windowsClusterLog.NtlogMessage != null && windowsClusterLog.NtlogMessage.Message != null)
                {
                    messageContent = windowsClusterLog.NtlogMessage.Message;
                }
                else if (windowsClusterLog.MessageContent != null)
                {
                    messageContent = windowsClusterLog.MessageContent;
                }

                // A log without text stays in the list and is still saved by HandleLogs. It skips
                // duplicate detection, guest and node linking, and message assignment.
                if (string.IsNullOrEmpty(messageContent))
                {
                    continue;
                }

                // The lookup uses lowercase text. A null result means the text is new, so
                // OnLogAdded has no earlier log to compare against.
                NtlogMessage ntlogMessage = this.ntLogMessageManager.GetNtlogMessageByMessage(MyStrings.LCase(messageContent));

                // A false result marks a duplicate of an already stored log. It is collected and
                // removed after the loop.
                if (!this.OnLogAdded(
                    windowsClusterNode,
                    contextManager.Context,
                    windowsClusterLog,
                    MyStrings.LCase(messageContent),
                    ntlogMessage))
                {
                    logsToRemove.Add(windowsClusterLog);
                    continue;
                }

                // The message is created from the original-case text if missing. The navigation is
                // then cleared so only the EventMessageId foreign key is written with the log.
                ntlogMessage = this.ntLogMessageManager.GetOrCreateNtLogMessage(messageContent);
                windowsClusterLog.NtlogMessage = null;
                windowsClusterLog.EventMessageId = ntlogMessage.Id;
            }

            // Removal happens in a separate pass because changing Logs while the foreach above
            // enumerates it would throw.
            foreach (WindowsClusterLog logToRemove in logsToRemove)
            {
                windowsClusterLogs.Logs.Remove(logToRemove);
            }

            // Order matters: duplicates must already be gone, and ids must be set, before the logs
            // are stored and last-scan rows are derived from them.
            this.HandleWindowsClusterLogScanResult(
                windowsClusterNode,
                windowsClusterLogs,
                contextManager.Context,
                startCurrentWindowsClusterLogsScan);

            contextManager.SaveChanges();
        }

        /// <summary>Scans windows cluster logs.</summary>
        /// <param name="credentials">The credentials.</param>
        /// <param name="windowsClusterNode">The windows cluster node.</param>
        /// <param name="startCurrentWindowsClusterLogsScan">The start current windows cluster logs scan.</param>
        /// <param name="dbContext">The database context.</param>
        public void ScanWindowsClusterLogs(
            List<SystemCredential> credentials,
            WindowsClusterNode windowsClusterNode,
            DateTime startCurrentWindowsClusterLogsScan,
            IDbContext dbContext)
        {
            // A null node means there is nothing to scan, so no context is opened.
            if (windowsClusterNode == null)
            {
                return;
            }

            using var contextManager = new ContextManager(this.dbContextFactory, dbContext);
            // This is kept as instance state for GetScanningTargetAssetOfScan. Two scans running
            // on the same instance at once would overwrite each other's target.
            this.scanningTargetOfScan = windowsClusterNode;
            Asset asset = this.GetScanningTargetAssetOfScan(contextManager.Context);

            // The scan stops when the asset cannot be re-read in this context, or when
            // IsAssetWindowsClusterNode returns false.
            if (asset == null || !this.IsAssetWindowsClusterNode(asset, contextManager.Context))
            {
                return;
            }

            WindowsClusterLogScanResult windowsClusterLogs;
            // The last stored date for this cluster and scanned node is handed to the client as a
            // lower bound. It is null when nothing is stored yet.
            DateTime? lastScanDate = this.windowsClusterLogRepository.GetLastScanDateByWindowsClusterIdAndNodeScannedId(
                windowsClusterNode.WindowsClusterId,
                windowsClusterNode.Id,
                contextManager.Context);

            // This time is taken before the remote read, so the Scantime written in HandleLastScan
            // includes the time spent in the client.
            DateTime startCurrentCollectionOfInfo = this.dateTimeService.GetDatabaseDateTime();
            // FQDN is preferred as the host to contact. AssetName is used when FQDN is null or
            // empty.
            windowsClusterLogs = this.windowsClusterLogClient.ScanWindowsClusterHyperVLogs(
                !string.IsNullOrEmpty(asset.FQDN) ? asset.FQDN : asset.AssetName,
                credentials,
                windowsClusterNode,
                lastScanDate,
                startCurrentWindowsClusterLogsScan);

            if (windowsClusterLogs != null)
            {
                // SaveWindowsClusterLogsOfAsset needs the node's asset id. Without one, the
                // scanned logs are dropped.
                if (windowsClusterNode.AssetId.HasValue)
                {
                    this.SaveWindowsClusterLogsOfAsset(
                        windowsClusterLogs,
                        windowsClusterNode.AssetId.Value,
                        contextManager.Context,
                        startCurrentCollectionOfInfo);
                }
            }

            contextManager.SaveChanges();
        }

        /// <summary>
        /// Gets the scanning target asset of scan.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The asset that will be scanned</returns>
        private Asset GetScanningTargetAssetOfScan(IDbContext context)
        {
            // scanningTargetOfScan.Asset must be loaded; otherwise this line throws
            // NullReferenceException. The asset is re-read by AssetUnique so the returned entity
            // belongs to this context.
            Asset asset = this.assetManager.GetAssetByAssetUnique(this.scanningTargetOfScan.Asset.AssetUnique, context);

            if (asset == null)
            {
                WindowsClusterLogManager.Log(
                    $"No assets found with assetunique {this.scanningTargetOfScan.Asset.AssetUnique} => scan will be aborted for the current scanning target",
                    null);
            }

            return asset;
        }

        /// <summary>
        /// Determines whether [is asset windows cluster node] [the specified asset].
        /// </summary>
        /// <param name="asset">The asset.</param>
        /// <param name="context">The context.</param>
        /// <returns>
        ///   <c>true</c> if [is asset windows cluster node] [the specified asset]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsAssetWindowsClusterNode(Asset asset, IDbContext context)
        {
            return this.IsWindowsClusterNode(asset, context);
        }

        /// <summary>
        /// Determines whether [is asset is windows cluster nod].
        /// </summary>
        /// <param name="asset">The asset.</param>
        /// <param name="dbContext">The database context.</param>
        /// <returns>True or false</returns>
        public bool IsWindowsClusterNode(Asset asset, IDbContext dbContext)
        {
            // Any stored cluster node for the asset id makes this true, whichever cluster it
            // belongs to.
            bool assetIsWindowsClusterNode = this.windowsClusterNodeManager.GetWindowsClusterNodeByAssetId(asset.Id, dbContext) != null;

            if (assetIsWindowsClusterNode)
            {
                WindowsClusterLogManager.Log(
                    $"Asset {asset.AssetName} is a windows cluster node => scan will be aborted for the current scanning target",
                    null);
            }

            return assetIsWindowsClusterNode;
        }

        /// <summary>
        /// Handles the windows cluster log scan result.
        /// </summary>
        /// <param name="windowsClusterNode">The windows cluster node.</param>
        /// <param name="windowsClusterLogScanResult">The windows cluster log scan result.</param>
        /// <param name="dbContext">The database context.</param>
        /// <param name="startCurrentWindowsClusterLogsScan">The start current windows cluster logs scan.</param>
        private void HandleWindowsClusterLogScanResult(
            WindowsClusterNode windowsClusterNode,
            WindowsClusterLogScanResult windowsClusterLogScanResult,
            IDbContext dbContext,
            DateTime startCurrentWindowsClusterLogsScan)
        {
            // Errors are replaced first, then the logs are stored. Last-scan rows come last
            // because they are derived from the logs that survived duplicate removal.
            this.HandleScanTargetErrors(windowsClusterNode, windowsClusterLogScanResult.ScanningTargetErrors, dbContext);
            this.HandleLogs(windowsClusterLogScanResult.Logs, dbContext);
            this.HandleLastScan(windowsClusterLogScanResult.Logs, dbContext, startCurrentWindowsClusterLogsScan);
        }

        /// <summary>
        /// Handles the last scan.
        /// </summary>
        /// <param name="logs">The logs.</param>
        /// <param name="dbContext">The database context.</param>
        /// <param name="startCurrentWindowsClusterLogsScan">The start current windows cluster logs scan.</param>
        private void HandleLastScan(IEnumerable<WindowsClusterLog> logs, IDbContext dbContext, DateTime startCurrentWindowsClusterLogsScan)
        {
            // ToList runs before DistinctBy, so the distinct step happens in memory. The
            // HyperVGuest navigation must be loaded for every log with a HyperVGuestId. For
            // example, logs for guests with GuestAssetId 7, 7 and 9 give two targets.
            List<HyperVGuest> distinctLogTargets = logs
               .Where(a => a.HyperVGuestId.HasValue)
               .Select(a => a.HyperVGuest)
               .ToList()
               .DistinctBy(a => a.GuestAssetId)
               .ToList();

            // When no log is linked to a guest, existing last-scan rows stay as they are.
            if (distinctLogTargets.Count <= 0)
            {
                return;
            }

            DateTime lastScanDatetime = this.dateTimeService.GetDatabaseDateTime();
            // Scan duration in seconds since the given start. For example, a start at 10:00:00 and
            // a database time of 10:00:42.5 gives 42.5.
            decimal collectionTime = Convert.ToDecimal(lastScanDatetime.Subtract(startCurrentWindowsClusterLogsScan).TotalSeconds);

            foreach (HyperVGuest logTarget in distinctLogTargets)
            {
                // Guests without a GuestAssetId get no last-scan row, because AssetID is required
                // below.
                if (!logTarget.GuestAssetId.HasValue)
                {
                    continue;
                }

                LastScan lastScan = this.lastScanRepository.GetLastScanByAssetIdAndCode(
                    logTarget.GuestAssetId.Value,
                    WaitTimeType.WindowsClusterLogsScan,
                    dbContext);

                // The old row is deleted and a new one is added, so each guest asset keeps at most
                // one row of this type. Both calls save immediately.
                if (lastScan != null)
                {
                    this.lastScanRepository.RemoveAndSave(lastScan, dbContext);
                }

                lastScan = new LastScan
                {
                    AssetID = logTarget.GuestAssetId.Value,
                    CFGcode = 83,
                    Lasttime = lastScanDatetime,
                    Scantime = collectionTime,
                };

                this.lastScanRepository.AddAndSave(lastScan, dbContext);
            }
        }

        /// <summary>
        /// Handles the scan target errors.
        /// </summary>
        /// <param name="windowsClusterNode">The windows cluster node.</param>
        /// <param name="scanningTargetErrors">The scanning target errors.</param>
        /// <param name="context">The context.</param>
        private void HandleScanTargetErrors(WindowsClusterNode windowsClusterNode, IReadOnlyCollection<string> scanningTargetErrors, IDbContext context)
        {
            // AssetId must have a value here; Value throws InvalidOperationException when it is
            // null.
            Asset asset = this.assetManager.GetAsset(windowsClusterNode.AssetId.Value, context);
            IList<AssetError> errors = this.assetErrorManager.GetErrorsByAssetIdAndErrorType(asset.Id, AssetErrorType.WindowsClusterLogsScan, context);
            // Earlier errors of this type are always removed first, so only the latest scan's
            // errors remain. A clean scan leaves none.
            this.assetErrorManager.RemoveAndSaveMultiple(errors, context);

            if (scanningTargetErrors == null || scanningTargetErrors.Count <= 0)
            {
                return;
            }

            // All messages are joined by newlines into a single error row. Add does not save; the
            // caller's SaveChanges commits it.
            this.assetErrorManager.Add(
                new AssetError
                {
                    AssetId = asset.Id,
                    Errortype = AssetErrorType.WindowsClusterLogsScan,
                    ErrorText = string.Join(Environment.NewLine, scanningTargetErrors),
                },
                context);
        }

        /// <summary>
        /// Handles the logs.
        /// </summary>
        /// <param name="logs">The logs.</param>
        /// <param name="dbContext">The database context.</param>
        private void HandleLogs(IReadOnlyCollection<WindowsClusterLog> logs, IDbContext dbContext)
        {
            // A null list is skipped. Otherwise each log is added and saved on its own, so a
            // failure part way leaves the earlier logs stored.
            if (logs == null)
            {
                return;
            }

            WindowsClusterLogManager.Log("Adding windows cluster logs.", null);

            foreach (WindowsClusterLog wcl in logs)
            {
                this.windowsClusterLogRepository.AddAndSave(wcl, dbContext);
            }
        }

        /// <summary>
        /// Gets all Windows Cluster logs based on Windows Cluster node ID, where the Windows Cluster node is the scanned node.
        /// </summary>
        /// <param name="windowsClusterNodeId">The windows cluster node identifier.</param>
        /// <param name="context">The context.</param>
        /// <returns>
        /// A list of Windows Cluster logs.
        /// </returns>
        public List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeScanned(int windowsClusterNodeId, IDbContext context)
        {
            return this.windowsClusterLogRepository.GetWindowsClusterLogForWindowsClusterNodeScanned(windowsClusterNodeId, context);
        }

        /// <summary>
        /// Gets all Windows Cluster logs based on Windows Cluster node ID, where the Windows Cluster node is the source.
        /// </summary>
        /// <param name="windowsClusterNodeId">The windows cluster node identifier.</param>
        /// <param name="context">The context.</param>
        /// <returns>
        /// A list of Windows Cluster logs.
        /// </returns>
        public List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeSource(int windowsClusterNodeId, IDbContext context)
        {
            return this.windowsClusterLogRepository.GetWindowsClusterLogForWindowsClusterNodeSource(windowsClusterNodeId, context);
        }

        /// <summary>
        /// Gets all Windows Cluster logs based on Windows Cluster node ID, where the Windows Cluster node is the destination.
        /// </summary>
        /// <param name="windowsClusterNodeId">The windows cluster node identifier.</param>
        /// <param name="context">The context.</param>
        /// <returns>
        /// A list of Windows Cluster logs.
        /// </returns>
        public List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeDestination(int windowsClusterNodeId, IDbContext context)
        {
            return this.windowsClusterLogRepository.GetWindowsClusterLogForWindowsClusterNodeDestination(windowsClusterNodeId, context);
        }

        /// <summary>
        ///  Removes all Windows Cluster logs and saves.
        /// </summary>
        /// <param name="context">The context.</param>
        public void RemoveAllAndSave(IDbContext context)
        {
            this.windowsClusterLogRepository.RemoveAllAndSave(context);
        }

        /// <summary>
        /// Removes the logs older than the given number of days and saves.
        /// </summary>
        /// <param name="numberOfDays">The number of days.</param>
        /// <param name="context">The context.</param>
        public void RemoveOlderThanAndSave(int numberOfDays, IDbContext context)
        {
            // The cut is measured from database time, not local time. For example, numberOfDays 30
            // removes logs last changed more than 30 days before the database clock. A negative
            // value moves the cut into the future.
            DateTime databaseDateTime = this.dateTimeService.GetDatabaseDateTime().AddDays(-numberOfDays);
            this.windowsClusterLogRepository.RemoveBy(a => a.LastChanged < databaseDateTime, context);
            context.SaveChanges();
        }

        /// <summary>Removes the by windows cluster identifier.</summary>
        /// <param name="windowsClusterId">The windows cluster identifier.</param>
        /// <param name="context">The context.</param>
        public void RemoveByWindowsClusterId(int windowsClusterId, IDbContext context)
        {
            this.windowsClusterLogRepository.RemoveByWindowsClusterId(windowsClusterId, context);
        }

        /// <summary>
        /// Sets the HyperVGuestId on HyperVGuestId cleanup.
        /// </summary>
        /// <param name="hyperVGuestId">The hyper v guest identifier.</param>
        /// <param name="context">The context.</param>
        public void CleanupWindowsClusterLogForHyperVGuestId(int hyperVGuestId, IDbContext context)
        {
            this.windowsClusterLogRepository.CleanupWindowsClusterLogForHyperVGuestId(hyperVGuestId, context);
        }

        /// <summary>
        /// Sets the Windows Cluster node ID and Windows Cluster node destination ID on Windows Cluster node ID cleanup.
        /// </summary>
        /// <param name="windowsClusterNodeIds">The windows cluster node ids.</param>
        /// <param name="context">The context.</param>
        public void RemoveAndCleanupWindowsClusterLogsForWindowsClusterNodeIds(List<int> windowsClusterNodeIds, IDbContext context)
        {
            this.windowsClusterLogRepository.RemoveAndCleanupWindowsClusterLogs(windowsClusterNodeIds, context);
        }

        /// <summary>
        /// Log the specified message.
        /// </summary>
        /// <param name="message">The message</param>
        /// <param name="ex">The exception</param>
        /// <param name="logLevel">The log level.</param>
        private static void Log(string message, Exception ex, LogLevel logLevel = LogLevel.Verbose)
        {
            Logging.LogSection(LogSection.WindowsCluster, logLevel, ex, message);
        }

        /// <summary>
        /// Handles the source destination ids.
        /// </summary>
        /// <param name="windowsClusterNode">The windows cluster node.</param>
        /// <param name="context">The context.</param>
        /// <param name="windowsClusterLog">The windows cluster log.</param>
        /// <param name="logMessage">The log message.</param>
        /// <param name="existingNtlogMessage">The existing ntLog message.</param>
        /// <returns>
        /// True or false
        /// </returns>
        private bool OnLogAdded(
            WindowsClusterNode windowsClusterNode,
            IDbContext context,
            WindowsClusterLog windowsClusterLog,
            string logMessage,
            NtlogMessage existingNtlogMessage)
        {
            var addLog = true;

            try
            {
                // For event ids chosen by the log helper, the scanned node id is reset to its
                // default value after it was stamped by the caller.
                if (this.logHelper.ClearScannedId(windowsClusterLog.EventId))
                {
                    windowsClusterLog.WindowsClusterNodeScannedId = default;
                }

                windowsClusterLog.Action = this.logHelper.GetLogAction(windowsClusterLog.EventId);

                string node;
                string source = string.Empty;
                string destination = string.Empty;
                // The values are the quoted parts of the lowercase message, in order: the node
                // first, then the source and destination when present.
                List<string> values = WindowsClusterLogManager.ListTrimedStrings(logMessage);

                if (values != null && values.Count > 0)
                {
                    node = values[0];
                    // Two values mean node and destination. Three values mean node, source and
                    // destination. One value leaves both source and destination empty.
                    switch (values.Count)
                    {
                        case 2:
                            destination = values[1];
                            break;
                        case 3:
                            if (values.Count > 1)
                            {
                                source = values[1];
                            }

                            if (values.Count > 2)
                            {
                                destination = values[2];
                            }

                            break;
                    }
                }
                else
                {
                    node = string.Empty;
                }

                // Linking runs when no node was found or when the node differs from both source
                // and destination. Otherwise the log is kept unlinked.
                if (string.IsNullOrEmpty(node) || (!string.IsNullOrEmpty(node) && node != source && node != destination))
                {
                    addLog = this.OnLogAdded(
                        windowsClusterNode,
                        windowsClusterLog,
                        existingNtlogMessage,
                        context,
                        node,
                        source,
                        destination,
                        true);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed. The log is still kept, because addLog keeps
                // its last value.
                WindowsClusterLogManager.Log($"Failed handle source and destination for windows cluster {windowsClusterNode.WindowsClusterId}, asset id {windowsClusterNode.AssetId} and event id {windowsClusterLog.EventId}", ex, LogLevel.Minimal);
            }

            return addLog;
        }

        /// <summary>
        /// Lists the trimed strings.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns>
        /// List of strings
        /// </returns>
        private static List<string> ListTrimedStrings(string message)
        {
            var result = new List<string>(3);
            // Splitting on the single quote puts quoted text at the odd indexes. For example, "x
            // 'a' from 'b' to 'c'" gives a, b and c at indexes 1, 3 and 5. At most three values
            // are returned, and text with no quote gives an empty list.
            string[] foundVals = message.Split('\'');

            if (foundVals.Length <= 1)
            {
                return result;
            }

            result.Add(foundVals[1]);
            if (foundVals.Length > 3)
            {
                result.Add(foundVals[3]);
            }

            if (foundVals.Length > 5)
            {
                result.Add(foundVals[5]);
            }

            return result;
        }

        /// <summary>
        /// Called when windows cluster log added.
        /// </summary>
        /// <param name="windowsClusterNode">The windows cluster node.</param>
        /// <param name="windowsClusterLog">The windows cluster log.</param>
        /// <param name="existingNtlogMessage">The existing Ntlog message.</param>
        /// <param name="dbContext">The database context.</param>
        /// <param name="hyperVGuestName">Name of the hyper v guest.</param>
        /// <param name="hyperVGuestSourceName">Name of the hyper v guest source.</param>
        /// <param name="hyperVGuestDestinationName">Name of the hyper v guest destination.</param>
        /// <param name="updateHyperVGuest">if set to <c>true</c> [update hyper v guest].</param>
        /// <returns>
        /// true if the log should be added, otherwise false
        /// </returns>
        private bool OnLogAdded(
            WindowsClusterNode windowsClusterNode,
            WindowsClusterLog windowsClusterLog,
            NtlogMessage existingNtlogMessage,
            IDbContext dbContext,
            string hyperVGuestName,
            string hyperVGuestSourceName,
            string hyperVGuestDestinationName,
            bool updateHyperVGuest)
        {
            WindowsClusterLog lastWindowsCLusterLogForEventMessageId;
            var addLog = true;

            try
            {
                bool handleSourceDestinationId = this.logHelper.HandleSourceDestinationId(windowsClusterLog.EventId);
                lastWindowsCLusterLogForEventMessageId = null;

                // Only a message that already existed before this log can have earlier logs to
                // compare against.
                if (existingNtlogMessage != null)
                {
                    lastWindowsCLusterLogForEventMessageId = this.windowsClusterLogRepository.GetLastWindowsClusterLogByEventMessageId(
                        existingNtlogMessage.Id,
                        dbContext);
                }

                if (lastWindowsCLusterLogForEventMessageId != null)
                {
                    // An equal stored log marks this one as a duplicate. The ids below are still
                    // copied, but the log is not saved.
                    if (this.windowsClusterLogRepository.WindowsClusterLogExists(
                       windowsClusterLog,
                       lastWindowsCLusterLogForEventMessageId,
                       dbContext))
                    {
                        addLog = false;
                    }

                    // When an earlier log with the same message exists, its guest and node ids are
                    // reused instead of resolving the names again.
                    windowsClusterLog.HyperVGuestId = lastWindowsCLusterLogForEventMessageId.HyperVGuestId;

                    if (handleSourceDestinationId)
                    {
                        windowsClusterLog.WindowsClusterNodeSourceId = lastWindowsCLusterLogForEventMessageId.WindowsClusterNodeSourceId;
                        windowsClusterLog.WindowsClusterNodeDestinationId = lastWindowsCLusterLogForEventMessageId.WindowsClusterNodeDestinationId;
                    }
                }
                else
                {
                    // With no earlier log, the names from the message are resolved against stored
                    // guests and assets.
                    if (updateHyperVGuest)
                    {
                        this.UpdateIdOfGuest(
                            windowsClusterLog,
                            dbContext,
                            hyperVGuestName,
                            windowsClusterNode.AssetId.Value);
                    }

                    if (handleSourceDestinationId)
                    {
                        this.UpdateWindowsClusterLogSourceNodeId(
                        windowsClusterNode,
                        windowsClusterLog,
                        dbContext,
                        hyperVGuestSourceName);

                        this.UpdateWindowsClusterLogDestinationNodeId(
                            windowsClusterNode,
                            windowsClusterLog,
                            dbContext,
                            hyperVGuestDestinationName);
                    }
                }
            }
            catch (Exception ex)
            {
                WindowsClusterLogManager.Log($"Failed handle new log for windows cluster {windowsClusterNode.WindowsClusterId}, asset id {windowsClusterNode.AssetId} and event id {windowsClusterLog.EventId}", ex, LogLevel.Minimal);
            }

            return addLog;
        }

        /// <summary>
        /// Updates the identifier of the guest.
        /// </summary>
        /// <param name="windowsClusterLog">The windows cluster log.</param>
        /// <param name="dbContext">The database context.</param>
        /// <param name="hyperVGuestName">Name of the hyper v guest.</param>
        /// <param name="clusterNodeAssetId">The cluster node asset id.</param>
        private void UpdateIdOfGuest(WindowsClusterLog windowsClusterLog, IDbContext dbContext, string hyperVGuestName, int clusterNodeAssetId)
        {
            if (string.IsNullOrEmpty(hyperVGuestName))
            {
                return;
            }

            // The guest name is resolved within the scanned node's asset. If no match is found,
            // HyperVGuestId stays unchanged.
            int? hyperVGuestId = this.hyperVGuestManager.GetHyperVGuestIdByName(hyperVGuestName, clusterNodeAssetId, dbContext);

            if (hyperVGuestId.HasValue)
            {
                windowsClusterLog.HyperVGuestId = hyperVGuestId.Value;
            }
        }

        /// <summary>
        /// Updates the Windows Cluster node source identifier.
        /// </summary>
        /// <param name="windowsClusterNode">The windows cluster node.</param>
        /// <param name="windowsClusterLog">The windows cluster log.</param>
        /// <param name="dbContext">The database context.</param>
        /// <param name="sourceName">Name of the source.</param>
        private void UpdateWindowsClusterLogSourceNodeId(
            WindowsClusterNode windowsClusterNode,
            WindowsClusterLog windowsClusterLog,
            IDbContext dbContext,
            string sourceName)
        {
            if (string.IsNullOrEmpty(sourceName))
            {
                return;
            }

            // The name is looked up only in the scanned node's domain. The id is set only when the
            // found asset is itself a stored cluster node.
            Asset asset = this.assetManager.GetAssetByAssetNameInDomain(sourceName, windowsClusterNode.Asset.Domain, dbContext);

            if (asset == null)
            {
                return;
            }

            WindowsClusterNode clusterNode = this.windowsClusterNodeManager.GetWindowsClusterNodeByAssetId(asset.Id, dbContext);

            if (clusterNode != null)
            {
                windowsClusterLog.WindowsClusterNodeSourceId = clusterNode.Id;
            }
        }

        /// <summary>
        /// Updates the Windows Cluster node destination identifier.
        /// </summary>
        /// <param name="windowsClusterNode">The windows cluster node.</param>
        /// <param name="windowsClusterLog">The windows cluster log.</param>
        /// <param name="dbContext">The database context.</param>
        /// <param name="destinationName">The destination name.</param>
        private void UpdateWindowsClusterLogDestinationNodeId(
            WindowsClusterNode windowsClusterNode,
            WindowsClusterLog windowsClusterLog,
            IDbContext dbContext,
            string destinationName)
        {
            if (string.IsNullOrEmpty(destinationName))
            {
                return;
            }

            // Same rule as for the source: same domain, and the asset must be a stored cluster
            // node. Otherwise the destination id is left unchanged.
            Asset asset = this.assetManager.GetAssetByAssetNameInDomain(destinationName, windowsClusterNode.Asset.Domain, dbContext);

            if (asset == null)
            {
                return;
            }

            WindowsClusterNode clusterNode = this.windowsClusterNodeManager.GetWindowsClusterNodeByAssetId(asset.Id, dbContext);

            if (clusterNode != null)
            {
                windowsClusterLog.WindowsClusterNodeDestinationId = clusterNode.Id;
            }
        }
    }
}
