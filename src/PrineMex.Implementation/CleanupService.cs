/*
 * Runs an endless maintenance loop that prunes the inventory database. Each pass removes or
 * deactivates assets based on Active Directory state, age or scan source, deletes aged log and
 * history rows, trims update bookkeeping and recognition data, and can shrink the SQL Server log.
 * CleanUpActiveDirectory drives it: it reads this scan server's cached settings row once per pass,
 * starts AdUserCleanup on a second thread, then calls each private step that its setting enables.
 * At the end of a pass it joins that thread and sleeps until the 24-hour schedule is due again.
 * Most steps catch and log their own exceptions, so one failing step does not stop the rest. Asset
 * removal goes through DeleteAssetList, which clears rows in linked tables before the tblAssets
 * rows, and the memberAssets Hashtable is shared by the loop, the second thread and the
 * _activeDirectory calls.
 */
using EntityFramework.Toolkit;
using Ralvorix.Scanning;
using PrineMex.BL;
using PrineMex.DL.Repositories.Azure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.HyperV;
using PrineMex.IBL;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.HyperV;
using PrineMex.IBL.Recognition;
using PrineMex.IBL.WindowsCluster;
using PrineMex.IDL.Recognition;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex;
using PrineMex.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;

/// <summary>
/// Implements ICleanup. The only public entry points are CleanUpActiveDirectory, which never
/// returns, and DeleteAssetList, which both this class and its callers can use to remove a batch of
/// asset ids together with their linked rows.
/// </summary>
internal sealed class CleanupService : ICleanup
{
    /// <summary>
    /// Built once in the constructor, starting from the database clock with a 24-hour interval. The
    /// wait loop at the end of each pass asks it for the next due time.
    /// </summary>
    private readonly Schedule _schedule;
    /// <summary>
    /// Ticks of database time recorded when a pass finishes. The wait loop hands this value to
    /// _schedule.getNextSchedule; nothing else reads or writes it.
    /// </summary>
    private long _nextCleanupRun;
    private readonly IMemoryHelper _memoryHelper;
    private readonly IScanConfig _scanConfig;
    private readonly IDB _db;
    private readonly IActiveDirectory _activeDirectory;
    private readonly IWindowsClusterLogManager _windowsClusterLogManager;
    private readonly IHyperVLogManager _hyperVLogManager;
    private readonly IWindowsClusterManager _windowsClusterManager;
    private readonly IWindowsClusterNodeManager _windowsClusterNodeManager;
    private readonly IAssetManager _assetManager;
    private readonly IAssetCustomManager _assetCustomManager;
    private readonly IHyperVGuestManager _hyperVGuestManager;
    private readonly IAssetUserRelationManager _assetUserRelationManager;
    private readonly IAdUserManager _adUserManager;
    private readonly IAssetRadarManager _assetRadarManager;
    private readonly PrineMex.IDL.Toolkit.IDbContextFactory _dbContextFactory;
    private readonly IDateTimeService _dateTimeService;
    private readonly IDeviceFingerPrintRepository _deviceFingerPrintRepository;
    private readonly IDeviceRecognitionRepository _deviceRecognitionRepository;
    private readonly ISystemRecognitionQueueRepository _systemRecognitionQueueRepository;

    /// <summary>
    /// Every dependency is required: a null argument throws ArgumentNullException with the name
    /// given in the check. Nothing else is validated, so the constructor does no database work
    /// apart from reading the database clock for the schedule.
    /// </summary>
    public CleanupService(IMemoryHelper memoryHelper, IScanConfig scanConfig, IDB db,
        IActiveDirectory activeDirectory,
        IWindowsClusterLogManager windowsClusterLogManager,
        IHyperVLogManager hyperVLogManager,
        IWindowsClusterManager windowsClusterManager,
        IWindowsClusterNodeManager windowsClusterNodeManager,
        IAssetManager assetManager,
        IHyperVGuestManager hyperVGuestManager,
        IAssetUserRelationManager assetUserRelationManager,
        IAdUserManager adUserManager,
        IAssetRadarManager assetRadarManager,
        PrineMex.IDL.Toolkit.IDbContextFactory dbContextFactory,
        IDateTimeService dateTimeService,
        IAssetCustomManager assetCustomManager,
        IDeviceFingerPrintRepository deviceFingerPrintRepository,
        IDeviceRecognitionRepository deviceRecognitionRepository,
        ISystemRecognitionQueueRepository systemRecognitionQueueRepository)
    {
        _memoryHelper = memoryHelper ?? throw new ArgumentNullException("memoryHelper");
        _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
        _db = db ?? throw new ArgumentNullException("db");
        _activeDirectory = activeDirectory ?? throw new ArgumentNullException("activeDirectory");
        this._windowsClusterLogManager = windowsClusterLogManager ?? throw new ArgumentNullException("_windowsClusterLogManager");
        _hyperVLogManager = hyperVLogManager   ?? throw new ArgumentNullException("hyperVLogManager");
        _windowsClusterManager = windowsClusterManager ?? throw new ArgumentNullException("windowsClusterManager");
        _windowsClusterNodeManager = windowsClusterNodeManager ?? throw new ArgumentNullException("windowsClusterNodeManager");
        _assetManager = assetManager ?? throw new ArgumentNullException("assetManager");
        _hyperVGuestManager = hyperVGuestManager ?? throw new ArgumentNullException("hyperVGuestManager");
        this._assetUserRelationManager = assetUserRelationManager ?? throw new ArgumentNullException("assetUserRelationManager");
        this._adUserManager = adUserManager ?? throw new ArgumentNullException("adUserManager");
        _assetRadarManager = assetRadarManager ?? throw new ArgumentNullException("assetRadarManager");
        _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException("dbContextFactory");
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
        _assetCustomManager = assetCustomManager ?? throw new ArgumentNullException("assetCustomManager");
        this._deviceFingerPrintRepository = deviceFingerPrintRepository ?? throw new ArgumentNullException("deviceFingerPrintRepository");
        this._deviceRecognitionRepository = deviceRecognitionRepository ?? throw new ArgumentNullException("deviceRecognitionRepository");
        _systemRecognitionQueueRepository = systemRecognitionQueueRepository ?? throw new ArgumentNullException("systemRecognitionQueueRepository");
        // The interval is new TimeSpan(24, 0, 0).Ticks, which is 24 × 3,600 × 10,000,000 =
        // 864,000,000,000 ticks. The start point uses GetDatabaseDateTime, the same clock the wait
        // loop compares against, so both sides of that comparison share one time source.
        _schedule = Schedule.CreateSchedule(_dateTimeService.GetDatabaseDateTime().Ticks, 
            new TimeSpan(24, 0, 0).Ticks, 0, 0);
    }

    /// <summary>
    /// Blocks its calling thread forever. Each pass opens one connection, runs the enabled steps in
    /// a fixed order on it, waits for the second thread, forces a garbage collection, then polls
    /// every five minutes until the schedule says the next pass is due.
    /// </summary>
    public void CleanUpActiveDirectory()
    {
        // Reused across passes and cleared at the start of each one, so nothing added to it during
        // a pass carries into the next.
        var memberAssets = new Hashtable();
        ITsysASServersCachedRow tsysASServersCachedRow;

        while (true)
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Starting cleanup");
            try
            {
                memberAssets.Clear();
                // Seeding the key "workgroup" makes every ContainsKey(MyStrings.LCase(domain))
                // test in this class skip assets whose domain lower-cases to "workgroup", for
                // example "WORKGROUP". Such assets are never looked up in Active Directory by
                // these steps.
                memberAssets.Add("workgroup", string.Empty);

                // A single connection serves every step of the pass. It is disposed when this
                // using block ends, after thread.Join, or after the inner catch logs a failure.
                using (var dbConnection = _db.NewDbConnection())
                {
                    _db.OpenConn(dbConnection);
                    // The settings row is read once per pass, so a settings change takes effect on
                    // the next pass rather than partway through this one.
                    tsysASServersCachedRow = _scanConfig.TsysAsServersCache.ThisServer;
                    try
                    {
                        // AdUserCleanup gets _db and the shared memberAssets table but not
                        // dbConnection. It runs on its own thread while the steps below run on
                        // this one, and both sides can touch memberAssets at the same time.
                        var adUserCleanup = new AdUserCleanup(_db, tsysASServersCachedRow, _activeDirectory, _adUserManager, _assetUserRelationManager, memberAssets);
                        var thread = new Thread(adUserCleanup.Cleanup);
                        thread
                            .Start();

                        if (tsysASServersCachedRow.RMADCOMP)
                        {
                            // Assets whose computer account is not found in Active Directory are
                            // deleted here, before the refresh and deactivation steps below look
                            // at the same kinds of assets.
                            RemoveMachinesNotInAD(dbConnection, memberAssets);
                        }

                        if (tsysASServersCachedRow.REFRADCOMP)
                        {
                            RefreshAdComputersNotExistsInAd(dbConnection, memberAssets);
                        }

                        if (tsysASServersCachedRow.NAADCOMP)
                        {
                            NonActiveAdMachinesRemineInDb(dbConnection, memberAssets);
                        }

                        // Besides the NACOMP flag, this step needs a positive day count.
                        // NonActiveMachinesRemaineInDB rereads NACOMPDAYS from the cache itself
                        // rather than taking it as an argument.
                        if (tsysASServersCachedRow.NACOMP && tsysASServersCachedRow.NACOMPDAYS > 0)
                        {
                            NonActiveMachinesRemaineInDB(dbConnection);
                        }

                        if (tsysASServersCachedRow.RMDICOMP)
                        {
                            RemoveMachinesDisabledInAD(dbConnection, memberAssets);
                        }

                        if (tsysASServersCachedRow.NADICOMP)
                        {
                            NonActiveMachinesDisabledInAd(dbConnection, memberAssets);
                        }

                        if (tsysASServersCachedRow.DELHIST && tsysASServersCachedRow.DELHISTDAYS > 0)
                        {
                            RemoveOldHistory(tsysASServersCachedRow, dbConnection);
                        }

                        if (tsysASServersCachedRow.DELDEPLOYMENTLOGDAYS > 0)
                        {
                            DelDeplomentlogdays(tsysASServersCachedRow.DELDEPLOYMENTLOGDAYS, dbConnection);
                        }

                        if (tsysASServersCachedRow.DELSCCMCOMP && tsysASServersCachedRow.DelSccmDataDays > 0)
                        {
                            // This cutoff uses the UTC clock, while the other age-based steps use
                            // database time or a date condition built on the SQL side. For
                            // example, DelSccmDataDays = 30 gives UTC now minus 30 days.
                            DelSccmDataDays(dbConnection, _dateTimeService.GetUtcDateTime().AddDays(-tsysASServersCachedRow.DelSccmDataDays));
                        }

                        if (tsysASServersCachedRow.DELCOMP && tsysASServersCachedRow.DELCOMPDAYS > 0)
                        {
                            RemoveAssetsNotSeenForLong(dbConnection, tsysASServersCachedRow);
                        }

                        if (tsysASServersCachedRow.DELEVENTDAYS > 0)
                        {
                            DelEvenTDays(tsysASServersCachedRow.DELEVENTDAYS, dbConnection); ;
                        }

                        // Runs on every pass with no setting of its own. It comes after
                        // DelEvenTDays, so message rows left unreferenced by that event deletion
                        // are removed in the same pass.
                        RemoveNtlogMessages(dbConnection);

                        if (tsysASServersCachedRow.DELSYSLOGDAYS > 0)
                        {
                            DelSysLogDays(tsysASServersCachedRow.DELSYSLOGDAYS, dbConnection);
                        }

                        if (tsysASServersCachedRow.DELLOGONINFO > 0)
                        {
                            DelLogonInfo(tsysASServersCachedRow.DELLOGONINFO, dbConnection);
                        }

                        if (tsysASServersCachedRow.DELUptimeDays > 0)
                        {
                            DelUptimeDays(tsysASServersCachedRow.DELUptimeDays, dbConnection);
                        }

                        if (tsysASServersCachedRow.DelConfigurationLogDays > 0)
                        {
                            DelConfigurationLogDays(tsysASServersCachedRow.DelConfigurationLogDays, dbConnection);
                        }

                        if (tsysASServersCachedRow.DelLoginLogDays > 0)
                        {
                            DelLoginLogDays(tsysASServersCachedRow.DelLoginLogDays, dbConnection);
                        }

                        if (tsysASServersCachedRow.DelPerformanceCounterDays > 0)
                        {
                            DelPerformanceCounters(tsysASServersCachedRow.DelPerformanceCounterDays, _scanConfig.ThisServer, dbConnection);
                        }

                        if (tsysASServersCachedRow.DelWindowsClusterLogsDays > 0)
                        {
                            RemoveWindowsClusterLogs(tsysASServersCachedRow.DelWindowsClusterLogsDays, dbConnection);
                        }

                        if (tsysASServersCachedRow.DelHyperVLogsDays > 0)
                        {
                            RemoveHyperVLogs(tsysASServersCachedRow.DelHyperVLogsDays, dbConnection);
                        }

                        if (tsysASServersCachedRow.DelAssetRadarLogDays > 0)
                        {
                            DelAssetRadarLogsDays(tsysASServersCachedRow.DelAssetRadarLogDays, dbConnection);
                        }

                        // The all-device-types setting wins. The unknown-only variant runs only
                        // when the all-types flag is off or its day count is not positive, so at
                        // most one variant runs per pass.
                        if (tsysASServersCachedRow.NonActiveAssetRadarComp && tsysASServersCachedRow.NonActiveAssetRadarCompDays > 0)
                        {
                            NonActiveAssetRadarAssets(tsysASServersCachedRow.NonActiveAssetRadarCompDays, false, dbConnection);
                        }
                        else if (tsysASServersCachedRow.NonActiveAssetRadarCompUnknownOnly && tsysASServersCachedRow.NonActiveAssetRadarCompUnknownOnlyDays > 0)
                        {
                            NonActiveAssetRadarAssets(tsysASServersCachedRow.NonActiveAssetRadarCompUnknownOnlyDays, true, dbConnection);
                        }

                        // Same precedence as the non-active step above: a full Asset Radar delete,
                        // when enabled with positive days, replaces the unknown-only delete.
                        if (tsysASServersCachedRow.DelAssetRadarComp && tsysASServersCachedRow.DelAssetRadarDays > 0)
                        {
                            DelAssetRadarAssets(tsysASServersCachedRow.DelAssetRadarDays, false, dbConnection);
                        }
                        else if (tsysASServersCachedRow.DelAssetRadarCompUnknownOnly && tsysASServersCachedRow.DelAssetRadarCompUnknownOnlyDays > 0)
                        {
                            DelAssetRadarAssets(tsysASServersCachedRow.DelAssetRadarCompUnknownOnlyDays, true, dbConnection);
                        }

                        if (_scanConfig.IsSqlServer)
                        {
                            // Runs only on SQL Server, and only after the retention deletes above
                            // have run in this pass.
                            Shrinklog(dbConnection);
                        }

                        // These steps have no enabling flag here. CleanupScanHistory decides from
                        // ScanHistoryDays inside itself whether to delete anything.
                        CleanupScanHistory(tsysASServersCachedRow, dbConnection);
                        CleanupNotificationsChecked(dbConnection);
                        CleanupScheduleEventChecks(dbConnection);
                        CleanupNotifications(dbConnection);
                        CleanupOldUpdates(dbConnection);
                        CleanupOldAsServerLinks(dbConnection);
                        CleanUpoldUpdateHistory(dbConnection);

                        // This call and DelSccmDataDays and DelAssetRadarLogsDays have no catch of
                        // their own. Their exceptions reach the catch below, which means the
                        // statements after them in the block do not run.
                        RemoveOldAndUnlinkedRecognitionData();
                        // Keeps the pass open until AdUserCleanup.Cleanup returns, so the
                        // completion log, the garbage collection and the wait loop all follow the
                        // second thread's work.
                        thread.Join();
                    }
                    catch (Exception ex)
                    {
                        // Catches failures from the steps and from starting the thread. The outer
                        // catch below covers opening the connection and reading the settings row.
                        Logging.Info(ex, "CLEANUP ");
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Info(ex, "CLEANUP");
            }

            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Finishing cleanup operations");

            // Forced once per pass, after the connection and the per-step data tables have been
            // disposed.
            _memoryHelper.ForceGarbageCollector();

            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup complete");

            // The finish time is recorded from the database clock, and the loop below measures
            // from it.
            _nextCleanupRun = _dateTimeService.GetDatabaseDateTime().Ticks;
            long nextSchedule;
            do
            {
                // 300000 ms is five minutes. The loop leaves once the schedule value computed from
                // _nextCleanupRun is earlier than the current database time. For example, if the
                // pass ended at 02:10 and getNextSchedule returns a value 24 hours later, checks
                // at five-minute steps keep sleeping until the database clock passes that value.
                // Each check takes at least one sleep first.
                Thread.Sleep(300000);
                nextSchedule = _schedule.getNextSchedule(_nextCleanupRun);
            } while (nextSchedule >= _dateTimeService.GetDatabaseDateTime().Ticks);
        }
    }

    /// <summary>
    /// Runs the same age-and-link cleanup on the three recognition repositories in turn:
    /// fingerprints, device recognitions, then queue items.
    /// </summary>
    private void RemoveOldAndUnlinkedRecognitionData()
    {
        RemoveOldAndUnlinked("fingerprints", _deviceFingerPrintRepository);
        RemoveOldAndUnlinked("device recognitions", _deviceRecognitionRepository);
        RemoveOldAndUnlinked("queue items", _systemRecognitionQueueRepository);
    }

    /// <summary>
    /// Works for any repository implementing ICanRemoveOldAndUnlinked. The cutoff is the database
    /// time minus 14 days. The repository returns how many rows it removed, and a line is logged
    /// only when that count is positive, so a quiet pass logs nothing.
    /// </summary>
    private void RemoveOldAndUnlinked(string itemType, ICanRemoveOldAndUnlinked repository)
    {
        var deleteCount = repository.RemoveOldAndUnlinked(_dateTimeService.GetDatabaseDateTime().AddDays(-14));
        if (deleteCount > 0)
        {
            Logging.LogSection(LogSection.DeviceRecognition, LogLevel.DEBUG,
                $"Deleting {deleteCount} old & unlinked {itemType} from DB");
        }
    }

    /// <summary>
    /// A positive days value removes cluster log rows older than that many days; -1 removes them
    /// all; any other value removes nothing. SaveChanges runs on the same context afterwards in
    /// every case, and any exception is logged and swallowed.
    /// </summary>
    private void RemoveWindowsClusterLogs(int days, IDbConnection conn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup Windows cluster logs.");
            using (var dbContext = _dbContextFactory.Create(conn))
            {
                if (days > 0)
                {
                    _windowsClusterLogManager.RemoveOlderThanAndSave(days, dbContext);
                }
                else if (days == -1)
                {
                    _windowsClusterLogManager.RemoveAllAndSave(dbContext);
                }
                dbContext.SaveChanges();
            }
        }
        catch (Exception e)
        {
            Logging.Info(e, "Cleanup Windows cluster logs.");
        }
    }

    /// <summary>
    /// Same contract as RemoveWindowsClusterLogs, applied to _hyperVLogManager: positive days
    /// removes older rows, -1 removes all, and SaveChanges follows on the one context.
    /// </summary>
    private void RemoveHyperVLogs(int days, IDbConnection conn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup Hyper-V logs.");
            using (var dbContext = _dbContextFactory.Create(conn))
            {
                if (days > 0)
                {
                    _hyperVLogManager.RemoveOlderThanAndSave(days, dbContext);
                }
                else if (days == -1)
                {
                    _hyperVLogManager.RemoveAllAndSave(dbContext);
                }
                dbContext.SaveChanges();
            }
        }
        catch (Exception e)
        {
            Logging.Info(e, "Cleanup Hyper-V logs.");
        }
    }

    private void CleanupScheduleEventChecks(IDbConnection dbconn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup Checked events");
            // Fixed 14-day retention with no setting. Rows of htbleventinfochecks are deleted by
            // EventCheckID when datechanged is older than the date expression
            // GetCurrentDateCondition builds for -14. The JoinTable on htblscheduleinfo by InfoID
            // is passed to ExecuteDelete along with the condition.
            _db.ExecuteDelete("htbleventinfochecks", "EventCheckID", "datechanged < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-14), dbconn,
                new JoinTable("htblscheduleinfo", "InfoID")
            );
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP CHECKED EVENTS");
        }
    }

    private void CleanupNotifications(IDbConnection dbconn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup old notifications");
            // An offset of 0 compares against the current date expression, so only notifications
            // whose ExpirationDate has already passed are deleted.
            _db.ExecuteNonQuery(dbconn, "DELETE FROM tblNotification WHERE ExpirationDate < " + _scanConfig.SqlRepository.GetCurrentDateCondition(0));
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP NOTIFICATIONS");
        }
    }

    private void CleanupNotificationsChecked(IDbConnection dbconn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup Checked notifications");
            // Also a fixed 14-day retention: checked-notification rows are matched by their date
            // column and deleted by checkid, with htblhistory joined on histid.
            _db.ExecuteDelete("htblnotificationschecked", "checkid", "date < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-14), dbconn,
                new JoinTable("htblhistory", "histid")
            );
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP CHECKED NOTIFICATIONS");
        }
    }

    private void CleanupScanHistory(ITsysASServersCachedRow tsysASServersCachedRow, IDbConnection dbconn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup Scan history");
            // ScanHistoryDays selects the behaviour: for example, 30 deletes scans older than 30
            // days, -1 empties tblScanHistory, and 0 or any other value leaves the table alone.
            var days = tsysASServersCachedRow.ScanHistoryDays;
            if (days > 0)
            {
                _db.ExecuteDelete("tblScanHistory", "ScanHistoryId", "ScanDate < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-tsysASServersCachedRow.ScanHistoryDays), dbconn);
            }
            else if (days == -1)
            {
                _db.ExecuteNonQuery(dbconn, "DELETE FROM tblScanHistory");
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP SCANHISTORY");
        }
    }

    /// <summary>
    /// Deletes tsysAutoUpdate rows whose version is at or below the lowest version any scan server
    /// reports. Rows whose Version does not parse are never deleted. If no server version parses,
    /// the method returns before touching the table.
    /// </summary>
    private void CleanupOldUpdates(IDbConnection dbconn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup old updates");
            var forceVersion = GetMinRunningAsVersion(dbconn);
            if (forceVersion == null)
            {
                return;
            }

            var needDeletes = new List<string>();
            using (var dt = _db.ExecuteDataset(dbconn, "SELECT [Version] FROM tsysAutoUpdate"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // The comparison uses System.Version, not string order. For example, with a
                    // minimum of 5.2, a row "5.10.1" parses as 5.10.1 and is kept, because 5.10 is
                    // greater than 5.2, while "5.1" is deleted.
                    if (Version.TryParse(dr[0].ToString(), out var rowVersion) && rowVersion <= forceVersion)
                    {
                        needDeletes.Add(dr[0].ToString());
                    }
                }
            }

            var del = string.Join(",", needDeletes);
            // Builds a quoted list such as ('5.0','5.1') from "5.0,5.1". When no version matched,
            // the list becomes ('') and only rows whose Version is an empty string would match.
            del = "('" + del.Replace(",", "','") + "')";
            _db.ExecuteNonQuery(dbconn, "DELETE FROM tsysAutoUpdate WHERE [Version] IN " + del);
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP OLD UPDATES");
        }
    }

    /// <summary>
    /// Removes tsysAsServerAutoUpdate rows for scan servers whose parsed version is above the
    /// lowest running version. For example, with servers A at 5.3 and B at 5.2, the minimum is 5.2
    /// and A's rows are deleted. Returns early if there is no parsable version or no such server.
    /// </summary>
    private void CleanupOldAsServerLinks(IDbConnection dbconn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup old update links to AsServer");
            var forceVersion = GetMinRunningAsVersion(dbconn);
            if (forceVersion == null)
            {
                return;
            }

            var lowerServers = GetServersWithLowerVersion(forceVersion, dbconn);
            if (lowerServers == null)
            {
                return;
            }

            var scanServers = lowerServers.ToList();
            if (scanServers.Count == 0)
            {
                return;
            }

            // Names and parameters pair by index: servers A and C become @ScanServer0 and
            // @ScanServer1, and the IN list is built from those names so the server names travel
            // as parameter values.
            var parameterNames = scanServers.Select((server, index) => "@ScanServer" + index).ToList();
            var parameters = scanServers.Select((server, index) => (IDbDataParameter)_db.NewDBParameter(parameterNames[index], server)).ToArray();
            _db.ExecuteNonQuery(dbconn, "DELETE FROM tsysAsServerAutoUpdate WHERE [ScanServer] IN (" + string.Join(",", parameterNames) + ")", parameters);
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP OLD UPDATE LINKS TO ASSERVER");
        }
    }

    /// <summary>
    /// Returns the smallest version that parses among all tsysASServers rows. Unparsable rows are
    /// skipped, and the result is null when the table is empty or nothing parses.
    /// </summary>
    private Version GetMinRunningAsVersion(IDbConnection dbConn)
    {
        Version minVersion = null;
        using (var dt = _db.ExecuteDataset(dbConn, "SELECT [Version] FROM tsysASServers"))
        {
            foreach (DataRow dr in dt.Rows)
            {
                if (Version.TryParse(dr[0].ToString(), out var rowVersion))
                {
                    if (minVersion == null || rowVersion < minVersion)
                    {
                        minVersion = rowVersion;
                    }
                }
            }
        }

        return minVersion;
    }

    /// <summary>
    /// Returns the names of servers whose parsed version is strictly greater than the given one. A
    /// server exactly at that version is not returned, and a null version yields null instead of an
    /// empty list.
    /// </summary>
    private IEnumerable<string> GetServersWithLowerVersion(Version version, IDbConnection connection)
    {
        if (version == null)
        {
            return null;
        }

        var serverVersions = new Dictionary<string, Version>();
        using (var dt = _db.ExecuteDataset(connection, "SELECT [Servername], [Version] FROM tsysASServers"))
        {
            foreach (DataRow dr in dt.Rows)
            {
                if (Version.TryParse(dr[1].ToString(), out var rowVersion))
                {
                    // Dictionary.Add throws on a repeated server name. That exception leaves this
                    // method, and CleanupOldAsServerLinks logs it.
                    serverVersions.Add(dr[0].ToString(), rowVersion);
                }
            }
        }

        return serverVersions
            .Where(serverVersion => serverVersion.Value > version)
            .Select(serverVersion => serverVersion.Key)
            .ToList();
    }

    private void CleanUpoldUpdateHistory(IDbConnection dbconn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup old update history for this scanserver");
            // Keeps the 10 rows with the highest Id for this scan server and deletes the rest of
            // that server's history. Rows of other servers are untouched. The CTE-with-TOP form is
            // SQL Server syntax.
            string querystring = @"WITH scope AS
                                                           (
                                                              SELECT TOP 10 Id
                                                              FROM tsysAutoUpdateHistory
                                                              WHERE ScanServer = @scanServer
                                                              ORDER BY Id desc
                                                           )
                                                           DELETE
                                                           FROM tsysAutoUpdateHistory
                                                           WHERE ScanServer = @scanServer
                                                           AND Id NOT IN (SELECT Id FROM scope)";
            var dbparam = _db.NewDBParameter("@scanServer", _scanConfig.ThisServer);
            _db.ExecuteNonQuery(dbconn, querystring, dbparam);
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP OLD UPDATE HISTORY");
        }
    }

    /// <summary>
    /// Shrinks the log files of the current SQL Server database, but only when the
    /// DoNotShrinkLogFiles setting is off and the database uses the simple recovery model. Failures
    /// are logged and swallowed.
    /// </summary>
    private void Shrinklog(IDbConnection dbconn)
    {
        if (_scanConfig.TsysConfig.Config.DoNotShrinkLogFiles)
        {
            return;
        }

        Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup SQL Server");
        try
        {
            var isSimpleModel = false;
            // 'recovery model
            using (var dtDbinfo = _db.ExecuteDataset(dbconn, "SELECT name, databasepropertyex (name,'Recovery') AS rc FROM master..sysdatabases WHERE name = db_name()"))
            {
                foreach (DataRow dr in dtDbinfo.Rows)
                {
                    if (MyStrings.LCase(dr["rc"].ToString()) == "simple")
                    {
                        isSimpleModel = true;
                    }
                }
            }

            if (!isSimpleModel)
            {
                // 'only do shrink if in simple model !!!
                return;
            }

            // Under the simple recovery model, a CHECKPOINT lets SQL Server truncate the inactive
            // part of the log. Running it first gives SHRINKFILE space to release.
            _db.ExecuteNonQuery("checkpoint");
            using (var dt = _db.ExecuteDataset(dbconn, "SELECT Name FROM sysfiles WHERE name LIKE '%LOG%'"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Shrinks each file whose name contains LOG toward a target size of 50 (DBCC
                    // SHRINKFILE takes megabytes). These two statements use the ExecuteNonQuery
                    // overload without dbconn.
                    _db.ExecuteNonQuery("DBCC SHRINKFILE (" + dr["Name"] + ",50)");
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP SHRINK");
        }
    }

    private void DelLoginLogDays(int delloginlogdays, IDbConnection dbconn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup Delloginlogdays");
            // Deletes tblLoginLog rows whose Date is older than the given number of days, keyed by
            // LogID. For example, 90 passes -90 to GetCurrentDateCondition.
            _db.ExecuteDelete("tblLoginLog", "LogID", "Date < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-delloginlogdays), dbconn);
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP DelLoginLogDays ");
        }
    }

    private void DelPerformanceCounters(int delperfcountersdays, string scanserver, IDbConnection dbconn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup performance counters");
            // Limited to rows whose asset's Scanserver is this server and whose asset has
            // PreventCleanup 0 or NULL, so other servers' counters and protected assets are kept.
            // Single quotes in the server name are doubled inside the literal.
            _db.ExecuteDelete("tblPerformanceCountersScan", "Id", "tblAssets.Scanserver='" + scanserver?.Replace("'", "''") + "' AND tblPerformanceCountersScan.ScanDateTime < (" + _scanConfig.SqlRepository.GetCurrentDateCondition(-delperfcountersdays) + ") AND (tblAssetCustom.PreventCleanup = 0 OR tblAssetCustom.PreventCleanup IS NULL)", dbconn,
                new JoinTable("tblAssets", "AssetId", "AssetID"),
                new JoinTable("tblAssetCustom", "AssetId", "AssetID")
            );
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP performance counters");
        }
    }

    private void DelConfigurationLogDays(int deldays, IDbConnection dbconn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup DelConfigurationLogDays");
            // Same age rule as the other retention steps, applied to tblConfigLog by its Date
            // column and deleted by LogID.
            _db.ExecuteDelete("tblConfigLog", "LogID", "Date < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-deldays), dbconn);
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP DelConfigurationLogDays ");
        }
    }

    private void DelUptimeDays(int deluptimedays, IDbConnection dbconn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup DELUptimeDays");
            // Uptime rows are aged by EventTime and deleted by UptimeID.
            _db.ExecuteDelete("tblUptime", "UptimeID", "EventTime < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-deluptimedays), dbconn);
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP DELUptimeDays ");
        }
    }

    private void DelLogonInfo(int dellogoninfo, IDbConnection dbconn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup DELLOGONINFO");
            // Logon rows in tblCPlogoninfo are aged by logontime and deleted by ID.
            _db.ExecuteDelete("tblCPlogoninfo", "ID", "logontime < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-dellogoninfo), dbconn);
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP DELLOGONINFO ");
        }
    }

    private void DelSysLogDays(int DELSYSLOGDAYS, IDbConnection dbconn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup DELSYSLOGDAYS");
            // Rows of tsyserrors are aged by their added column and deleted by Errorid.
            _db.ExecuteDelete("tsyserrors", "Errorid", "added < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-DELSYSLOGDAYS), dbconn);
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP DELSYSLOGDAYS ");
        }
    }

    /// <summary>
    /// Deletes tblNtlogMessage rows that no event log, cluster log or Hyper-V log row refers to, in
    /// batches of up to 100 ids. It runs only while GetNumberOfServers reports exactly one server.
    /// </summary>
    private void RemoveNtlogMessages(IDbConnection dbconn)
    {
        try
        {
            if (_scanConfig.SqlRepository.GetNumberOfServers(_db, dbconn) != 1)
            {
                // 'more than 1 scanserver online ... we cannot safely remove these entries
                return;
            }

            const string SQL = @"SELECT tblNtlogMessage.MessageID 
                            FROM tblNtlogMessage 
                            LEFT OUTER JOIN tblNtlog ON tblNtlogMessage.MessageID = tblNtlog.MessageID 
                            LEFT OUTER JOIN tblWindowsClusterLog ON tblNtlogMessage.MessageID = tblWindowsClusterLog.EventMessageId   
                            LEFT OUTER JOIN tblHyperVLog ON tblNtlogMessage.MessageID = tblHyperVLog.EventMessageId      
                            WHERE (tblNtlog.MessageID IS NULL AND tblWindowsClusterLog.EventMessageId IS NULL AND tblHyperVLog.EventMessageId IS NULL)";

            using (var dt = _db.ExecuteDataset(dbconn, SQL))
            {
                var index = 0;
                while (index < dt.Rows.Count)
                {
                    var prm = new List<IDbDataParameter>();
                    var delSql = string.Empty;

                    var startindex = index;

                    // The parameter numbering restarts for each batch. For example, with 250 ids
                    // the batches cover rows 0–99, 100–199 and 200–249, each bound as @p0 upward,
                    // so no statement carries more than 100 parameters.
                    for (; index < startindex + 100 && index < dt.Rows.Count; index++)
                    {
                        prm.Add(_db.NewDBParameter("@p" + (index - startindex), dt.Rows[index]["MessageID"]));
                        delSql += ", @p" + (index - startindex);
                    }

                    // delSql starts with ", @p0, @p1". Trim(',') removes the leading comma,
                    // leaving " @p0, @p1" for the IN list.
                    delSql = delSql.Trim(',');
                    delSql = "DELETE FROM tblNtlogMessage WHERE MessageID IN (" + delSql + ")";
                    _db.ExecuteNonQuery(dbconn, delSql, prm.ToArray());
                    // After every batch, the shared NTLogMessageTable in _scanConfig is emptied
                    // while holding LockNTLogMessageTable, the lock object the config exposes for
                    // that table.
                    lock (_scanConfig.LockNTLogMessageTable)
                    {
                        _scanConfig.NTLogMessageTable.Clear();
                    }

                    // Pauses 100 ms between batches, so a large set of ids is deleted as a series
                    // of small statements spread over time.
                    Thread.Sleep(100);
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP tblntlogmessage ");
        }
    }

    private void DelEvenTDays(int DELEVENTDAYS, IDbConnection dbconn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup DELEVENTDAYS");
            try
            {
                // Deletes tblntlog rows older than the given days, except those whose message is
                // also referenced by tblWindowsClusterLog or tblHyperVLog. Those events stay as
                // long as the cluster and Hyper-V logs still use their messages.
                _db.ExecuteDelete("tblntlog", "EventlogID", 
                    "timegenerated < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-DELEVENTDAYS) + " AND EventLogId NOT IN (" + @"
                SELECT EventlogID FROM tblNtlog LEFT OUTER JOIN tblNtlogMessage ON tblNtlogMessage.MessageID = tblNtlog.MessageID
                INNER JOIN tblWindowsClusterLog ON tblWindowsClusterLog.EventMessageId = tblNtlogMessage.MessageID)" + @"
                AND EventLogId NOT IN (" + @"
                SELECT EventlogID FROM tblNtlog LEFT OUTER JOIN tblNtlogMessage ON tblNtlogMessage.MessageID = tblNtlog.MessageID 
                INNER JOIN tblHyperVLog ON tblHyperVLog.EventMessageId = tblNtlogMessage.MessageID)", dbconn);
            }
            catch (Exception ex)
            {
                Logging.Info(ex, "DELEVENTDAYS");
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP DELEVENTDAYS ");
        }
    }

    private void DelDeplomentlogdays(int DELDEPLOYMENTLOGDAYS, IDbConnection dbconn)
    {
        try
        {
            try
            {
                // Package log rows are aged by Added and deleted by PackageLogID. The inner catch
                // logs a package-log-specific message; the outer one only catches what escapes it.
                _db.ExecuteDelete("tsysPackageLogs", "PackageLogID", "Added < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-DELDEPLOYMENTLOGDAYS), dbconn);
            }
            catch (Exception ex)
            {
                Logging.Info(ex, "Error deleting packagelog during remove old event logs");
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP DELDEPLOYMENTLOGDAYS");
        }
    }

    /// <summary>
    /// Deletes assets that none of the three last-seen dates has touched within DELCOMPDAYS. The
    /// selected ids go in pages through DeleteAssetList on one shared context, and a failing page
    /// is logged while the next page still runs.
    /// </summary>
    private void RemoveAssetsNotSeenForLong(IDbConnection dbconn, ITsysASServersCachedRow tsysASServersCachedRow)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG,
                "Cleanup DELCOMP");
            // The cutoff is computed in C# from database time and bound as @DATE. For example,
            // DELCOMPDAYS = 60 matches assets whose Lastseen, LastActiveScan and LastIPScan are
            // all NULL or earlier than now minus 60 days.
            var scanDate = _dateTimeService.GetDatabaseDateTime().AddDays(-tsysASServersCachedRow.DELCOMPDAYS);
            var dateparam = _db.NewDBParameter("@DATE", scanDate);
            // The inner join on tblAssetCustom leaves out assets without a custom row. An asset
            // qualifies by having a tblAirWatchDevice or tblChromeOs row or type {0}. Otherwise
            // its AssetUnique must not match the 8-4-4-4-12 dash pattern of 36 characters and it
            // must have one of types {1}–{3}, an Intune, Azure resource group or AWS row, or an
            // ipAddress. PreventCleanup must be off in every case.
            const string assetIdsQuery = @"SELECT tblAssets.AssetID FROM tblAssets 
                        INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
                        LEFT OUTER JOIN tblAirWatchDevice ON tblAirWatchDevice.AssetId = tblAssets.AssetID
                        LEFT OUTER JOIN tblIntuneDevice ON tblIntuneDevice.AssetId = tblAssets.AssetID
                        LEFT OUTER JOIN tblAzureResourceGroup ON tblAzureResourceGroup.AssetId = tblAssets.AssetID
                        LEFT OUTER JOIN tblAWSContainer ON tblAWSContainer.AssetId = tblAssets.AssetID
                        LEFT OUTER JOIN tblAWSInstance ON tblAWSInstance.AssetId = tblAssets.AssetID
                        LEFT OUTER JOIN tblChromeOs ON tblChromeOs.AssetId = tblAssets.AssetID
                        WHERE 
                        (
                            tblAirWatchDevice.AirWatchDeviceId IS NOT NULL OR tblChromeOs.ChromeOsId IS NOT NULL OR tblAssets.AssetType = {0} OR
                            (
                                (tblAssets.AssetUnique NOT LIKE '________-____-____-____-____________') AND 
                                (
                                    tblAssets.AssetType IN ({1}, {2}, {3}) OR
                                    tblIntuneDevice.Id IS NOT NULL OR 
                                    tblAzureResourceGroup.Id IS NOT NULL OR 
                                    tblAWSContainer.AWSContainerId IS NOT NULL OR 
                                    tblAWSInstance.AWSInstanceId IS NOT NULL OR 
                                    tblAssets.ipAddress IS NOT NULL
                                )
                            )
                        )
                        AND (tblAssets.Lastseen IS NULL OR tblAssets.Lastseen < @DATE)
                        AND (tblAssets.LastActiveScan IS NULL OR tblAssets.LastActiveScan < @DATE)
                        AND (tblAssets.LastIPScan IS NULL OR tblAssets.LastIPScan < @DATE)
                        AND (tblAssetCustom.PreventCleanup=0 or tblAssetCustom.PreventCleanup IS NULL)
                        ORDER BY tblAssets.AssetID";

            // Fills the placeholders in order: {0} = 92, {1} = 71, {2} = 72, {3} = 70.
            var sql = string.Format(assetIdsQuery,
                92,
                71,
                72,
                70);

            using (var dt = _db.ExecuteDataset(dbconn, sql, dateparam))
            {
                if (dt.Rows.Count == 0)
                {
                    return;
                }

                var assetIds = dt.AsEnumerable().Select(a => Utils.FixDbNullInt(a.Field<int>("AssetID"))).ToList();

                using (var assetDbContext = _dbContextFactory.Create(dbconn))
                {
                    // Pages come from Slice with 100, and each page goes to DeleteAssetList with
                    // its own try, so an error in one page does not stop the others.
                    foreach (var page in assetIds.Slice(100))
                    {
                        try
                        {
                            DeleteAssetList(dbconn, assetDbContext, page.ToList());
                        }
                        catch (Exception ex)
                        {
                            Logging.Info(
                                ex, "DELCOMP");
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP DELCOMP ");
        }
    }

    /// <summary>
    /// The order matters: VMware, Azure, Intune, AWS and Chrome OS rows, cluster and Hyper-V data,
    /// and AirWatch rows are removed before the tblAssets rows. Azure virtual machines go before
    /// resource groups, because a group is deleted only when no virtual machine still points at it.
    /// Fingerprints are handled just before RemoveAssets.
    /// </summary>
    public void DeleteAssetList(IDbConnection dbconn, IDbContext dbContext, List<int> validAssetIds)
    {
        DeleteVmwareGuests(dbconn, validAssetIds);
        DeleteVmwareEsxiNodes(dbconn, validAssetIds);
        DeleteVmwareVcenters(dbconn, validAssetIds);
        RemoveAzureVirtualMachines(dbconn, validAssetIds);
        RemoveAzureResourceGroup(dbconn, validAssetIds);
        RemoveIntuneAssets(dbconn, validAssetIds);
        RemoveAwsInstance(dbconn, validAssetIds);
        RemoveAwsContainer(dbconn, validAssetIds);
        RemoveChromeOs(dbconn, validAssetIds);
        DeleteLogsByAssetId(validAssetIds, dbContext);
        RemoveAirWatchAssets(dbconn, validAssetIds);
        // Must run before RemoveAssets, because GetAssetIdsByMacAddress reads Mac from the
        // tblAssets rows of these ids. Once those rows are deleted, their addresses could no
        // longer be found.
        DeleteFingerPrints(dbconn, validAssetIds);
        RemoveAssets(dbconn, validAssetIds);
    }

    private void RemoveAirWatchAssets(IDbConnection dbconn, List<int> assetIds)
    {
        // For each AirWatch device of the given assets, deletes both the device row and its
        // tblAssets row. The user and group sweeps below are not limited to these assets.
        var selectSql = "SELECT AirWatchDeviceId AS AirWatchDeviceId, AssetID AS AssetId FROM tblAirWatchDevice WHERE AssetID IN(" + string.Join(",", assetIds) + ")";
        using (var dt = _db.ExecuteDataset(dbconn, selectSql))
        {
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var airWatchDeviceId = dr["AirWatchDeviceId"];
                    var airWatchDeviceAssetId = dr["AssetId"];

                    Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete AirWatch Device with AirWatchDeviceId {airWatchDeviceId} (AssetId {airWatchDeviceAssetId})");

                    _db.ExecuteDelete("tblAirWatchDevice", "AirWatchDeviceId", $"AirWatchDeviceId = {airWatchDeviceId}", dbconn);
                    _db.ExecuteDelete("tblAssets", "AssetID", $"AssetID={airWatchDeviceAssetId}", dbconn);
                }
            }
        }

        // Removes every AirWatch user no device refers to. The IS NOT NULL filter matters: a NULL
        // in a NOT IN list makes the condition unknown for every row, and the query would then
        // select nothing.
        using (var userIdsDataTable = _db.ExecuteDataset(dbconn, @"SELECT AirWatchUserId
                                            FROM tblAirWatchUser
                                            WHERE 
                                            AirWatchUserId NOT IN (SELECT tblAirWatchDevice.AirWatchUserId 
                                            FROM tblAirWatchDevice Where tblAirWatchDevice.AirWatchUserId IS NOT NULL)"))
        {
            if (userIdsDataTable.Rows.Count > 0)
            {
                foreach (DataRow userIds in userIdsDataTable.Rows)
                {
                    var airWatchUserId = userIds["AirWatchUserId"];

                    Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete unlinked AirWatch User with AirWatchUserId {airWatchUserId}");

                    _db.ExecuteDelete("tblAirWatchUser", "AirWatchUserId", $"AirWatchUserId = {airWatchUserId}", dbconn);
                }
            }
        }

        // A group is removed only when it is missing from both the device list and the user list.
        // So a group still used only by users, or only by devices, is kept.
        using (var organizationGroups = _db.ExecuteDataset(dbconn, @"SELECT AirWatchOrganizationGroupId
                                                        FROM tblAirWatchOrganizationGroup
                                                        WHERE 
                                                        AirWatchOrganizationGroupId NOT IN 
                                                        (SELECT tblAirWatchDevice.AirWatchOrganizationGroupId 
                                                        FROM tblAirWatchDevice Where tblAirWatchDevice.AirWatchOrganizationGroupId IS NOT NULL)
                                                        AND AirWatchOrganizationGroupId NOT IN 
                                                        (SELECT tblAirWatchUser.AirWatchOrganizationGroupId 
                                                        FROM tblAirWatchUser Where tblAirWatchUser.AirWatchOrganizationGroupId IS NOT NULL)"))
        {
            if (organizationGroups.Rows.Count <= 0)
            {
                return;
            }

            foreach (DataRow organizationGroup in organizationGroups.Rows)
            {
                var airWatchOrganizationGroupId = organizationGroup["AirWatchOrganizationGroupId"];

                Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete unlinked AirWatch Organization Group with AirWatchOrganizationGroupId {airWatchOrganizationGroupId}");
                _db.ExecuteDelete("tblAirWatchOrganizationGroup", "AirWatchOrganizationGroupId", $"AirWatchOrganizationGroupId = {airWatchOrganizationGroupId}", dbconn);
            }
        }
    }

    /// <summary>
    /// Builds pairs of guest asset id (Key) and Hyper-V guest id (Value) for guests among the given
    /// assets. The steps then clear cluster logs, Hyper-V logs, cluster node links and clusters
    /// left without asset-linked nodes. The guest and asset records go last.
    /// </summary>
    private void DeleteLogsByAssetId(List<int> assetIds, IDbContext dbContext)
    {
        List<KeyValuePair<int, int>> keyValuePairs = _hyperVGuestManager.GetHyperVGuestByGuestAssetId(assetIds, dbContext).Select(o => new KeyValuePair<int, int>(o.AssetId, o.Id)).ToList();
        
        RemoveAndCleanupWindowsClusterLogsForAssets(assetIds, keyValuePairs, dbContext);
        RemoveAndCleanupHyperVLogForAssets(assetIds, keyValuePairs, dbContext);
        RemoveWindowsClusterNodesForAssets(assetIds, dbContext);
        CleanupWindowsClustersWithoutNodes(dbContext);
        CleanupHyperVForGuestsWithNoAssetRecord(keyValuePairs, dbContext);
    }

    private void RemoveOldHistory(ITsysASServersCachedRow tsysASServersCachedRow, IDbConnection dbconn)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup DELHIST");
            // Every table listed here is pruned with the same key column Trackercode and age
            // column lastchanged. A table added to the list must have both columns.
            var historyTables = new List<string>
            {
                "tblAutorunhist", "tblBaseBoardhist", "tblBatteryhist", "tblBIOShist", "tblBootConfigurationhist", "tblBushist",
                "tblCDROMDrivehist", "tblCodecFilehist", "tblCOMApplicationhist", "tblComponentCategoryhist", "tblComputersystemhist",
                "tblComputerSystemProducthist", "tblDCOMApplicationhist", "tblDesktopMonitorhist", "tblDiskPartitionhist",
                "tblDisplayConfigurationhist", "tblDisplayControllerConfigurationhist", "tblFloppyhist", "tblGroupshist",
                "tblIDEControllerhist", "tblIEActiveXhist", "tblIEBarshist", "tblIEBHOhist", "tblIEExtensionshist",
                "tblInfraredDevicehist", "tblKeyboardhist", "tblNetworkClienthist", "tblNetworkhist", "tblOnBoardDevicehist",
                "tblOperatingsystemhist", "tblOSRecoveryConfigurationhist", "tblPageFilehist", "tblParallelPorthist",
                "tblPCMCIAControllerhist", "tblPhysicalMemoryArrayhist", "tblPhysicalMemoryhist", "tblPointingDevicehist",
                "tblPortableBatteryhist", "tblPortConnectorhist", "tblPOTSModemhist", "tblPrintershist", "tblPROCESSORhist",
                "tblQuickFixEngineeringhist", "tblScsicontrollerhist", "tblSerialPorthist", "tblShareshist", "tblSoftwareHist",
                "tblSoundDevicehist", "tblSystemEnclosurehist", "tblTapeDrivehist", "tblUSBControllerhist", "tblUsersInGrouphist",
                "tblVideoControllerhist", "tblmonitorhist"
            };

            foreach (var historyTable in historyTables)
            {
                // Each table has its own try, so a failure on one history table is logged with its
                // name and the remaining tables are still pruned.
                try
                {
                    _db.ExecuteDelete(historyTable, "Trackercode", "lastchanged < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-tsysASServersCachedRow.DELHISTDAYS), dbconn);
                }
                catch (Exception ex)
                {
                    Logging.Info(ex, "Error in DELHIST for table " + historyTable);
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP DELHIST ");
        }
    }

    /// <summary>
    /// Marks assets of types -1, 11 or 13 that are active (State 1) and not protected as non-active
    /// (state 2) when their computer account is disabled in Active Directory. Assets in domains
    /// present in memberAssets are skipped.
    /// </summary>
    private void NonActiveMachinesDisabledInAd(IDbConnection dbconn, Hashtable memberAssets)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup NADICOMP");
            using (var dt = _db.ExecuteDataset(dbconn, @"SELECT        tblAssets.AssetName, tblAssets.Domain, tblAssets.AssetID
                        FROM            tblAssets INNER JOIN
                                                 tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID
                        WHERE        (tblAssets.Assettype IN ( -1, 11, 13 ) AND (tblAssetCustom.State = 1) AND (tblAssetCustom.PreventCleanup = 0 OR
                                                 tblAssetCustom.PreventCleanup IS NULL))"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (memberAssets.ContainsKey(MyStrings.LCase(dr["domain"].ToString())))
                    {
                        continue;
                    }

                    // Computer accounts are looked up as AssetName plus "$", the form Active
                    // Directory gives to machine account names. For example, asset PC01 is checked
                    // as PC01$.
                    if (!_activeDirectory.ObjectDisabledInAD(dr["AssetName"] + "$", dr["domain"].ToString(), memberAssets))
                    {
                        continue;
                    }

                    try
                    {
                        using (var adapter = _db.NewDbDataAdapter())
                        {
                            adapter.SelectCommand = _db.NewDbCommand("SELECT * FROM tblassetcustom WHERE AssetID=@AssetID", dbconn);
                            _db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", dr["AssetID"]);
                            using (var assetCustomTable = new DataTable())
                            {
                                adapter.Fill(assetCustomTable);
                                // When no tblAssetCustom row exists, a new one is added with state
                                // 2. The select above inner-joins that table, so this branch is
                                // reached only if the row disappeared between the two queries. An
                                // existing row is changed only while its state is 1 or lower.
                                if (assetCustomTable.Rows.Count == 0)
                                {
                                    try
                                    {
                                        var newRow = assetCustomTable.NewRow();
                                        newRow["AssetID"] = dr["AssetID"];
                                        newRow["state"] = 2;
                                        assetCustomTable.Rows.Add(newRow);
                                        TableUpdater.UpdateTable(adapter, "NADICOMP", assetCustomTable, dbconn);
                                        Logging.DBG(dr["AssetName"] + " set to non-active by AD computer cleanup (disabled in AD) (new assetcustom row)");
                                    }
                                    catch (Exception ex)
                                    {
                                        Logging.Info(ex, "NADICOMP");
                                    }
                                }
                                else if (Convert.ToInt32(assetCustomTable.Rows[0]["state"]) <= 1)
                                {
                                    try
                                    {
                                        assetCustomTable.Rows[0].BeginEdit();
                                        assetCustomTable.Rows[0]["state"] = 2;
                                        assetCustomTable.Rows[0].EndEdit();
                                        TableUpdater.UpdateTable(adapter, "NADICOMP", assetCustomTable, dbconn);
                                        Logging.DBG(dr["AssetName"] + " set to non-active AD computer cleanup (disabled in AD)");
                                    }
                                    catch (Exception ex)
                                    {
                                        Logging.Info(ex, "NADICOMP");
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Info(ex, "NADICOMP");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP NADICOMP.");
        }
    }

    /// <summary>
    /// Fully deletes unprotected assets of type -1 whose computer account is disabled in Active
    /// Directory. Each asset gets its own context and its own DeleteAssetList call, so one failure
    /// is logged and the loop goes on.
    /// </summary>
    private void RemoveMachinesDisabledInAD(IDbConnection dbconn, Hashtable memberAssets)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup RMDICOMP");
            using (var dt = _db.ExecuteDataset(dbconn, @"SELECT a.AssetName, a.Domain, a.AssetID FROM tblAssets AS a INNER JOIN tblAssetCustom AS c ON a.AssetID = c.AssetID 
                                                                WHERE (a.Assettype = - 1) AND (c.PreventCleanup = 0 OR c.PreventCleanup IS NULL)"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (!memberAssets.ContainsKey(MyStrings.LCase(dr["domain"].ToString())) &&
                        _activeDirectory.ObjectDisabledInAD($"{dr["AssetName"]}$", dr["domain"].ToString(), memberAssets))
                    {
                        try
                        {
                            var assetId = Utils.FixDbNullInt(dr["AssetID"]);
                            using (var dbContext = _dbContextFactory.Create(dbconn))
                            {
                                DeleteAssetList(dbconn, dbContext, new List<int> { assetId });
                            }

                            Logging.DBG($"Asset {dr["domain"]}\\{dr["AssetName"]} (ID {assetId}) removed permanently by AD computer cleanup (disabled in AD)");
                        }
                        catch (Exception ex)
                        {
                            Logging.Info(ex, "RMDICOMP");
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP RMDICOMP.");
        }
    }

    /// <summary>
    /// Marks active, unprotected assets as non-active (state 2) when all three last-seen dates are
    /// NULL or older than NACOMPDAYS. Only assets with a tblChromeOs row or an AssetUnique outside
    /// the 8-4-4-4-12 pattern are included.
    /// </summary>
    private void NonActiveMachinesRemaineInDB(IDbConnection dbconn)
    {
        var days = _scanConfig.TsysAsServersCache.ThisServer.NACOMPDAYS;
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup NACOMP");
            // The same date condition is generated three times, once per last-seen column. An
            // asset is picked only when every one of the three dates is missing or past the
            // cutoff.
            var sql = @"SELECT tblAssets.AssetID, tblAssets.AssetName 
                        FROM tblAssets INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID
                        LEFT OUTER JOIN tblChromeOs ON tblChromeOs.AssetId = tblAssets.AssetID
                        WHERE (tblChromeOs.ChromeOsId IS NOT NULL OR tblAssets.AssetUnique NOT LIKE '________-____-____-____-____________') AND state = 1 AND 
                          (PreventCleanup = 0 OR PreventCleanup is null) AND 
                         ((tblAssets.Lastseen IS NULL OR tblAssets.Lastseen < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-days) + @") 
                        AND (tblAssets.LastActiveScan IS NULL OR tblAssets.LastActiveScan < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-days) + @") 
                        AND (tblAssets.LastIPScan IS NULL OR tblAssets.LastIPScan < " + _scanConfig.SqlRepository.GetCurrentDateCondition(-days) + "))";

            using (var adapter = _db.NewDbDataAdapter())
            using (var dt = new DataTable())
            {
                adapter.SelectCommand = _db.NewDbCommand(sql, dbconn);
                dt.Reset();
                adapter.Fill(dt);
                foreach (DataRow dr in dt.Rows)
                {
                    using (var assetCustomAdapter = _db.NewDbDataAdapter())
                    using (var assetCustomTable = new DataTable())
                    {
                        try
                        {
                            assetCustomAdapter.SelectCommand = _db.NewDbCommand("SELECT * FROM tblassetcustom WHERE AssetID =@AssetID", dbconn, _db.NewDBParameter("@AssetID", dr["AssetID"]));
                            assetCustomAdapter.Fill(assetCustomTable);
                            // The state test for an existing row compares text ordinally with "1":
                            // "0" and "1" pass, "2" does not, and "10" also does not pass because
                            // it sorts after "1". The empty-table branch inserts a fresh row with
                            // state 2.
                            if (assetCustomTable.Rows.Count == 0)
                            {
                                try
                                {
                                    var newRow = assetCustomTable.NewRow();
                                    newRow["AssetID"] = dr["AssetID"];
                                    newRow["state"] = 2;
                                    assetCustomTable.Rows.Add(newRow);
                                    TableUpdater.UpdateTable(assetCustomAdapter, "NACOMP", assetCustomTable, dbconn);
                                    Logging.DBG(dr["AssetName"] + " set to non-active by AD computer cleanup (not seen in x days) (new assetcustom row)");
                                }
                                catch (Exception ex)
                                {
                                    Logging.Info(ex, "NACOMP");
                                }
                            }
                            else if (string.CompareOrdinal(assetCustomTable.Rows[0]["state"].ToString(), "1") <= 0)
                            {
                                try
                                {
                                    assetCustomTable.Rows[0].BeginEdit();
                                    assetCustomTable.Rows[0]["state"] = 2;
                                    assetCustomTable.Rows[0].EndEdit();
                                    TableUpdater.UpdateTable(assetCustomAdapter, "NACOMP", assetCustomTable, dbconn);
                                    Logging.DBG(dr["AssetName"] + " set to non-active by AD computer cleanup (not seen in x days)");
                                }
                                catch (Exception ex)
                                {
                                    Logging.Info(ex, "NACOMP");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors while loading or saving one asset's custom row are logged at
                            // debug level, and the loop moves on to the next asset.
                            Logging.DBG(ex, "Error during inactivate unused machines: NACOMP");
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP NACOMP ");
        }
    }

    /// <summary>
    /// Marks active, unprotected assets of type -1 as non-active (state 2) when their computer
    /// account does not exist in Active Directory. Only Domainrole values 1, 3, 4, 5 count, plus
    /// assets with no tblComputersystem row, which the left join turns into NULL.
    /// </summary>
    private void NonActiveAdMachinesRemineInDb(IDbConnection dbconn, Hashtable memberAssets)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup NAADCOMP");
            using (var dt = _db.ExecuteDataset(dbconn, @"SELECT        tblAssets.AssetID, tblAssets.Domain, tblAssets.AssetName
                                FROM            tblAssets INNER JOIN
                                                         tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID LEFT OUTER JOIN
                                                         tblComputersystem ON tblAssets.AssetID = tblComputersystem.AssetID
                                WHERE        (tblComputersystem.Domainrole = 1 OR
                                                         tblComputersystem.Domainrole = 3 OR
                                                         tblComputersystem.Domainrole = 4 OR
                                                         tblComputersystem.Domainrole = 5 OR
                                                         tblComputersystem.Domainrole IS NULL) AND (tblAssets.Assettype = - 1) 
                                            AND (tblAssetCustom.PreventCleanup = 0 or tblAssetCustom.PreventCleanup is null) AND (tblAssetCustom.State = 1)"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (memberAssets.ContainsKey(MyStrings.LCase(dr["domain"].ToString())))
                    {
                        continue;
                    }

                    // Existence is checked with the "$"-suffixed machine name. Assets found in the
                    // directory are left as they are.
                    if (_activeDirectory.ObjectExistsInAD(dr["AssetName"] + "$", dr["domain"].ToString(), memberAssets))
                    {
                        continue;
                    }

                    try
                    {
                        using (var adapter = _db.NewDbDataAdapter())
                        {
                            adapter.SelectCommand = _db.NewDbCommand("select * from tblassetcustom where AssetID=@AssetID", dbconn);
                            _db.AddParameterWithValue(adapter.SelectCommand, "@AssetID", dr["AssetID"]);
                            using (var assetCustomTable = new DataTable())
                            {
                                adapter.Fill(assetCustomTable);
                                if (assetCustomTable.Rows.Count == 0)
                                {
                                    try
                                    {
                                        var newRow = assetCustomTable.NewRow();
                                        newRow["AssetID"] = dr["AssetID"];
                                        newRow["state"] = 2;
                                        assetCustomTable.Rows.Add(newRow);
                                        TableUpdater.UpdateTable(adapter, "NAADCOMP", assetCustomTable, dbconn);
                                        Logging.DBG(dr["AssetName"] + " set to non-active by AD computer cleanup (does not exist in AD) (new assetcustom row)");
                                    }
                                    catch (Exception ex)
                                    {
                                        Logging.Info(ex, "NAADCOMP");
                                    }
                                }
                                else if (Convert.ToInt32(assetCustomTable.Rows[0]["state"]) <= 1)
                                {
                                    try
                                    {
                                        assetCustomTable.Rows[0].BeginEdit();
                                        assetCustomTable.Rows[0]["state"] = 2;
                                        assetCustomTable.Rows[0].EndEdit();
                                        TableUpdater.UpdateTable(adapter, "NAADCOMP", assetCustomTable, dbconn);
                                        Logging.DBG(dr["AssetName"] + " set to non-active AD computer cleanup (does not exist in AD)");
                                    }
                                    catch (Exception ex)
                                    {
                                        Logging.Info(ex, "NAADCOMP");
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Info(ex, "NAADCOMP");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP NAADCOMP ");
        }
    }

    /// <summary>
    /// For each tblADComputers row whose lower-cased domain is not in memberAssets, passes name,
    /// domain, asset id, the shared table and this connection to ComputerLookup. What the refresh
    /// changes is up to _activeDirectory.
    /// </summary>
    private void RefreshAdComputersNotExistsInAd(IDbConnection dbconn, Hashtable memberAssets)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup REFRADCOMP");
            using (var dt = _db.ExecuteDataset(dbconn, "SELECT tblADComputers.AssetID, tblAssets.Domain, tblAssets.Assetname, tblAssets.AssetUnique FROM  tblADComputers INNER JOIN tblAssets ON tblADComputers.AssetID = tblAssets.AssetID"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (!memberAssets.ContainsKey(MyStrings.LCase(dr["domain"].ToString())))
                    {
                        _activeDirectory.ComputerLookup(dr["Assetname"].ToString(), dr["Domain"].ToString(), dr["AssetId"].ToString(), memberAssets, dbconn);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP REFRADCOMP ");
        }
    }

    /// <summary>
    /// Deletes unprotected assets of type -1 with Domainrole NULL or 1, 3, 4, 5 when their computer
    /// account is not in Active Directory. Unlike RMDICOMP, this issues one direct DELETE on
    /// tblAssets per asset instead of calling DeleteAssetList.
    /// </summary>
    private void RemoveMachinesNotInAD(IDbConnection dbconn, Hashtable memberAssets)
    {
        try
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup RMADCOMP");
            using (var dt = _db.ExecuteDataset(dbconn, @"SELECT a.AssetID, a.Domain, a.AssetName
                                  FROM tblAssets AS a LEFT OUTER JOIN
                                       tblComputersystem AS s ON a.AssetID = s.AssetID INNER JOIN
                                       tblAssetCustom AS c ON a.AssetID = c.AssetID
                                  WHERE (s.Domainrole IS NULL OR s.Domainrole IN(1, 3, 4, 5)) AND (a.Assettype = - 1) AND (c.PreventCleanup = 0 OR c.PreventCleanup IS NULL)"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (memberAssets.ContainsKey(MyStrings.LCase(dr["domain"].ToString())))
                    {
                        continue;
                    }

                    if (_activeDirectory.ObjectExistsInAD(dr["AssetName"] + "$", dr["domain"].ToString(), memberAssets))
                    {
                        continue;
                    }

                    try
                    {
                        _db.ExecuteNonQuery(dbconn, "DELETE FROM tblAssets WHERE AssetID = @AssetID", _db.NewDBParameter("@AssetID", dr["AssetID"]));
                        Logging.DBG(dr["domain"] + "\\" + dr["AssetName"] + " permanently removed by AD computer cleanup (does not exist in AD)");
                    }
                    catch (Exception ex)
                    {
                        Logging.Info(ex, "RMADCOMP");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "CLEANUP RMADCOMP ");
        }
    }

    /// <summary>
    /// Removes tblSccmAsset rows not scanned since maximumScanDate and, where possible, their
    /// assets. The left joins include SCCM rows with no asset, since AssetUnique and the dates are
    /// then NULL. The asset side must also be stale and unprotected.
    /// </summary>
    private void DelSccmDataDays(IDbConnection dbconn, DateTime maximumScanDate)
    {
        const string sql =
            @"SELECT sa.SccmAssetId, a.AssetID, a.ScannedBy FROM tblSccmAsset sa 
                                LEFT OUTER JOIN tblAssets a ON sa.AssetId = a.AssetID 
                                LEFT OUTER JOIN tblAssetCustom ac ON a.AssetID = ac.AssetID 
                                WHERE (a.AssetUnique IS NULL OR a.AssetUnique NOT LIKE '________-____-____-____-____________' )
                                AND (a.Lastseen IS NULL OR a.Lastseen < @DATE) 
                                AND (a.LastActiveScan IS NULL OR a.LastActiveScan < @DATE) 
                                AND (ac.PreventCleanup IS NULL OR ac.PreventCleanup = 0)
                                AND (sa.LastScanDate IS NULL OR sa.LastScanDate < @DATE)";

        using (var dataTable = _db.ExecuteDataset(dbconn, sql, _db.NewDBParameter("@DATE", maximumScanDate)))
        {
            List<int> deleteAssetIds = new List<int>();

            if (dataTable.Rows.Count < 1)
            {
                return;
            }
            foreach (DataRow dataRow in dataTable.Rows)
            {
                int sccmAssetId = Utils.FixDbNullInt(dataRow["SccmAssetId"]);
                int assetID = Utils.FixDbNullInt(dataRow["AssetID"]);
                Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete SCCM asset with Id {sccmAssetId}{(assetID == 0 ? string.Empty : $" (AssetId {assetID})")}");
                // Each SCCM row is deleted on its own, right away, whether or not its asset is
                // deleted afterwards.
                _db.ExecuteNonQuery(dbconn,
                    "DELETE FROM tblSccmAsset WHERE SccmAssetId = " + sccmAssetId);

                if (assetID > 0)
                {
                    var scannedBy = (ScannedBy)Utils.FixDbNullInt(dataRow["ScannedBy"]);
                    // Assets are queued for full deletion only if the Remote flag is not set in
                    // ScannedBy. For example, an asset whose ScannedBy includes Remote keeps its
                    // tblAssets row and loses only the SCCM link. An AssetID of 0 is never queued.
                    if ((scannedBy & ScannedBy.Remote) != ScannedBy.Remote)
                    {
                        deleteAssetIds.Add(assetID);
                    }
                }
            }
            if (deleteAssetIds.Count < 1)
            {
                return;
            }
            using (var dbContext = _dbContextFactory.Create(dbconn))
            {
                // Deletes the queued assets in pages from Slice with 100 on one shared context.
                // Each page has its own try and logs under DelSccmDataDays.
                foreach (var page in deleteAssetIds.Slice(100))
                {
                    try
                    {
                        DeleteAssetList(dbconn, dbContext, page.ToList());
                    }
                    catch (Exception ex)
                    {
                        Logging.Info(ex, "DelSccmDataDays");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets Asset Radar assets not seen since now minus days to NonActive and saves. With
    /// unknownOnly, only Unknown and NetworkDevice types are requested; otherwise an empty type
    /// list is passed, the mode the log line calls all device types.
    /// </summary>
    private void NonActiveAssetRadarAssets(int days, bool unknownOnly, IDbConnection dbconn)
    {
        try
        {
            var cleanupTime = _dateTimeService.GetDatabaseDateTime().AddDays(-days);

            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup Asset Radar: set to non-active (" + (unknownOnly ? "unknown or network devices only" : "all device types") + ").");
            using (var dbContext = _dbContextFactory.Create(dbconn))
            {
                List<AssetTypes> assetTypes = unknownOnly ? new List<AssetTypes> { AssetTypes.Unknown, AssetTypes.NetworkDevice } : new List<AssetTypes>();
                var assetRadarAssetsNot = _assetManager.GetAssetRadarAssetsNotLastSeen(cleanupTime, assetTypes, dbContext);
                if (assetRadarAssetsNot.Count > 0)
                {
                    var nonActiveAssetsIds = assetRadarAssetsNot.Select(a => a.Id).ToList();

                    _assetCustomManager.SetAssetCustomState(nonActiveAssetsIds, AssetCustomStateEnum.NonActive, dbContext);
                    dbContext.SaveChanges();

                    Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Asset(s) with the following AssetId(s) set to non-active by Asset Radar cleanup: " + string.Join(", ", nonActiveAssetsIds) + ".");
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "Error during cleanup Asset Radar: set to non-active.");
        }
    }

    /// <summary>
    /// Same selection as NonActiveAssetRadarAssets, but the assets are removed through
    /// _assetManager.Remove. SaveChanges then runs once for the whole set, and the deleted ids are
    /// logged.
    /// </summary>
    private void DelAssetRadarAssets(int days, bool unknownOnly, IDbConnection dbconn)
    {
        try
        {
            var cleanupTime = _dateTimeService.GetDatabaseDateTime().AddDays(-days);

            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup Asset Radar (" + (unknownOnly ? "unknown or network devices only" : "all device types") + ").");
            using (var dbContext = _dbContextFactory.Create(dbconn))
            {
                List<AssetTypes> assetTypes = unknownOnly ? new List<AssetTypes> { AssetTypes.Unknown, AssetTypes.NetworkDevice } : new List<AssetTypes>();
                var assetRadarAssetsNot = _assetManager.GetAssetRadarAssetsNotLastSeen(cleanupTime, assetTypes, dbContext);
                if (assetRadarAssetsNot.Count > 0)
                {
                    var assetIds = assetRadarAssetsNot.Select(a => a.Id).ToList();

                    _assetManager.Remove(assetIds, dbContext);
                    dbContext.SaveChanges();

                    Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Deleted Asset Radar asset(s) with AssetId(s): " + string.Join(", ", assetIds) + ".");
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "Error during cleanup Asset Radar");
        }
    }

    private void RemoveAwsContainer(IDbConnection dbconn, List<int> assetIds)
    {
        // Column order in the select matters: ItemArray[0] is the container id used for the
        // delete, and ItemArray[1] is the asset id, used only in the log line.
        var selectSql = "SELECT AWSContainerId, AssetID FROM tblAWSContainer WHERE AssetID IN(" + string.Join(",", assetIds) + ")";
        using (var dt = _db.ExecuteDataset(dbconn, selectSql))
        {
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var awsContainerId = dr.ItemArray[0];

                    Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete AWS Container with Id {awsContainerId} (AssetId {dr.ItemArray[1]})");

                    _db.ExecuteNonQuery(dbconn, "DELETE FROM tblAWSContainer WHERE AWSContainerId=" + awsContainerId);
                }
            }
        }
    }

    private void RemoveAwsInstance(IDbConnection dbconn, List<int> assetIds)
    {
        // Follows the RemoveAwsContainer pattern: select the AWS instance rows for the given
        // assets, then delete each by AWSInstanceId.
        var selectSql = "SELECT AWSInstanceId, AssetID FROM tblAWSInstance WHERE AssetID IN(" + string.Join(",", assetIds) + ")";
        using (var dt = _db.ExecuteDataset(dbconn, selectSql))
        {
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var awsInstanceId = dr.ItemArray[0];

                    Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete AWS Instance with Id {awsInstanceId} (AssetId {dr.ItemArray[1]})");

                    _db.ExecuteNonQuery(dbconn, "DELETE FROM tblAWSInstance WHERE AWSInstanceId = " + awsInstanceId);
                }
            }
        }
    }

    private void RemoveChromeOs(IDbConnection dbconn, List<int> assetIds)
    {
        // Follows the same pattern for tblChromeOs. Only the Chrome OS row is deleted here; the
        // tblAssets row is left to RemoveAssets.
        var selectSql = "SELECT ChromeOsId, AssetID FROM tblChromeOs WHERE AssetID IN(" + string.Join(",", assetIds) + ")";
        using (var dt = _db.ExecuteDataset(dbconn, selectSql))
        {
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var chromeOsId = dr.ItemArray[0];

                    Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete Chrome OS device with Id {chromeOsId} (AssetId {dr.ItemArray[1]})");
                    _db.ExecuteNonQuery(dbconn, "DELETE FROM tblChromeOs WHERE ChromeOsId = " + chromeOsId);
                }
            }
        }
    }

    /// <summary>
    /// First removes logs for the Windows cluster nodes that belong to the given assets. It then
    /// runs the per-guest cluster log cleanup for every Hyper-V guest pair from
    /// DeleteLogsByAssetId.
    /// </summary>
    private void RemoveAndCleanupWindowsClusterLogsForAssets(List<int> validAssetIds, IEnumerable<KeyValuePair<int, int>> hyperVGuestIdAndHostAssetId, IDbContext dbContext)
    {
        Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete Windows Cluster Logs (excepted Hyper-V Guests)");
        List<int> validWindowsClusterNodeIds = _windowsClusterNodeManager.GetWindowsClusterNodeIdsByAssetIds(validAssetIds, dbContext);
        _windowsClusterLogManager.RemoveAndCleanupWindowsClusterLogsForWindowsClusterNodeIds(validWindowsClusterNodeIds, dbContext);

        foreach (KeyValuePair<int, int> keyValuePair in hyperVGuestIdAndHostAssetId)
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete Windows Cluster Log with HyperVGuestID {keyValuePair.Value} (AssetId {keyValuePair.Key})");
            _windowsClusterLogManager.CleanupWindowsClusterLogForHyperVGuestId(keyValuePair.Value, dbContext);
        }
    }

    private void RemoveAndCleanupHyperVLogForAssets(List<int> validAssetIds, IEnumerable<KeyValuePair<int, int>> hyperVGuestIdAndHostAssetId, IDbContext dbContext)
    {
        Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Delete Hyper-V Logs (excepted Hyper-V Guests)");
        // Removes Hyper-V logs by asset id. It then calls the per-guest cleanup for each guest id
        // (Value) in the pairs.
        _hyperVLogManager.RemoveAndCleanupHyperVLogForAssetIds(validAssetIds, dbContext);

        foreach (KeyValuePair<int, int> keyValuePair in hyperVGuestIdAndHostAssetId)
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete Hyper-V Log with HyperVGuestID {keyValuePair.Value} (AssetId {keyValuePair.Key})");
            _hyperVLogManager.CleanupHyperVLogForHyperVGuestId(keyValuePair.Value, dbContext);
        }
    }

    /// <summary>
    /// Delegates aging to _assetRadarManager.CleanOlderDevices with the day count and a fresh
    /// context. No SaveChanges is issued here.
    /// </summary>
    private void DelAssetRadarLogsDays(int days, IDbConnection conn)
    {
        using (var dbContext = _dbContextFactory.Create(conn))
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Cleanup Asset Radar Logs");
            _assetRadarManager.CleanOlderDevices(days, dbContext);
        }
    }
    
    /// <summary>
    /// Re-reads the rows still in tblAssets for the given ids, since earlier steps in
    /// DeleteAssetList may already have removed some, such as AirWatch assets. Each delete has its
    /// own try, and a failure is logged at debug level without stopping the loop.
    /// </summary>
    private void RemoveAssets(IDbConnection dbconn, List<int> assetIds)
    {
        var selectSql = "SELECT AssetID, AssetName, Assettype FROM tblAssets WHERE AssetID IN(" + string.Join(",", assetIds) + ")";
        using (var dt = _db.ExecuteDataset(dbconn, selectSql))
        {
            if (dt.Rows.Count <= 0)
            {
                return;
            }

            foreach (DataRow dr in dt.Rows)
            {
                var assetId = Utils.FixDbNullInt(dr["AssetID"]);
                var assetName = Utils.FixDbNull<string>(dr["AssetName"]);
                var assetType = (AssetTypes)Utils.FixDbNullInt(dr["Assettype"]);
                try
                {
                    Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG,
                        $"Delete asset '{assetName}' (Type {assetType}) with Id {assetId}");
                    _db.ExecuteNonQuery(dbconn,
                        $"DELETE FROM tblAssets WHERE AssetID = {assetId}");
                }
                catch (Exception ex)
                {
                    Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Error deleting asset '{assetName}' (Type {assetType}) with Id {assetId}: {ex.Message}");
                }
            }
        }
    }

    /// <summary>
    /// Deletes every tblDeviceFingerPrint row whose MacAddress belongs only to the assets being
    /// removed. Each address is deleted on its own, and a failure is logged at debug level.
    /// </summary>
    private void DeleteFingerPrints(IDbConnection dbconn, List<int> assetIds)
    {
        var assetIdsByMacAddress = GetAssetIdsByMacAddress(dbconn, assetIds);

        var macAddressesFingerPrintRemove = GetMacAddressesFingerPrintRemove(dbconn, assetIdsByMacAddress);

        foreach (var macAddress in macAddressesFingerPrintRemove)
        {
            try
            {
                Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG,
                    "Delete fingerprints with mac address '" + macAddress + "'");

                var dbParameter = _db.NewDBParameter("@p1", macAddress);

                _db.ExecuteNonQuery(dbconn, "DELETE FROM tblDeviceFingerPrint WHERE MacAddress = @p1", dbParameter);
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG,
                    "Error deleting fingerprints with mac address '" + macAddress + "': " + ex.Message);
            }
        }
    }

    /// <summary>
    /// Collects each asset's primary Mac from tblAssets and its extra addresses from
    /// tblAssetMacAddress, with duplicates removed by UNION. The result is a lookup from address to
    /// the ids of the given assets holding it.
    /// </summary>
    private ILookup<string, int> GetAssetIdsByMacAddress(IDbConnection dbconn, List<int> assetIds)
    {
        var assetIdsByMacAddress = new List<Tuple<string, int>>();

        using (var dt = _db.ExecuteDataset(dbconn, @"SELECT AssetID, Mac FROM tblAssets WHERE Mac IS NOT NULL AND AssetID IN(" + string.Join(",", assetIds) + ") UNION SELECT AssetId, Mac FROM tblAssetMacAddress WHERE AssetId IN(" + string.Join(",", assetIds) + ")"))
        {
            foreach (DataRow dr in dt.Rows)
            {
                var assetId = Utils.FixDbNullInt(dr["AssetID"]);
                var macAddress = Utils.FixDbNull<string>(dr["Mac"]);

                assetIdsByMacAddress.Add(new Tuple<string, int>(macAddress, assetId));
            }
        }

        return assetIdsByMacAddress.ToLookup(pair => pair.Item1, pair => pair.Item2);
    }

    /// <summary>
    /// Keeps an address when any asset outside its group also holds it, or when tblAssetRadarDevice
    /// lists it. For example, if M is held by asset 5 (being removed) and asset 9, M is kept; if N
    /// is held only by asset 5, N is returned for deletion.
    /// </summary>
    private IEnumerable<string> GetMacAddressesFingerPrintRemove(IDbConnection dbconn, ILookup<string, int> assetIdsByMacAddress)
    {
        var macAddressesAssigned = new List<string>();
        var macAddresses = assetIdsByMacAddress.Select(s => s.Key).ToList();
        if (macAddresses.Count == 0)
        {
            return macAddresses;
        }

        // The same @p0…@pn names appear in both halves of the UNION, and each name is bound once.
        // Address M0 maps to @p0, M1 to @p1, and so on.
        var sqlAddMacFilter = string.Join(",", macAddresses.Select((macAddress, index) => "@p" + index));
        
        using (var dt = _db.ExecuteDataset(dbconn, @"SELECT AssetID, Mac FROM tblAssets WHERE Mac IN(" + sqlAddMacFilter + ") UNION SELECT AssetId, Mac FROM tblAssetMacAddress WHERE Mac IN(" + sqlAddMacFilter + ")", CreateMacAddressParameters(macAddresses)))
        {
            foreach (DataRow dr in dt.Rows)
            {
                var assetId = Utils.FixDbNullInt(dr["AssetID"]);
                var macAddress = Utils.FixDbNull<string>(dr["Mac"]);
                
                if (assetIdsByMacAddress.Contains(macAddress) && !assetIdsByMacAddress[macAddress].Contains(assetId))
                {
                    macAddressesAssigned.Add(macAddress);
                }
            }
        }

        using (var dt = _db.ExecuteDataset(dbconn, @"SELECT MacAddress FROM tblAssetRadarDevice WHERE MacAddress IN(" + sqlAddMacFilter + ")", CreateMacAddressParameters(macAddresses)))
        {
            foreach (DataRow dr in dt.Rows)
            {
                var macAddress = Utils.FixDbNull<string>(dr["MacAddress"]);

                if (assetIdsByMacAddress.Contains(macAddress))
                {
                    macAddressesAssigned.Add(macAddress);
                }
            }
        }

        // Returned lazily. The filter runs when DeleteFingerPrints enumerates it, against the
        // macAddressesAssigned list filled above.
        return assetIdsByMacAddress.Where(group => !macAddressesAssigned.Contains(group.Key)).Select(group => group.Key);
    }

    /// <summary>
    /// Called once per command, so each query gets its own parameter objects rather than sharing
    /// one array between commands.
    /// </summary>
    private IDbDataParameter[] CreateMacAddressParameters(List<string> macAddresses)
    {
        return macAddresses.Select((macAddress, index) => (IDbDataParameter)_db.NewDBParameter("@p" + index, macAddress)).ToArray();
    }

    private void DeleteVmwareGuests(IDbConnection dbconn, IEnumerable<int> assetIds)
    {
        // For each VMware guest of the given assets, deletes its rows in tblVmwareGuestNetwork and
        // tblVmwareGuestSnapShots by GuestId.
        var selectSql = "SELECT GuestID, AssetID FROM tblVmwareGuest WHERE AssetID IN(" + string.Join(",", assetIds) + ")";
        using (var dt = _db.ExecuteDataset(dbconn, selectSql))
        {
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var guestId = dr.ItemArray[0];
                    Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete Vmware guest with Id {guestId} (AssetId {dr.ItemArray[1]})");
                    _db.ExecuteNonQuery(dbconn, "DELETE FROM tblVmwareGuestNetwork WHERE GuestId = " + guestId);
                    _db.ExecuteNonQuery(dbconn, "DELETE FROM tblVmwareGuestSnapShots WHERE GuestId = " + guestId);
                }
            }
        }
    }

    /// <summary>
    /// For each host row, deletes the children before the parent: networks, disks on the host's
    /// datastores, datastores, product info, then the tblVmwareInfo row.
    /// </summary>
    private void DeleteVmwareEsxiNodes(IDbConnection dbconn, IEnumerable<int> assetIds)
    {
        var selectSql = "SELECT VmwareID, AssetID FROM tblVmwareInfo WHERE AssetID IN(" + string.Join(",", assetIds) + ")";
        using (var dt = _db.ExecuteDataset(dbconn, selectSql))
        {
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var vmwareId = dr.ItemArray[0];
                    _db.ExecuteDelete("tblVmwareNetwork", "NetworkId", "HostID = " + vmwareId, dbconn);
                    using (var dtDatastore = _db.ExecuteDataset(dbconn, "SELECT DatastoreID FROM tblVmwareDatastores WHERE HostID = @hostId", _db.NewDBParameter("@hostId", vmwareId)))
                    {
                        if (dtDatastore.Rows.Count > 0)
                        {
                            _db.ExecuteDelete("tblVmwareDisk", "DiskID", "DatastoreID in (" + string.Join(",", dtDatastore.AsEnumerable().Select(a => a.Field<int>("DatastoreID"))) + ")", dbconn);
                        }
                    }
                    Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete Vmware Server with Id {vmwareId} (AssetId {dr.ItemArray[1]})");
                    _db.ExecuteNonQuery(dbconn, "DELETE FROM tblVmwareDatastores WHERE HostID = " + vmwareId);
                    _db.ExecuteNonQuery(dbconn, "DELETE FROM tblVmwareProductInfo WHERE HostID = " + vmwareId);
                    _db.ExecuteNonQuery(dbconn, "DELETE FROM tblVmwareInfo WHERE VmwareID = " + vmwareId);
                }
            }
        }
    }

    /// <summary>
    /// Walks each vCenter down its datacenters. It deletes disks, datastores, rules and overrides
    /// of the datastore clusters, then the clusters. Next come the disks and datastores attached
    /// directly to the datacenters, the ESXi clusters and the datacenters, and finally the product
    /// info and the vCenter row.
    /// </summary>
    private void DeleteVmwareVcenters(IDbConnection dbconn, IEnumerable<int> assetIds)
    {
        var selectSql = "SELECT VcenterID, AssetID FROM tblVmwareVcenters WHERE AssetID IN(" + string.Join(",", assetIds) + ")";
        using (var dt = _db.ExecuteDataset(dbconn, selectSql))
        {
            foreach (DataRow dr in dt.Rows)
            {
                var vcenterId = dr.ItemArray[0];

                using (var dcDt = _db.ExecuteDataset(dbconn, "SELECT DatacenterID FROM tblVmwareDatacenters WHERE VcenterID = @vcenterId", _db.NewDBParameter("@vcenterId", vcenterId)))
                {
                    if (dcDt.Rows.Count > 0)
                    {
                        var dataCenterSql = "DatacenterID IN (" + string.Join(",", (dcDt.AsEnumerable().Select(a => a.Field<int>("DatacenterID")))) + ")";

                        using (var dsCl = _db.ExecuteDataset(dbconn, "SELECT DatastoreClusterID FROM tblVmwareDatastoreClusters WHERE " + dataCenterSql))
                        {
                            if (dsCl.Rows.Count > 0)
                            {
                                var dsClSql = "DatastoreClusterID IN (" + string.Join(",", (dsCl.AsEnumerable().Select(a => a.Field<int>("DatastoreClusterID")))) + ")";

                                using (var dtDatastore = _db.ExecuteDataset(dbconn, "SELECT DatastoreID FROM tblVmwareDatastores WHERE " + dsClSql))
                                {
                                    if (dtDatastore.Rows.Count > 0)
                                    {
                                        _db.ExecuteDelete("tblVmwareDisk", "DiskID", "DatastoreID IN (" + string.Join(",", (dtDatastore.AsEnumerable().Select(a => a.Field<int>("DatastoreID")))) + ")", dbconn);
                                    }
                                }

                                _db.ExecuteNonQuery(dbconn, "DELETE FROM tblVmwareDatastores WHERE " + dsClSql);
                                _db.ExecuteNonQuery(dbconn, "DELETE FROM tblVmwareDatastoreClusterConfigRules WHERE " + dsClSql);
                                _db.ExecuteNonQuery(dbconn, "DELETE FROM tblVmwareDatastoreClusterVmOverrides WHERE " + dsClSql);
                                _db.ExecuteNonQuery(dbconn, "DELETE FROM tblVmwareDatastoreClusters WHERE " + dataCenterSql);
                            }
                        }

                        using (var datacenterDatastores = _db.ExecuteDataset(dbconn, "SELECT DatastoreID FROM tblVmwareDatastores WHERE " + dataCenterSql))
                        {
                            if (datacenterDatastores.Rows.Count > 0)
                            {
                                _db.ExecuteDelete("tblVmwareDisk", "DiskID", "DatastoreID IN (" + string.Join(",", (datacenterDatastores.AsEnumerable().Select(a => a.Field<int>("DatastoreID")))) + ")", dbconn);
                            }
                        }

                        _db.ExecuteNonQuery(dbconn, "DELETE FROM tblVmwareDatastores WHERE " + dataCenterSql);
                        _db.ExecuteNonQuery(dbconn, "DELETE FROM tblVmwareEsxiClusters WHERE " + dataCenterSql);
                        _db.ExecuteNonQuery(dbconn, "DELETE FROM tblVmwareDatacenters WHERE VcenterID = " + vcenterId);
                    }
                }

                Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete Vmware VCenter with Id {vcenterId} (AssetId {dr.ItemArray[1]})");

                _db.ExecuteNonQuery(dbconn, "DELETE FROM tblVmwareProductInfo WHERE VcenterID = " + vcenterId);
                _db.ExecuteNonQuery(dbconn, "DELETE FROM tblVmwareVcenters WHERE VcenterID = " + vcenterId);
            }
        }
    }

    private void RemoveIntuneAssets(IDbConnection dbconn, List<int> assetIds)
    {
        var selectSql = "SELECT Id, AssetID FROM tblIntuneDevice WHERE AssetID IN(" + string.Join(",", assetIds) + ")";
        using (var dt = _db.ExecuteDataset(dbconn, selectSql))
        {
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var intuneDeviceId = dr.ItemArray[0];

                    Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete Intune device with Id {intuneDeviceId} (AssetId {dr.ItemArray[1]})");

                    _db.ExecuteNonQuery(dbconn, "DELETE FROM tblIntuneDevice WHERE Id=" + intuneDeviceId);
                }
            }
        }

        // After the device deletes, drops every tblIntuneContainer row that no tblIntuneDevice
        // points at. This includes containers emptied earlier or by other assets.
        var affectedContainers = _db.ExecuteNonQuery(dbconn, "DELETE FROM tblIntuneContainer WHERE NOT EXISTS(SELECT 1 FROM tblIntuneDevice WHERE tblIntuneDevice.IntuneContainerId = tblIntuneContainer.Id)");
        if (affectedContainers > 0)
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Deleted {affectedContainers} empty Intune containers");
        }
    }

    private void RemoveAzureVirtualMachines(IDbConnection dbconn, IEnumerable<int> assetIds)
    {
        var selectSql = "SELECT Id, AssetID FROM tblAzureVirtualMachine WHERE AssetID IN(" + string.Join(",", assetIds) + ")";
        using (var dt = _db.ExecuteDataset(dbconn, selectSql))
        {
            if (dt.Rows.Count > 0)
            {
                // The Id column must hold int values, because each is unboxed with (int). The
                // array feeds the network interface unlink below.
                int[] azureVmIds = dt.Rows.OfType<DataRow>().Select(row => (int)row.ItemArray.First()).ToArray();

                var networkInterfaceRepository = new AzureNetworkInterfaceRepository(new PrineMex.DL.Toolkit.DbContextFactory());
                // Network interfaces are detached from these virtual machines before the machine
                // rows are deleted. The repository is built with its own new DbContextFactory and
                // a null context instead of dbconn.
                networkInterfaceRepository.SetVmIdInAllNetworkInterfacesToNull(azureVmIds, context: null);

                foreach (DataRow dr in dt.Rows)
                {
                    var azureVmId = dr.ItemArray[0];

                    Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete Azure virtual machine with Id {azureVmId} (AssetId {dr.ItemArray[1]})");

                    _db.ExecuteNonQuery(dbconn, "DELETE FROM tblAzureVirtualMachine WHERE Id = " + azureVmId);
                }
            }
        }
    }

    private void RemoveAzureResourceGroup(IDbConnection dbconn, IEnumerable<int> assetIds)
    {
        // Only resource groups that no tblAzureVirtualMachine row still references are selected.
        // This is why RemoveAzureVirtualMachines runs first in DeleteAssetList.
        var selectSql = "SELECT rg.Id, rg.AssetID FROM tblAzureResourceGroup rg WHERE rg.AssetID IN(" + string.Join(",", assetIds) + ") AND NOT EXISTS(SELECT 1 FROM tblAzureVirtualMachine avm WHERE avm.AzureResourceGroupId = rg.Id)";
        using (var dt = _db.ExecuteDataset(dbconn, selectSql))
        {
            if (dt.Rows.Count > 0)
            {
                int[] azureResourceGroupIds = dt.Rows.OfType<DataRow>().Select(row => (int)row.ItemArray.First()).ToArray();

                var networkInterfaceRepository = new AzureNetworkInterfaceRepository(new PrineMex.DL.Toolkit.DbContextFactory());
                // Network interfaces are unlinked from these resource groups before the group rows
                // are deleted, again through a separately built repository.
                networkInterfaceRepository.UnlinkNetworkInterfacesBeforeResourceGroupDelete(azureResourceGroupIds, context: null);

                foreach (DataRow dr in dt.Rows)
                {
                    var id = dr.ItemArray[0];
                    Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete Azure resource group with Id {id} (AssetId {dr.ItemArray[1]})");
                    _db.ExecuteNonQuery(dbconn, "DELETE FROM tblAzureResourceGroup WHERE Id = " + id);
                }
            }
        }
    }

    /// <summary>
    /// Unlinks the Windows cluster nodes of the given assets through the node manager on the shared
    /// context.
    /// </summary>
    private void RemoveWindowsClusterNodesForAssets(List<int> validAssetIds, IDbContext dbContext)
    {
        Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, "Delete Windows Cluster Nodes");
        _windowsClusterNodeManager.UnlinkWindowsClusterNodesByAssetIds(validAssetIds, dbContext);
    }

    private void CleanupWindowsClustersWithoutNodes(IDbContext dbContext)
    {
        // Collects the cluster ids of nodes that still have an AssetId. A cluster missing from
        // that list, for example one whose only node was just unlinked, has its logs, nodes and
        // cluster row removed.
        var validWindowsClusterIdsForNodes = _windowsClusterNodeManager.GetAll(dbContext).Where(s => s.AssetId.HasValue).Select(s => s.WindowsClusterId).ToList();

        foreach (var windowsCluster in _windowsClusterManager.GetAll(dbContext))
        {
            if (!validWindowsClusterIdsForNodes.Contains(windowsCluster.Id))
            {
                Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete Windows Cluster Log and Windows Cluster log with WindowsClusterID {windowsCluster.Id}");
                _windowsClusterLogManager.RemoveByWindowsClusterId(windowsCluster.Id, dbContext);
                _windowsClusterNodeManager.RemoveByWindowsClusterIdAndSave(windowsCluster.Id, dbContext);
                _windowsClusterManager.RemoveAndSave(windowsCluster, dbContext);
            }
        }
    }

    /// <summary>
    /// For each pair, removes the Hyper-V guest by its guest id (Value), then the asset record by
    /// its asset id (Key), on the shared context.
    /// </summary>
    private void CleanupHyperVForGuestsWithNoAssetRecord(IEnumerable<KeyValuePair<int, int>> hyperVGuestIdAndHostAssetId, IDbContext dbContext)
    {
        foreach (KeyValuePair<int, int> keyValuePair in hyperVGuestIdAndHostAssetId)
        {
            Logging.LogSection(LogSection.Cleaning, LogLevel.DEBUG, $"Delete Hyper-V Guest and asset with HyperVGuestID {keyValuePair.Value} (AssetId {keyValuePair.Key})");
            _hyperVGuestManager.RemoveByHyperVGuestId(keyValuePair.Value, dbContext);
            _assetManager.RemoveBy(keyValuePair.Key, dbContext);
        }
    }
}
