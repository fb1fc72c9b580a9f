/*
 * Runs one Windows scan for the asset carried by a thread info object, using the collaborators
 * injected through the constructor. It first checks the asset limit on a short-lived connection,
 * then inside a try block resets the asset, loads wait times and credentials, applies exclusions,
 * and dispatches on the scan method to an event-log, performance-counter or normal scan before
 * applying recognition results. The finally block always does the bookkeeping for any asset that
 * got that far: it counts the scan, removes the asset from the shared process table, disposes
 * registry helpers, sends the asset to recognition and deletes its scan progress entry. It also
 * declares two IP Helper GetBestRoute imports.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using PrineMex.BaseClasses;
using PrineMex.Helper;
using PrineMex.Interfaces;
using PrineMex.Recognition;
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using PrineMex.IBL;
using PrineMex.IBL.PerformanceCounters;
using PrineMex.IBL.Recognition;
using PrineMex.IBL.WindowsCluster;
using PrineMex.IBL.HyperV;
using PrineMex.BL.Helper;

internal sealed partial class ComputerScanner :
    IComputerScanning
{
    /// <summary>
    /// Collaborators are set once in the constructor and are never null afterwards, so methods of
    /// this class use them without null checks.
    /// </summary>
    private readonly IScanConfig scanConfig;
    private readonly IDB database;
    private readonly IWmiScanningManager wmiScanning;
    private readonly IAssetUpdater monitorScanning;
    private readonly IAssetRadarManager assetRadarManager;
    private readonly IScannedAssetRecognitionManager assetRecognition;
    private readonly IRegistryScanning registryScanning;
    private readonly IAssetStatusWriter softwareScanning;
    private readonly IWarrantyScanning warrantyScanning;
    private readonly IAssetSaver fileScanner;
    private readonly IEventLogScanning eventLogScanning;
    private readonly IActiveDirectory activeDirectory;
    private readonly IPerformanceCountersManager performanceCounters;
    private readonly IWindowsClusterNodeManager clusterNodeManager;
    private readonly IExchangeManager exchangeManager;
    private readonly IScanProgress scanProgress;
    private readonly IWindowsClusterLogManager windowsClusterLogManager;
    private readonly IHyperVLogManager hyperVLogManager;
    private readonly IAssetManager assetManager;
    private readonly IHyperVGuestManager hyperVGuestManager;
    private readonly IScanHistory scanHistory;
    private readonly IProcessTableManager processTable;
    private readonly ILsFallBackListManager lsFallBackList;
    private readonly IHypervScanning hypervScanning;
    private readonly IDateTimeService dateTimeService;

    /// <summary>
    /// Each argument is checked in order and the first null throws ArgumentNullException naming
    /// that parameter; the recognition manager is checked last, so its null is reported only when
    /// all the others are present.
    /// </summary>
    public ComputerScanner(
        IScanConfig scanConfig,
        IDB db,
        IWmiScanningManager wmiScanningManager,
        IAssetUpdater monitorScanning,
        IRegistryScanning registryScanning,
        IAssetStatusWriter softwareScanning,
        IWarrantyScanning warrantyScanning,
        IAssetSaver fileScanning,
        IEventLogScanning eventLogScanning,
        IActiveDirectory activeDirectory,
        IPerformanceCountersManager performanceCountersManager,
        IExchangeManager exchangeManager,
        IScanProgress scanProgress,
        IWindowsClusterNodeManager windowsClusterNodeManager,
        IScannedAssetRecognitionManager scannedAssetRecognitionManager,
        IWindowsClusterLogManager windowsClusterLogManager,
        IHyperVLogManager hyperVLogManager,
        IAssetManager assetManager,
        IHyperVGuestManager hypervGuestManager,
        IScanHistory scanHistory,
        IProcessTableManager processTableManager,
        ILsFallBackListManager lsFallBackListManager,
        IHypervScanning hypervScanning,
        IDateTimeService dateTimeService)
    {
        this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        this.database = db ?? throw new ArgumentNullException(nameof(db));
        this.wmiScanning = wmiScanningManager ?? throw new ArgumentNullException(nameof(wmiScanningManager));
        this.monitorScanning = monitorScanning ?? throw new ArgumentNullException(nameof(monitorScanning));
        this.registryScanning = registryScanning ?? throw new ArgumentNullException(nameof(registryScanning));
        this.softwareScanning = softwareScanning ?? throw new ArgumentNullException(nameof(softwareScanning));
        this.warrantyScanning = warrantyScanning ?? throw new ArgumentNullException(nameof(warrantyScanning));
        this.fileScanner = fileScanning ?? throw new ArgumentNullException(nameof(fileScanning));
        this.eventLogScanning = eventLogScanning ?? throw new ArgumentNullException(nameof(eventLogScanning));
        this.activeDirectory = activeDirectory ?? throw new ArgumentNullException(nameof(activeDirectory));
        this.performanceCounters = performanceCountersManager ?? throw new ArgumentNullException(nameof(performanceCountersManager));
        this.clusterNodeManager = windowsClusterNodeManager ?? throw new ArgumentNullException(nameof(windowsClusterNodeManager));
        this.exchangeManager = exchangeManager ?? throw new ArgumentNullException(nameof(exchangeManager));
        this.scanProgress = scanProgress ?? throw new ArgumentNullException(nameof(scanProgress));
        this.windowsClusterLogManager = windowsClusterLogManager ?? throw new ArgumentNullException(nameof(windowsClusterLogManager));
        this.hyperVLogManager = hyperVLogManager ?? throw new ArgumentNullException(nameof(hyperVLogManager));
        this.assetManager = assetManager ?? throw new ArgumentNullException(nameof(assetManager));
        this.hyperVGuestManager = hypervGuestManager ?? throw new ArgumentNullException(nameof(hypervGuestManager));
        this.scanHistory = scanHistory ?? throw new ArgumentNullException(nameof(scanHistory));
        this.processTable = processTableManager ?? throw new ArgumentNullException(nameof(processTableManager));
        this.lsFallBackList = lsFallBackListManager ?? throw new ArgumentNullException(nameof(lsFallBackListManager));
        this.hypervScanning = hypervScanning ?? throw new ArgumentNullException(nameof(hypervScanning));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        this.assetRecognition = scannedAssetRecognitionManager ?? throw new ArgumentNullException(nameof(scannedAssetRecognitionManager));
    }

    public void ScanOneComputer(Threadinfo threadinfo)
    {
        // Invariant culture makes formatting and the ToLower calls in the cleanup below
        // independent of the machine locale; the setting stays on this thread after the method
        // returns.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        Asset asset = threadinfo.Asset;
        // A null asset leaves before the try block, so nothing is logged, counted or removed from
        // scan progress.
        if (asset == null)
        {
            return;
        }

        // This connection serves only the asset-limit check and is disposed before the scan opens
        // its own.
        using (IDbConnection connection = database.NewDbConnection(125, "ScanOneComputer", "C:\\TeamCity\\buildAgent\\work\\b3ba9e5f7c4c8471\\ComputerScanning.cs"))
        {
            database.OpenConn(connection);

            // This return happens before the try block, so the scan entry is deleted here and the
            // finally bookkeeping (processed count, process table, recognition) does not run for
            // this asset.
            if (scanConfig.IsOverAssetLimit(connection))
            {
                scanProgress.DeleteScan(asset.AssetUnique);
                return;
            }
        }

        try
        {
            // Resetting the type stops a type found by an earlier scan from surviving if this scan
            // fails before detecting one.
            asset.AssetType = AssetTypes.Unknown;
            Logging.LogSection(LogSection.AcquiringData, LogLevel.Informational, asset, "Starting Windows scan");
            Logging.LogSection(LogSection.ProductApplication, LogLevel.Informational, asset, "Starting Windows scan");
            // Wait-time rows are keyed by Name; a duplicate name makes ToDictionary throw, which
            // the catch below logs and the scan ends.
            asset.TblWaitTime = scanConfig.TsysWaitTime.GetData().ToDictionary((WaitTimeField tbl) => { return tbl.Name; }, (WaitTimeField tbl) => tbl);
            // An excluded asset returns here, but the finally block still runs, so it is counted,
            // removed from the process table and sent to recognition.
            if (CheckExclusions(asset))
            {
                return;
            }
            Logging.LogSection(LogSection.ProductApplication, LogLevel.Informational, asset, "Loading credentials");
            // Clearing first keeps credentials from an earlier scan of the same asset object from
            // being tried again; the log line lists only the WindowsSystem family.
            asset.Credentials.ClearAll();
            asset.Credentials.AddAll(scanConfig.CredentialManager.GetAllCredentialsForAsset(asset, asset.OldIpAddress, false));
            Logging.LogSection(LogSection.ProductApplication, LogLevel.Informational, asset, "Loaded credentials: " + string.Join(", ", asset.Credentials.Get(CredentialFamily.WindowsSystem)));
            // Later System.Management connections for this asset use these options, with a
            // one-minute timeout.
            asset.Options = new ConnectionOptions { Timeout = TimeSpan.FromMinutes(1.0) };
            // This connection stays open for the whole dispatch and is passed to whichever scan
            // path runs.
            using (IDbConnection connection = database.NewDbConnection(151, "ScanOneComputer", "C:\\TeamCity\\buildAgent\\work\\b3ba9e5f7c4c8471\\ComputerScanning.cs"))
            {
                database.OpenConn(connection);

                // Check if can still do event log scanning
                if (asset.ScanMethod == ScanMethod.OnlyEventLog &&
                    !IsAssetValidForEventLogOnly(asset, connection))
                {
                    // After the downgrade neither of the next two checks matches, so an asset that
                    // failed the event-log check falls through to DoNormalScan.
                    asset.ScanMethod = ScanMethod.ShareOnly;
                }

                if (asset.ScanMethod == ScanMethod.OnlyEventLog)
                {
                    DoEventLogScan(asset, connection);
                }
                else if (asset.ScanMethod == ScanMethod.PassiveMonitoring)
                {
                    DoPerformanceCountersScan(asset, connection);
                }
                else if (!DoNormalScan(asset, connection))
                {
                    // A false result from DoNormalScan skips ReplaceFieldsFromRecognition, yet the
                    // finally block still sends the asset to recognition.
                    return;
                }

                // Reached only after an event-log scan, a performance-counter scan or a successful
                // normal scan.
                assetRecognition.ReplaceFieldsFromRecognition(asset);
            }

            return;
        }
        catch (Exception ex)
        {
            // Thread aborts are not logged; on .NET Framework the runtime raises a
            // ThreadAbortException again at the end of the catch block, so the return does not
            // swallow it.
            if (!(ex is ThreadAbortException))
            {
                if (asset == null)
                {
                    // The inner exception's message is appended when there is one, otherwise an
                    // empty string.
                    Logging.Info(ex, "Uncaught error " + (ex.InnerException != null ? ex.InnerException.Message : "") + " ");
                }
                else
                {
                    Logging.Info(asset, ex, "Scan one computer - Uncaught error " + (ex.InnerException != null ? ex.InnerException.Message : "") + " ");
                }
            }
            return;
        }
        finally
        {
            Logging.LogSection(LogSection.AcquiringData, LogLevel.Informational, asset, "Ending Windows scan");
            try
            {
                // Counting comes first, so a failure in the later cleanup steps does not leave the
                // asset uncounted.
                scanConfig.IncrementTotalProcessed();
                // Fallback assets are left in the process table.
                if (!asset.FallBack)
                {
                    // The table is shared by concurrent scan threads, so removal happens under its
                    // lock object.
                    lock (processTable.LockProcessTable)
                    {
                        try
                        {
                            // Keys are lower-cased before lookup, so for example "PC01" and "pc01"
                            // refer to the same entry; passive-monitoring assets stay in the
                            // table, and a failure here is only logged at debug level so the rest
                            // of the cleanup continues.
                            if (asset.ScanMethod != ScanMethod.PassiveMonitoring && processTable.ProcessTable.ContainsKey(asset.AssetUnique.ToLower()))
                            {
                                processTable.ProcessTable.Remove(asset.AssetUnique.ToLower());
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.DBG(ex, "removing asset " + asset.AssetUnique + " from process table during scan one computer");
                        }
                    }
                }
                if (asset.OmsWMI != null && asset.OmsWMI.IsConnected)
                {
                    asset.OmsWMI.Options.Username = ".";
                }
                if (asset.OmsRegistry != null && asset.OmsRegistry.IsConnected)
                {
                    asset.OmsRegistry.Options.Username = ".";
                }
                if (asset.OmsVirtualization != null && asset.OmsVirtualization.IsConnected)
                {
                    asset.OmsVirtualization.Options.Username = ".";
                }
                // Each registry helper is disposed only if it was created during this scan.
                asset.Objregistry?.Dispose();
                asset.MboParamsEnumKey?.Dispose();
                asset.MboParamsMulti?.Dispose();
                asset.MboParamsBIN?.Dispose();
                asset.MboParamsEnumValues?.Dispose();
                asset.MboParamsExpanded?.Dispose();
                asset.MboParamsDword?.Dispose();
                asset.MboParamsQword?.Dispose();
                asset.MboParamsString?.Dispose();
                // Recognition is sent after disposal and before the scan progress entry is
                // deleted.
                assetRecognition.SendToRecognition(asset);
                scanProgress.DeleteScan(asset.AssetUnique);
            }
            catch (Exception e)
            {
                // An exception here skips the remaining cleanup steps after the failing one, but
                // the garbage collection call below still runs.
                Logging.DBG(e, "Error while ending thread");
            }
            // Placed outside the inner try so it runs even when the cleanup failed.
            Memory.ForceGarbageCollector(scanConfig);
        }
    }

    /// <summary>
    /// Imports GetBestRoute from the IP Helper API, which returns a Win32 error code (0 on
    /// success); SetLastError lets callers read Marshal.GetLastWin32Error. This overload writes
    /// into a caller-supplied buffer.
    /// </summary>
    [DllImport(dllName: "Iphlpapi", SetLastError = true)]
    internal static extern int GetBestRoute(UInt32 dest, UInt32 src, IntPtr rt);

    /// <summary>
    /// This overload marshals the chosen route directly into an IpForwardRow.
    /// </summary>
    [DllImport("Iphlpapi", SetLastError = true)]
    internal static extern int GetBestRoute(UInt32 dwDestAddr, UInt32 dwSourceAddr, out IpForwardRow pdwBestRoute);
}
