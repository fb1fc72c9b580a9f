/*
 * Brings the scanning service up and down. StartSweeper applies app and TLS settings, connects to
 * the database with retries, then upgrades and initializes the schema. It goes on to load licenses
 * and configuration, align cloud settings and log a startup summary, and last starts the scan
 * parser and the scheduled jobs on background tasks. Most state lives in static fields, chiefly
 * ScanConfig, which the constructor fills from the DI container and every later step reads or
 * writes. StopSweeper cancels the token the scan parser watches, aborts scan threads and tidies
 * database state, and Dispose releases that token source afterwards. Many steps catch and log
 * their own errors so startup continues; a failed connection returns early, and other uncaught
 * failures are logged and rethrown.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Reflection;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using PrineMex.BL;
using PrineMex.BL.Helper;
using PrineMex.BL.Jobs;
using PrineMex.BL.Licenses.Counters;
using PrineMex.DL;
using PrineMex;
using PrineMex.BaseClasses;
using PrineMex.Helper;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Config;
using PrineMex.Interfaces;
using PrineMex.IBL;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IBL.Echo;
using PrineMex.IDL;
using PrineMex.LECServiceAgent.BL.Jobs;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Licenses;
using log4net;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.FeatureToggling;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.JSON;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Sql;
using PrineMex.Utilities.Strings;
using PrineMex.Jobs;
using PrineMex.UpgradeActions;
using Rebex.Security.Cryptography;

/// <summary>
/// startup van ralvorix
/// </summary>
internal sealed class ServiceStarter : IServiceStart, IDisposable
{
    /// <summary>
    /// The constructor arguments are days, hours, minutes and seconds, so this is 100 seconds (1
    /// min 40 s). StartLocalDB uses it as the longest wait for the local database service to reach
    /// Running.
    /// </summary>
    private readonly TimeSpan _localDbTimeOut = new TimeSpan(0, 0, 0, 100);
    /// <summary>
    /// Its token goes to the scan parser's Run loop and is cancelled in StopSweeper. Because
    /// StopSweeper calls Cancel on it, StopSweeper has to run before Dispose, since Cancel on a
    /// disposed source throws.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

    /// <summary>
    /// These statics are shared by the whole process and are reassigned each time an instance is
    /// constructed. Any earlier instance's queue and dictionary are replaced rather than reused.
    /// </summary>
    public static IThreadListManager ThreadListManager;
    public static IScanProgressManager ScanProgressManager;
    public static ConcurrentQueue<EventAlert> EventAlertQueue;
    /// <summary>
    /// Lookups in this dictionary ignore case under the invariant culture, so "Key" and "KEY" map
    /// to the same entry.
    /// </summary>
    public static ConcurrentDictionary<string, string> CaseInsensitiveValues;
    public static ScanConfiguration ScanConfig;
    /// <summary>
    /// Resolved only late in StartSweeper, after the database has been prepared, and then run on
    /// its own long-running task.
    /// </summary>
    private static IScanParser _scanParser;

    private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    #region

    /// <summary>
    /// Injected collaborators; each is checked for null in the constructor, so none of them can be
    /// null afterwards.
    /// </summary>
    private readonly IEchoRelayConfigManagerFactory _echoRelayConfigManagerFactory;
    private readonly IEchoGroupManager _echoGroupManager;
    private readonly IAsServerManager _asServerManager;
    private readonly IActiveDirectory _activeDirectory;
    private readonly IWmiScanningManager _wmiScanningManager;
    private readonly ISchemaSetup _init;
    private readonly IDateTimeService _dateTimeService;
    private readonly ISystemConfig _systemConfig;
    private readonly IJobRunner _jobRunner;
    private readonly IFirstRunManager _firstRunManager;
    private readonly ICloudApiManager _cloudApiManager;
    private readonly ILecLicenseManager _lecLicenseManager;
    private readonly ICloudSyncStatusManager _cloudSyncStatusManager;
    private readonly IAutoUpdateHistoryManager _autoUpdateHistoryManager;
    private readonly UpgradeActionManager _upgradeActionManager;

    /// <summary>
    /// Fills the static ScanConfig, ThreadListManager and ScanProgressManager from the DI container
    /// instead of from parameters. It also creates a fresh alert queue and case-insensitive
    /// dictionary. Any null argument throws ArgumentNullException naming that parameter, before the
    /// remaining fields are set.
    /// </summary>
    public ServiceStarter(
        IEchoRelayConfigManagerFactory echoRelayConfigManagerFactory,
        IEchoGroupManager echoGroupManager,
        IAsServerManager asServerManager,
        IActiveDirectory activeDirectory, 
        IWmiScanningManager wmiScanningManager,
        ISchemaSetup init,
        IDateTimeService dateTimeService,
        ISystemConfig systemConfig,
        IJobRunner jobRunner,
        IFirstRunManager firstRunManager,
        ICloudApiManager cloudApiManager,
        ILecLicenseManager lecLicenseManager,
        ICloudSyncStatusManager cloudSyncStatusManager,
        IAutoUpdateHistoryManager autoUpdateHistoryManager,
        UpgradeActionManager upgradeActionManager)
    {
        ScanConfig = DiContainer.GetInstance<ScanConfiguration>();
        ThreadListManager = DiContainer.GetInstance<IThreadListManager>();
        ScanProgressManager = DiContainer.GetInstance<IScanProgressManager>();
        EventAlertQueue = new ConcurrentQueue<EventAlert>();
        CaseInsensitiveValues = new ConcurrentDictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        _echoRelayConfigManagerFactory = echoRelayConfigManagerFactory ?? throw new ArgumentNullException(nameof(echoRelayConfigManagerFactory));
        _echoGroupManager = echoGroupManager ?? throw new ArgumentNullException(nameof(echoGroupManager));
        _asServerManager = asServerManager ?? throw new ArgumentNullException(nameof(asServerManager));
        _activeDirectory = activeDirectory ?? throw new ArgumentNullException(nameof(activeDirectory));
        _wmiScanningManager = wmiScanningManager ?? throw new ArgumentNullException(nameof(wmiScanningManager));
        _init = init ?? throw new ArgumentNullException(nameof(init));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _systemConfig = systemConfig ?? throw new ArgumentNullException(nameof(systemConfig));
        _jobRunner = jobRunner ?? throw new ArgumentNullException(nameof(jobRunner));
        _firstRunManager = firstRunManager ?? throw new ArgumentNullException(nameof(firstRunManager));
        _cloudApiManager = cloudApiManager ?? throw new ArgumentNullException(nameof(cloudApiManager));
        _lecLicenseManager = lecLicenseManager ?? throw new ArgumentNullException(nameof(lecLicenseManager));
        _cloudSyncStatusManager = cloudSyncStatusManager ?? throw new ArgumentNullException(nameof(cloudSyncStatusManager));
        _autoUpdateHistoryManager = autoUpdateHistoryManager ?? throw new ArgumentNullException(nameof(autoUpdateHistoryManager));
        _upgradeActionManager = upgradeActionManager ?? throw new ArgumentNullException(nameof(upgradeActionManager));
    }
    #endregion

    static ServiceStarter()
    {
        // Constructs and disposes a DatabaseContext on a thread-pool task without using it. The
        // type initializer does not wait for the task, and an exception inside it is not observed
        // here.
        Task.Factory.StartNew(()=> {
            using (var context = new DatabaseContext())
            {
            }
        });
    }

    /// <summary>
    /// Start the sweeper
    /// </summary>
    public void StartSweeper()
    {
        // Each step below depends on the ones before it. Setup fills ScanConfig.ConnectionString
        // and debug flags, the connection must be open before any query, and the schema upgrade
        // precedes every step that reads configuration tables.
        try
        {
            // Sets the invariant culture on the starting thread so number and date formatting
            // during startup does not follow the machine's regional settings.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // Touches both vendor lookup tables on two thread-pool tasks and discards the lookup
            // results, so only the access matters. Task.WaitAll further down waits for both before
            // the scan parser and jobs start.
            var tasks = new[] { Task.Factory.StartNew(() => VenderOids.TryGetValue(0, out var unused)), Task.Factory.StartNew(() => MacVendors.TryGetValue(string.Empty, out var unused)) };

            Setup();

            DB.Instance.ConnectionString = ScanConfig.ConnectionString;
            DB.Instance.IsSqlServer = ScanConfig.IsSqlServer;
            // Marks the database as LocalDB when the connection string's data source starts with
            // "(localdb)", ignoring case. For example "(localdb)\Instance" gives true and
            // "sqlhost\Instance" gives false. ConnectToDb reads this flag on each failed attempt,
            // so it must be set first.
            DB.Instance.IsLocalDb = new SqlConnectionStringBuilder(ScanConfig.ConnectionString).DataSource.StartsWith("(localdb)", StringComparison.InvariantCultureIgnoreCase);
            Logging.LogSection(LogSection.System, LogLevel.Debug, "Connecting to database");
            var db = DB.Instance.NewDbConnection(ScanConfig.ConnectionString);
            // If all connection attempts fail the method simply returns. Nothing after this point
            // runs and no exception reaches the caller.
            if (!ConnectToDb(db)) { return; }
            // The date service is reset and published only once a connection exists, because later
            // steps ask it for the database time.
            _dateTimeService.Reset();
            DateTimeServiceHelper.SetInstance(_dateTimeService);

            Logging.LogSection(LogSection.System, LogLevel.Debug, "Creating import folder");
            // Creates an "import" folder under the application base directory; CreateDirectory
            // does nothing if it already exists.
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"\import");

            Logging.LogSection(LogSection.System, LogLevel.Debug, "Getting local IP address");
            GetLocalIpAddresses();
            // Rebuilds the local address list on every network address change. GetLocalIpAddresses
            // takes the ScanConfig lock, so these rebuilds do not interleave with each other.
            NetworkChange.NetworkAddressChanged += (a, e) => GetLocalIpAddresses();

            var datadir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\..\SQLDATA";
            // Sets the DataDirectory value that ADO.NET substitutes for "|DataDirectory|" in
            // connection strings. Here it points to an SQLDATA folder one level above the assembly
            // folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", datadir);
            Logging.LogSection(LogSection.System, LogLevel.Debug, "SQL data path: " + datadir);

            Logging.LogSection(LogSection.System, LogLevel.Debug, "Getting domain info");
            _activeDirectory.GetCurrentDomainInformation();
            ScanConfig.ServiceVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            _systemConfig.Schemaversion = 295;
            _systemConfig.LastUpdateCheck = _dateTimeService.GetDatabaseDateTime();
            // Must run before UpgradeDb, because it fills the SQL Server version fields and
            // creates the MacList table type only while the connection is fresh.
            SetupSqlServerVersion(db);

            // Only logs at debug level; startup carries on with a non-SQL Server database.
            if (!ScanConfig.IsSqlServer) Logging.DBG("Only SQL LocalDB and SQL Server databases are supported");
            UpgradeDb(db, _firstRunManager);

            // The QA setting stops startup only when it equals "ScriptsOnly", right after the
            // schema upgrade. The exception is rethrown by the first catch below without the
            // generic error log.
            if (ConfigurationManager.AppSettings["QATriggerFail"] != null && ConfigurationManager.AppSettings["QATriggerFail"] == "ScriptsOnly")
            {
                Logging.Info("Stop triggered by QA");
                throw new StopTriggeredException("Stop after UpgradeScripts");
            }

            ScanConfig.LicenseCache = ScanConfig.BuildLicenseCache();
            // Passing a DateTime built from tick 0, the earliest representable value, as the
            // refresh time argument.
            ScanConfig.LicenseCache.RefreshLicense(new DateTime(0), db);

            // True only when the stored FirstRun flag is explicitly false. A missing config or a
            // null flag gives false.
            var isNoFirstRun = ScanConfig.TsysConfig?.Config?.FirstRun == false;
            DbLicenseLogging.LogToDb(ScanConfig, db);
            SystemBulkWrites(db, isNoFirstRun);
            _upgradeActionManager.HandleUpgrade();
            UpdateTsysConfig(db);
            ScanConfig.UpdateInstallationMode(db, DB.Instance);

            Logging.LogSection(LogSection.System, LogLevel.Debug, "Loading config");
            ScanConfig.InitCredentialEncryption(db, DB.Instance);
            ScanConfig.Refresh(db, DB.Instance, _dateTimeService);

            // First-run actions run only in LanscanOnly mode and when FirstRun is true or unknown,
            // because "?? true" treats a null flag as true. InitFirstRunActions checks both
            // conditions again itself.
            if (ScanConfig.TsysConfig?.Config?.InstallationMode == InstallationMode.LanscanOnly &&
                (ScanConfig.TsysConfig?.Config?.FirstRun ?? true))
            {
                InitFirstRunActions();
            }
            else
            {
                Logging.LogSection(LogSection.System,LogLevel.Debug,$"No firstrun. InstallationMode: {ScanConfig.TsysConfig?.Config?.InstallationMode}, FirstRun: {ScanConfig.TsysConfig?.Config?.FirstRun}");
            }

            // Runs after configuration is refreshed, because it reads
            // ScanConfig.TsysAsServersCache.ThisServer and ScanConfig.CredentialEncryption.
            InitLsAgentData(db);

            ScanConfig.InitLastScannedEvents(db, DB.Instance);
            ScanConfig.InitLastScannedUptimes(db, DB.Instance);
            ScanConfig.InitTsysOsList(db, DB.Instance);
            ScanConfig.ResetTotalProcessed();

            // Counts scanning servers; a DBNull result is mapped by FixDbNull. The count is used
            // both for the password step and for the startup summary.
            var asServersCount = Utils.FixDbNull<int>(DB.Instance.ExecuteScalar(db, "SELECT COUNT(1) FROM tsysASServers"));
            if (ScanConfig.IsSqlServer)
            {
                // The default password change is attempted only on SQL Server with zero or one
                // scanning servers. For example a count of 2 skips it.
                if (asServersCount == 0 || asServersCount == 1)
                {
                    var conn = ScanConfig.ConnectionString;
                    // Both the connection and its string are passed by ref, so either may be
                    // replaced. The possibly changed string is written back to ScanConfig on the
                    // next line.
                    PasswordChanger.ChangeDefaultPassword(ref db, ref conn, ScanConfig.LicenseCache);
                    ScanConfig.ConnectionString = conn;
                }
            }
            PasswordChanger.EncryptConnectionString();

            _init.EnsureSchema(db);

            // Cloud alignment runs only when a cloud configuration exists for this server. Any
            // failure inside is logged and startup continues.
            var cloudConfiguration = _cloudApiManager.GetCloudConfiguration(ScanConfig.ThisServer);
            if (cloudConfiguration != null)
            {
                try
                {
                    _cloudApiManager.CheckIfNewCredentialsAreAvailableAndSaveOrUpdate(cloudConfiguration);
                    _cloudSyncStatusManager.AlignJournalSyncSettings(cloudConfiguration);
                    _cloudSyncStatusManager.AlignInstallationDetails(cloudConfiguration);

                    // A new license token is requested only when the public key has been shared,
                    // pushing to the cloud is enabled, and no token is stored yet (null, empty or
                    // whitespace).
                    if (cloudConfiguration.Status == CloudConfigurationStatus.PUBLIC_KEY_SHARED &&
                        cloudConfiguration.IsPushToCloudEnabled &&
                        string.IsNullOrWhiteSpace(cloudConfiguration.LicenseToken))
                    {
                        _lecLicenseManager.RequestNewLicenseToken(cloudConfiguration);
                    }
                }
                catch (Exception ex)
                {
                    Logging.Error("Checking for new aws settings or retrieving license token upon service restart failed.", ex);
                }
            }

            // The startup summary still uses the open connection; the connection is closed and
            // disposed right after, so no later step in this method may use db.
            LogInfo(asServersCount, db);
            DB.Instance.CloseConn(db);
            db.Dispose();

            if (ScanConfiguration.IsFipsEnabled())
            {
                Logging.Info("FIPS compliance is enabled on this server");
            }
            try
            {
                // Runs whatever FIPS state was logged above and sets the value to false; any
                // exception from the setter is logged at info level and startup continues.
                CryptoHelper.UseFipsAlgorithmsOnly = false;
            }
            catch (Exception fipsEx)
            {
                Logging.Info(fipsEx, "Error during UseFipsAlgorithmsOnly in service start");
            }

            if (FeatureTogglesProvider.IsAutoUpdateEnabled)
            {
                // Reads a pending auto-update result file only when the auto-update feature toggle
                // is on.
                ProcessAutoUpdateResultJsonFile();
            }

            Logging.LogSection(LogSection.System, LogLevel.Debug, "Starting threads");
            // Blocks until both lookup warm-up tasks from the top of this method have finished
            // before scanning begins.
            Task.WaitAll(tasks);
            // Queues the local machine for scanning before the scan parser starts taking work.
            GetLocalComputer();
            
            _scanParser = DiContainer.GetInstance<IScanParser>();

            // LongRunning asks the scheduler for a dedicated thread, since the parser loop runs
            // until the token is cancelled in StopSweeper.
            Task.Factory.StartNew(() =>
            {
                _scanParser.Run(_cancellationTokenSource.Token);
            }, TaskCreationOptions.LongRunning);

            // Jobs are registered on a separate task, so StartSweeper does not wait for job
            // creation; StartJobs logs its own failures.
            Task.Factory.StartNew(StartJobs);

            // The app setting key is the name of the IntegrationTest enum value. Only a trimmed
            // value of exactly "1" writes the feature toggles file.
            var integrationTest = ConfigurationManager.AppSettings[LogSection.IntegrationTest.ToString()]?.Trim();
            if (integrationTest == "1")
                LogFeatureTogglesLocally();

            Logging.LogSection(LogSection.System, LogLevel.Debug, "Service started successfully");
        }
        catch (StopTriggeredException)
        {
            // A QA-triggered stop is passed on unchanged and without the "Error during start
            // service" log.
            throw;
        }
        catch (Exception ex)
        {
            Logging.Error("Error during start service", ex);
            // Other failures are logged and then rethrown, so the caller sees that startup failed.
            throw;
        }
    }

    /// <summary>
    /// Writes the current feature toggles as JSON into the assembly folder. A write failure is only
    /// logged and never stops startup.
    /// </summary>
    private void LogFeatureTogglesLocally()
    {
        var executingAssemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        if (string.IsNullOrWhiteSpace(executingAssemblyLocation))
        {
            Logging.Info(
                "Cannot save the Feature Toggles as a JSON locally: executing assembly not found in method LogFeatureTogglesLocally of class ServiceStart.");
            return;
        }

        try
        {
            var featureTogglesAsJson = FeatureTogglesProvider.GetAsJson();
            // The file name carries the service time as HHmmss; a start at 14:05:09 writes
            // featureTogglesAsJson-140509.json. Two writes in the same second overwrite one file.
            File.WriteAllText(Path.Combine(executingAssemblyLocation, $"featureTogglesAsJson-{_dateTimeService.GetServiceDateTime():HHmmss}.json"), featureTogglesAsJson);
            Logging.Info($"Saved the Feature Toggles as a JSON locally to '{executingAssemblyLocation}'.");
        }
        catch (Exception ex)
        {
            Logging.Error($"Cannot write the Feature Toggles as a JSON locally to '{executingAssemblyLocation}'.", ex);
        }
    }

    /// <summary>
    /// Turns an encrypted update/autoUpdateResult.json file next to the assembly into an
    /// auto-update history entry and updates this server's config flags. It does nothing when the
    /// server is unknown, auto-update is Off, or the file is absent. All errors are logged, not
    /// thrown.
    /// </summary>
    private void ProcessAutoUpdateResultJsonFile()
    {
        try
        {
            var scanServerInfo = _asServerManager.GetAsServerByName(ScanConfig.ThisServer);
            
            if (scanServerInfo == null || scanServerInfo.AutoUpdateType.Equals (AutoUpdateType.Off))
            {
                return;
            }

            var executingAssemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            if (executingAssemblyLocation != null)
            {
                var autoUpdateResultFilePath =
                    Path.Combine(Path.Combine(executingAssemblyLocation, "update"), "autoUpdateResult.json");

                if (!File.Exists(autoUpdateResultFilePath))
                {
                    return;
                }

                // If reading or saving throws, the catch logs it and the file stays in place for
                // the next start, since the delete below has not yet run.
                var decryptedContent = JsonHelper.ReadEncryptedJsonContentFromFile(autoUpdateResultFilePath);
                var autoUpdateHistory = _autoUpdateHistoryManager.CreateAndSaveAutoUpdateHistoryEntry(
                    decryptedContent, scanServerInfo.Servername, _wmiScanningManager.GetLocalOSandSPVersion());

                // The file is deleted as soon as a history entry was attempted, even if none was
                // created, so a given result file is processed once.
                File.Delete(autoUpdateResultFilePath);

                if (autoUpdateHistory == null)
                {
                    Logging.LogSection(LogSection.AutoUpdater, LogLevel.Info, "No auto-update version found to create an auto-update history entry.");
                    return;
                }

                // Both flags are always reset to false after a result is processed; the stored
                // version changes only on success.
                var properties = new Dictionary<string, object>
                {
                    { "IsAutoUpdateTriggeredByUser", false },
                    { "IsAutoUpdateInstalling", false }
                };

                if (autoUpdateHistory.Status == AutoUpdateStatus.Success)
                {
                    properties.Add("Version", autoUpdateHistory.Version);
                }

                _asServerManager.UpdateMultipleConfigProperties(ScanConfig.ThisServer, properties);
                // Success logs at Info; any other status logs at Error with the reverted message.
                Logging.LogSection(LogSection.AutoUpdater, autoUpdateHistory.Status == AutoUpdateStatus.Success ? LogLevel.Info : LogLevel.Error,
                    autoUpdateHistory.Status == AutoUpdateStatus.Success
                        ? "Auto-update applied successfully" : "Auto-update failed and reverted to previous version.");
            }
        }
        catch (Exception ex)
        {
            Logging.Error("Error processing the auto-update result json file", ex);
        }
    }

    /// <summary>
    /// Builds and logs three summary lines: service, database and license. It also deletes old rows
    /// from tsyserrors on SQL Server, then logs the same text joined with "; " to the database log.
    /// </summary>
    private void LogInfo(int asServersCount, IDbConnection db)
    {
        var utcDiffService = _dateTimeService.GetCurrentServiceAndUtcTimeDifference();
        var utcDiffDb = _dateTimeService.GetDatabaseAndUtcTimeDifference();
        // Unlike StartSweeper, this reads TsysConfig.Config without null checks, so it relies on
        // ScanConfig.Refresh having loaded the config.
        var installationMode = ScanConfig.TsysConfig.Config.InstallationMode;

        var infoText = "Started " + ScanConfig.ThisServer + (ScanConfig.ModeDebug ? " DEBUG MODE " : " ") +
                       "v" + ScanConfig.ServiceVersion + " " +
                       $"by {WindowsIdentity.GetCurrent().Name}, Port {ScanConfig.ListenPort}, {ScanConfig.ComputerThreads} Threads, " +
                       $"{ScanConfig.IpScanThreads} IP Threads, {asServersCount} Scanning Servers, Installation Mode: {EnumHelper.GetDescription(installationMode)}, " +
                       "Time: UTC" + StringHelpers.AddSignToInputValue(utcDiffService);

        var dbInfoText = "Database: ";
        var licenseInfoText = "License: ";
        licenseInfoText += ScanConfig.LicenseCache.License;
        if (ScanConfig.IsSqlServer)
        {
            // Every database detail below shares one empty catch. If a step fails, the summary
            // keeps whatever text was appended before it and logging still goes ahead.
            try
            {
                // Removes error rows whose added time is earlier than the condition produced by
                // GetCurrentDateCondition(-1).
                DB.Instance.ExecuteDelete("tsyserrors", "Errorid",
                    "added < " + ScanConfig.SqlRepository.GetCurrentDateCondition(-1), db);

                var dbproperties = DB.Instance.ExecuteScalar(db, "SELECT SERVERPROPERTY('Edition') AS [Edition]");
                var edition = dbproperties as string;

                dbInfoText += SqlUtils.GetSqlServerVersion(ScanConfig.SqlServerVersionFull) + " (version: " +
                    ScanConfig.SqlServerVersionFull + ") " + edition;

                var builder = new SqlConnectionStringBuilder(ScanConfig.ConnectionString);
                dbInfoText += ": " + builder.DataSource;

                // FILEPROPERTY SpaceUsed counts 8 KB pages, and 128 pages make one MB, so dividing
                // by 128.0 gives MB. For example 12800 used pages give 100 MB, rounded below to
                // two decimals.
                var totalSizeDb = Utils.FixDbNull<double>(DB.Instance.ExecuteScalar(db,
                    "SELECT CAST(SUM (FILEPROPERTY(name, 'SpaceUsed')/128.0) AS FLOAT) AS 'Used' FROM sys.database_files"));
                dbInfoText += ", " + Math.Round(totalSizeDb, 2) + " MB used";
            }
            catch { }
        }

        if (ScanConfig.LicenseCache.HasLicense)
        {
            // The licensed asset count is queried only when a license is present, which saves a
            // database round trip otherwise.
            licenseInfoText += ", " + new LicensedAssetCounter().Count(db) + " licensed assets";
        }

        // The database's UTC offset is appended after the SQL Server block, so it also appears for
        // other database types.
        dbInfoText += ", time: UTC" + StringHelpers.AddSignToInputValue(utcDiffDb);
        
        Logging.Info(infoText);
        Logging.Info(_wmiScanningManager.GetLocalOSandSPVersion());
        var installedNetVersion = GetNetVersion();
        // Logged only when a runtime version was found; GetNetVersion returns an empty string when
        // it finds none.
        if (!string.IsNullOrEmpty(installedNetVersion)) Logging.Info(".NET Framework version: " + installedNetVersion);
        Logging.Info(dbInfoText);
        Logging.Info(licenseInfoText);
        DbLogging.LogToDB(ScanningErrorType.Info, infoText + "; " + dbInfoText + "; " + licenseInfoText, ScanConfig.ThisServer);
    }

    /// <summary>
    /// Order matters: the extra debug fields are created first when WWW-HEADERS is on, then the
    /// schema upgrade runs, then tables are initialized and cleaned for the upgraded schema.
    /// </summary>
    private static void UpgradeDb(IDbConnection db, IFirstRunManager firstRunManager)
    {
        if (ScanConfig.WWWHeaders)
            ExtraDebugInfoEx.CreateDbFields(db, DB.Instance);
        Logging.LogSection(LogSection.System, LogLevel.Debug, "Updating database");
        SchemaUpgrader.RunUpgrade(db);
        Logging.LogSection(LogSection.System, LogLevel.Debug, "Initiating and cleaning tables");
        ScanConfig.InitDatabase(db, DB.Instance, firstRunManager);
    }

    /// <summary>
    /// Built with yield return, so each job is resolved from the container only when the job runner
    /// enumerates this sequence. Each group of jobs is switched by an app setting that counts as
    /// enabled when missing or exactly "1"; any other value, such as "0", leaves the group out.
    /// </summary>
    private static IEnumerable<IJobDefinition> AddJobs()
    {
        yield return DiContainer.GetInstance<IpMasterJob>();
        yield return DiContainer.GetInstance<AssetRadarJob>();
        yield return DiContainer.GetInstance<SyncNetworkInterfacesJob>();
        yield return DiContainer.GetInstance<SsdpDiscoveryJob>();
        yield return DiContainer.GetInstance<ConfigRefreshJob>();
        yield return DiContainer.GetInstance<DispatchJob>();
        yield return DiContainer.GetInstance<PushScanningJob>();
        yield return DiContainer.GetInstance<GetScanFallBackFileJob>();
        yield return DiContainer.GetInstance<LsFallBackJob>();
        yield return DiContainer.GetInstance<ActiveScanJob>();
        yield return DiContainer.GetInstance<WorkgroupScanningJob>();
        yield return DiContainer.GetInstance<ServiceStatusJob>();
        yield return DiContainer.GetInstance<RescanAssetsJob>();
        yield return DiContainer.GetInstance<CleanUpActiveDirectoryJob>();
        yield return DiContainer.GetInstance<AdsiScheduleJob>();
        yield return DiContainer.GetInstance<EventLogScheduleJob>();
        yield return DiContainer.GetInstance<UserScanningJob>();
        yield return DiContainer.GetInstance<WarrantyScanJob>();
        yield return DiContainer.GetInstance<ScanProgressJob>();
        yield return DiContainer.GetInstance<CreateDefaultPerformanceScanningTargetJob>();
        // RescanAssetsJob is requested from the container a second time here, so the sequence
        // contains it twice.
        yield return DiContainer.GetInstance<RescanAssetsJob>();
        yield return DiContainer.GetInstance<CloudPrerequisitesJob>();
        yield return DiContainer.GetInstance<RecognitionPrerequisitesJob>();
        yield return DiContainer.GetInstance<RecognitionDispatchJob>();
        yield return DiContainer.GetInstance<RecognitionFillQueueJob>();
        yield return DiContainer.GetInstance<RecognitionNewInstallDispatchJob>();

        // Auto-update jobs need both the feature toggle and their app setting (missing or "1").
        if (FeatureTogglesProvider.IsAutoUpdateEnabled)
        {
            if (ConfigurationManager.AppSettings["RunAutoUpdateJobs"] == null ||
                ConfigurationManager.AppSettings["RunAutoUpdateJobs"] == "1")
            {
                yield return DiContainer.GetInstance<CheckForServiceUpdatesJob>();
                yield return DiContainer.GetInstance<CheckForPendingUpdateJob>();
                yield return DiContainer.GetInstance<CheckAutoUpdateRequisitesJob>();
                yield return DiContainer.GetInstance<CheckForUserTriggersInAutoUpdatesJob>();
                yield return DiContainer.GetInstance<AutoUpdatePhoneHomeJob>();
            }
        }


        if (ConfigurationManager.AppSettings["RunDeploymentJobs"] == null ||
            ConfigurationManager.AppSettings["RunDeploymentJobs"] == "1")
        {
            yield return DiContainer.GetInstance<DeploymentScheduleJob>();
            yield return DiContainer.GetInstance<DeploymentProcessJob>();
            yield return DiContainer.GetInstance<DeploymentDeployerJob>();
            yield return DiContainer.GetInstance<DeploymentWaitForDeployerJob>();
            yield return DiContainer.GetInstance<DeploymentScheduleStarterJob>();
        }

        if (ConfigurationManager.AppSettings["RunMailingJobs"] == null ||
            ConfigurationManager.AppSettings["RunMailingJobs"] == "1")
        {
            yield return DiContainer.GetInstance<MailReceiverJob>();
            yield return DiContainer.GetInstance<EventLogMailingJob>();
            yield return DiContainer.GetInstance<ReportMailingJob>();
        }

        if (ConfigurationManager.AppSettings["RunPushToCloudJobs"] == null ||
            ConfigurationManager.AppSettings["RunPushToCloudJobs"] == "1")
        {
            yield return DiContainer.GetInstance<EnablePushToCloudJob>();
            yield return DiContainer.GetInstance<PushAssetDataToCloudJob>();
            yield return DiContainer.GetInstance<InitSendDataToLecJob>();
            yield return DiContainer.GetInstance<ScanningQueueStatusJob>();
            yield return DiContainer.GetInstance<InstallationDataAndScanServerStatusJob>();
            yield return DiContainer.GetInstance<LecMessageHandlerJob>();
            yield return DiContainer.GetInstance<RefreshExpiredLicenseTokenJob>();
            yield return DiContainer.GetInstance<ManualRefreshLicenseTokenJob>();
            yield return DiContainer.GetInstance<SendLastScanUpdatesJob>();
        }

        if (ConfigurationManager.AppSettings["RunLsAgentJobs"] == null ||
            ConfigurationManager.AppSettings["RunLsAgentJobs"] == "1")
        {
            yield return DiContainer.GetInstance<SyncEchoConfigurationJob>();
            yield return DiContainer.GetInstance<SynchronizeEchoAssetsJob>();
        }

        if (ConfigurationManager.AppSettings["RunOffice365Jobs"] == null ||
            ConfigurationManager.AppSettings["RunOffice365Jobs"] == "1")
        {
            yield return DiContainer.GetInstance<Office365ScanningJob>();
        }

        if (ConfigurationManager.AppSettings["RunIntuneJobs"] == null ||
            ConfigurationManager.AppSettings["RunIntuneJobs"] == "1")
        {
            yield return DiContainer.GetInstance<IntuneScanningJob>();
        }

        if (ConfigurationManager.AppSettings["RunAzureJobs"] == null ||
            ConfigurationManager.AppSettings["RunAzureJobs"] == "1")
        {
            yield return DiContainer.GetInstance<AzureScanningJob>();
        }

        if (ConfigurationManager.AppSettings["RunAwsJobs"] == null ||
            ConfigurationManager.AppSettings["RunAwsJobs"] == "1")
        {
            yield return DiContainer.GetInstance<AwsScanningJob>();
        }

        if (ConfigurationManager.AppSettings["RunChromeOsJobs"] == null ||
            ConfigurationManager.AppSettings["RunChromeOsJobs"] == "1")
        {
            yield return DiContainer.GetInstance<ChromeOsScanningJob>();
        }

        if (ConfigurationManager.AppSettings["RunSccmJobs"] == null ||
            ConfigurationManager.AppSettings["RunSccmJobs"] == "1")
        {
            yield return DiContainer.GetInstance<SccmScanningJob>();
        }

        if (ConfigurationManager.AppSettings["RunAirWatchJobs"] == null ||
            ConfigurationManager.AppSettings["RunAirWatchJobs"] == "1")
        {
            yield return DiContainer.GetInstance<AirWatchScanningJob>();
        }

        if (ConfigurationManager.AppSettings["RunPerformanceCounterJobs"] == null ||
            ConfigurationManager.AppSettings["RunPerformanceCounterJobs"] == "1")
        {
            yield return DiContainer.GetInstance<PerformanceCounterScanningJob>();
        }

        if (ConfigurationManager.AppSettings["RunMetricsJobs"] == null ||
            ConfigurationManager.AppSettings["RunMetricsJobs"] == "1")
        {
            yield return DiContainer.GetInstance<MetricsJob>();
        }

        // Notifications differ from the other groups. A value of "1" always enables them, a
        // missing setting enables them only outside LanscanOnly mode, and any other value disables
        // them. For example, a missing setting in LanscanOnly mode leaves the job out.
        if ((ScanConfig.TsysConfig.Config.InstallationMode != InstallationMode.LanscanOnly &&
             ConfigurationManager.AppSettings["RunNotificationsJobs"] == null) ||
            ConfigurationManager.AppSettings["RunNotificationsJobs"] == "1")
        {
            yield return DiContainer.GetInstance<NotificationsJob>();
        }
    }

    /// <summary>
    /// Fills ScanConfig.SqlServerVersion, SqlServerVersionFull and SqlServerEngine from the server
    /// properties. It also creates the dbo.MacList table type on version 10 or later when it is
    /// missing. Errors are logged at debug level and startup continues.
    /// </summary>
    private static void SetupSqlServerVersion(IDbConnection db)
    {
        try
        {
            // Reset to 0 first, so a failed query or an unparsable version leaves 0, which also
            // skips the table-type step below.
            ScanConfig.SqlServerVersion = 0;
            if (ScanConfig.IsSqlServer)
            {
                using (var dt = DB.Instance.ExecuteDataset(
                    db,
                    "SELECT SERVERPROPERTY('ProductVersion') AS [Version], SERVERPROPERTY ('EngineEdition') AS EngineEdition"))
                {
                    if (dt.Rows.Count > 0)
                    {
                        var version = dt.Rows[0][0].ToString();
                        if (!string.IsNullOrWhiteSpace(dt.Rows[0][0].ToString()))
                        {
                            ScanConfig.SqlServerVersionFull = version;
                            // Only the major part is kept: "15.0.2000.5" splits to "15", which
                            // gives 15.
                            var versionSplit = version.Split('.');
                            if (versionSplit.Length != 0 && int.TryParse(versionSplit[0], out var versionNumber))
                            {
                                ScanConfig.SqlServerVersion = versionNumber;
                            }
                        }
                        // Engine edtion: https://msdn.microsoft.com/en-us/library/ee336261.aspx
                        ScanConfig.SqlServerEngine = (SqlServerEngines)dt.Rows[0][1];
                    }
                }
                if (ScanConfig.SqlServerVersion >= 10)
                {
                    // TYPE_ID returns NULL when the type does not exist, so the query yields 0 or
                    // 1. A non-int result also counts as 0.
                    var typeExists = (DB.Instance.ExecuteScalar(db,
                        "SELECT CASE WHEN TYPE_ID('dbo.MacList') IS NULL THEN 0 ELSE 1 END MacList") as int?).GetValueOrDefault(0);
                    if (typeExists == 0)
                    {
                        /* this can only be executed at the beginning 
                         * because once created the type cannot be altered and is cached on the client after execution */
                        DB.Instance.ExecuteNonQuery(db,
                            "CREATE TYPE [dbo].[MacList] AS TABLE([Mac] [nvarchar](300) NOT NULL PRIMARY KEY)");
                    }
                }
            }
            else
            {
                // Every non-SQL Server database is recorded as engine Other, and its version stays
                // 0.
                ScanConfig.SqlServerEngine = SqlServerEngines.Other;
            }
        }
        catch (Exception exc)
        {
            Logging.DBG(exc, "Error during set sql server version");
        }
        // Runs even after an error; the full version is printed as whatever it holds at this
        // point.
        Logging.LogSection(LogSection.System, LogLevel.Debug, "SQL Server version: " + ScanConfig.SqlServerVersionFull);
    }

    /// <summary>
    /// Runs before any ScanConfig.ConnectionString read in StartSweeper. It sets global TLS
    /// options, lets the custom connection check update ScanConfig, then loads app settings.
    /// </summary>
    private static void Setup()
    {
        try
        {
            // This callback applies to every outgoing TLS connection made through
            // ServicePointManager and accepts a certificate only when there are no SSL policy
            // errors.
            ServicePointManager.ServerCertificateValidationCallback = (a, e, i, o) => o == SslPolicyErrors.None;
            // The OR adds TLS 1.1 and 1.2 to the protocols already allowed and does not remove
            // any.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }
        catch (Exception exc)
        {
            Logging.Info(exc, "Error during setting security protocol in setup scan config");
        }
        CustomConnection.CheckCustomConnectionString(ScanConfig);
        ProcessAppConfig();
    }

    /// <summary>
    /// Copies app settings into ScanConfig. Each flag is set to true only when the value is exactly
    /// "1"; otherwise it keeps its current value, and the catch sets it to false. Thumbprint and
    /// hash algorithm are copied only when non-blank.
    /// </summary>
    private static void ProcessAppConfig()
    {
        try
        {
            if (ConfigurationManager.AppSettings["debug"] == "1") ScanConfig.ModeDebug = true;
        }
        catch
        {
            ScanConfig.ModeDebug = false;
        }
        // Mirrors the final debug flag into the logging layer, so debug output follows the "debug"
        // setting from here on.
        Logging.IsInDebugMode = ScanConfig.ModeDebug;

        try
        {
            if (ConfigurationManager.AppSettings["NoGCCollect"] == "1") ScanConfig.NoGCCollect = true;
        }
        catch
        {
            ScanConfig.NoGCCollect = false;
        }

        try
        {
            if (ConfigurationManager.AppSettings["WWW-HEADERS"] == "1") ScanConfig.WWWHeaders = true;
        }
        catch
        {
            ScanConfig.WWWHeaders = false;
        }

        try
        {
            if (ConfigurationManager.AppSettings["ShowQueueStatus"] == "1")
                ScanConfig.ShowQueueStatus = true;
        }
        catch
        {
            ScanConfig.ShowQueueStatus = false;
        }

        try
        {
            if (ConfigurationManager.AppSettings["DisableScanQueue"] == "1") ScanConfig.DisableScanQueue = true;
        }
        catch
        {
            ScanConfig.DisableScanQueue = false;
        }

        try
        {
            if (ConfigurationManager.AppSettings["EnableServicePortOnHttp"] == "1")
                ScanConfig.EnableServicePortOnHttp = true;
        }
        catch
        {
            ScanConfig.EnableServicePortOnHttp = false;
        }

        try
        {
            if (ConfigurationManager.AppSettings["UseCustomSSLCertificate"] == "1")
                ScanConfig.UseCustomSSLCertificate = true;
        }
        catch
        {
            ScanConfig.UseCustomSSLCertificate = false;
        }

        try
        {
            if (!string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["CertificateThumbPrint"]))
                ScanConfig.CertificateThumbPrint = ConfigurationManager.AppSettings["CertificateThumbPrint"];
        }
        catch
        {
            ScanConfig.CertificateThumbPrint = string.Empty;
        }

        try
        {
            if (!string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["CertificateHashAlgorithm"]))
                ScanConfig.CertificateHashAlgorithm = ConfigurationManager.AppSettings["CertificateHashAlgorithm"];
        }
        catch
        {
            ScanConfig.CertificateHashAlgorithm = string.Empty;
        }

        Logging.LogSection(LogSection.System, LogLevel.Debug, "Service is " + (ScanConfig.ModeDebug ? "" : "NOT ") + "in debug mode");

        try
        {
            // The machine name is stored in lower case, for example "SCAN01" becomes "scan01".
            // Later lookups of this server by name use this value.
            ScanConfig.ThisServer = Environment.MachineName.ToLowerInvariant();
        }
        catch (Exception exc)
        {
            Logging.Info(exc, "Error setting this server in scan config during process app config");
        }
        Logging.LogSection(LogSection.System, LogLevel.Debug, "Server name: " + ScanConfig.ThisServer);

        try
        {
            Logging.LogSection(LogSection.System, LogLevel.Debug, "Server has a " + (Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit") + " operating system.");
        }
        catch (Exception exc)
        {
            Logging.Info(exc);
        }

        try
        {
            // Major version 6 or higher counts as Vista or later; otherwise the flag is left as it
            // was.
            if (Environment.OSVersion.Version.Major > 5) ScanConfig.ScanServerIsVistaOrLater = true;
        }
        catch (Exception exc)
        {
            Logging.Info(exc, "Error setting scan server vista or later in process app config");
        }

        // Defaults the site id to "1" when the ServerID setting is missing; the id becomes the
        // last part of the local asset's unique key.
        ScanConfig.SiteId = ConfigurationManager.AppSettings["ServerID"] ?? "1";
    }

    private static void UpdateTsysConfig(IDbConnection db)
    {
        try
        {
            // Imports connection details with a null second argument. A failure is logged at debug
            // level only, and startup continues.
            DiContainer.GetInstance<ILecConnectionManager>().ImportLecConnectionDetails(db, null);
        }
        catch (Exception exc)
        {
            Logging.DBG(exc, "Error during import of lec connection details");
        }
    }

    /// <summary>
    /// Stores a newer agent client version when the executable beside the service reports one, and
    /// resets every group's last-changed marker. It then creates the relay config and default group
    /// only when no relay config exists yet. Any failure, including a non-GUID AssetState or an
    /// empty server list, is logged.
    /// </summary>
    private void InitLsAgentData(IDbConnection db)
    {
        try
        {
            using (var context = new DatabaseContext(db))
            {
                var systemConfigRepository = RepositoryBuilder.GetRepository<ISystemConfigRepository>();
                var systemConfig = systemConfigRepository.GetConfig(context);
                var lsAgentClientVersion = systemConfig.LatestLsAgentClientVersion;

                var latestVersion = GetLsAgentClientVersion();
                // Updated only for a non-empty found version that compares higher than the stored
                // one, so an equal or older executable changes nothing.
                if (!string.IsNullOrEmpty(latestVersion) && latestVersion.CompareVersions(lsAgentClientVersion) > 0)
                {
                    systemConfig.LatestLsAgentClientVersion = latestVersion;
                    systemConfigRepository.UpdateAndSave(systemConfig, context);
                    _echoGroupManager.ResetLastChangedForAllGroups(context);
                }

                AsServer asServer;
                using (var echoRelayConfigManager =
                    _echoRelayConfigManagerFactory.Create(ScanConfig.TsysAsServersCache.ThisServer, ScanConfig.CredentialEncryption))
                {
                    var existingConfig = echoRelayConfigManager.GetEchoRelayConfig(context);
                    if (existingConfig != null)
                    {
                        // An existing relay config ends the method here; both usings are disposed
                        // and the default group is not created again.
                        return;
                    }
                    // Guid.Parse throws on a value that is not a GUID, and First throws when there
                    // is no server; the outer catch logs either one.
                    var guid = Guid.Parse(systemConfig.AssetState);
                    asServer = _asServerManager.GetAsServers(context).First();
                    echoRelayConfigManager.CreateEchoRelayConfig(guid, asServer, context);
                }

                // Runs after the relay config manager has been disposed and uses the server chosen
                // inside that block.
                _echoGroupManager.CreateDefaultEchoGroup(asServer, context);
            }
        }
        catch (Exception ex)
        {
            Log.Error("Error init LsAgent data", ex);
        }
    }

    /// <summary>
    /// Returns the product version of the Windows client executable in the Client folder one level
    /// above the base directory. It returns an empty string when the file is absent or reading it
    /// fails.
    /// </summary>
    public string GetLsAgentClientVersion()
    {
        var lsAgentClientVersion = string.Empty;
        var clientDirectoryPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\Client\");

        try
        {
            var clientExePath = Path.Combine(clientDirectoryPath, "LsAgent-windows.exe");

            if (File.Exists(clientExePath))
            {
                lsAgentClientVersion = FileVersionInfo.GetVersionInfo(clientExePath).ProductVersion;
            }
        }
        catch
        {
            Log.Error("LsAgent windows client was not found in " + clientDirectoryPath);
        }

        return lsAgentClientVersion;
    }

    /// <summary>
    /// Tries to open the connection up to three times through recursion, and callers pass no count,
    /// so 0 becomes 3. The call with 3 recurses to 2, then to 1, which makes the first attempt.
    /// After a failure at 1 or 2 it starts LocalDB or sleeps 60 s, and the next level up retries. A
    /// failure at 3 logs that the service will stop and returns false.
    /// </summary>
    private bool ConnectToDb(IDbConnection db, int retryCount = 0)
    {
        if (retryCount == 0) retryCount = 3;


        // At 1 the recursion stops with false, so that level always tries to open. At higher
        // levels the inner result is used, and a success there skips a second Open.
        var connected = retryCount != 1 && ConnectToDb(db, retryCount - 1);

        if (!connected)
        {
            try
            {
                db.Open();
                connected = true;
                Logging.LogSection(LogSection.System, LogLevel.Debug, "Connected to database");
            }
            catch (Exception exc)
            {
                Logging.LogSection(LogSection.System, LogLevel.Debug, exc, $"Database connection failed ({retryCount})");
                if (retryCount == 3)
                {
                    Logging.Info(exc, "Cannot connect to database, check your config file, service will be stopped");
                }
                else
                {
                    // The wait between attempts depends on the database type. LocalDB tries to
                    // start its Windows service, while other databases sleep 60 seconds.
                    if (DB.Instance.IsLocalDb) StartLocalDB();
                    else DoSleep();
                }
            }
        }

        return connected;
    }

    /// <summary>
    /// Syncs network interfaces through the asset radar manager, passing whether the first run is
    /// already done. Errors are logged at debug level and startup continues.
    /// </summary>
    private static void SystemBulkWrites(IDbConnection db, bool isNoFirstRun)
    {
        try
        {
            var sync = DiContainer.GetInstance<PrineMex.IBL.Recognition.IAssetRadarManager>();
            sync.SyncInterfaces(db, isNoFirstRun);
        }
        catch (Exception exc)
        {
            Logging.DBG(exc, "Error during first sync of initial network interfaces");
        }
    }

    /// <summary>
    /// Rebuilds ScanConfig.LocalIpAddresses under its lock from every IPv4 address with a mask on
    /// interfaces that are up and not described as loopback. The default scan range and interface
    /// name come only from the first such address. Errors are logged, and the list may then stay
    /// cleared or partly filled.
    /// </summary>
    private static void GetLocalIpAddresses()
    {
        try
        {
            lock (ScanConfig.LockLocalIpAddresses)
            {
                var foundIp = false; // When multiple network interfaces are available, only get the start and endrange of the first network interface 
                // Cleared inside the lock, so the list is rebuilt from scratch on every call,
                // including each network change event.
                ScanConfig.LocalIpAddresses.Clear();
                foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (networkInterface.OperationalStatus != OperationalStatus.Up ||
                        networkInterface.Description.IndexOf("loopback", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        continue;
                    var unicastIpAddressInformations = networkInterface.GetIPProperties().UnicastAddresses;
                    foreach (var unicastIpAddressInformation in unicastIpAddressInformations)
                    {
                        if (unicastIpAddressInformation.IPv4Mask == null ||
                            unicastIpAddressInformation.Address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                            continue;
                        var ip = new IPv4AndMask
                        {
                            IPv4Address = unicastIpAddressInformation.Address,
                            SubnetMask = unicastIpAddressInformation.IPv4Mask
                        };
                        ScanConfig.LocalIpAddresses.Add(ip);

                        // Later addresses are still added to the list but do not change the range.
                        if (foundIp) continue;

                        IPAddress networkIp = ip.IPv4Address.GetNetworkAddress(ip.SubnetMask);
                        IPAddress broadcastIp = ip.IPv4Address.GetBroadcastAddress(ip.SubnetMask);
                        var startIp = networkIp.IPAddressToNumber() + 1;
                        var endIp = broadcastIp.IPAddressToNumber() - 1;
                        ScanConfig.StartIpRange = startIp.NumberToIPAddress();
                        ScanConfig.EndIpRange = endIp.NumberToIPAddress();
                        ScanConfig.InterfaceName = networkInterface.Name;

                        foundIp = true;
                    }
                }
            }
        }
        catch (Exception exc)
        {
            Logging.DBG(exc, "Error during get local IP addresses");
        }
    }

    /// <summary>
    /// Cancels the scan parser's token, aborts scan threads, puts the database back to multi-user
    /// and read-write when needed, logs the stop and removes this server's rows from
    /// tsysCurrentScans.
    /// </summary>
    public void StopSweeper()
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        _cancellationTokenSource.Cancel();
        try
        {
            // Aborts threads at indexes 0 to ComputerThreads-1. Any exception, such as an index
            // past the end of the list, ends the loop and is ignored.
            for (var i = 0; i <= ScanConfig.ComputerThreads - 1; i++) ThreadListManager.MyThreadList[i].TheThread.Abort();
        }
        catch (Exception)
        {
        }
        if (DB.Instance.IsSqlServer)
        {
            var builder = new SqlConnectionStringBuilder(DB.Instance.ConnectionString);
            var dbName = builder.InitialCatalog;
            // In sys.databases user_access 1 means SINGLE_USER, so the script switches it back to
            // MULTI_USER and makes a read-only database read-write. QUOTENAME wraps the name in
            // brackets for the dynamic ALTER.
            var sqlQuery = @"DECLARE @UserAcces TINYINT, @IsReadOnly BIT, @AlterSql NVARCHAR(MAX); 
                    SELECT @UserAcces = user_access, @IsReadOnly = is_read_only FROM sys.databases WHERE name= @dbName;
                    IF (@UserAcces = 1)
                    BEGIN	
                    SET @AlterSql = N'ALTER DATABASE ' + QUOTENAME(@dbName) + N' SET MULTI_USER;';
                    EXEC (@AlterSql);
                    END
                    IF (@IsReadOnly = 1)
                    BEGIN
                    SET @AlterSql = N'ALTER DATABASE ' + QUOTENAME(@dbName) + N' SET READ_WRITE WITH NO_WAIT;';
                    EXEC (@AlterSql);
                    END";

            DB.Instance.ExecuteNonQuery(sqlQuery, DB.Instance.NewDBParameter("@dbName", dbName));
        }

        DbLogging.LogToDB(ScanningErrorType.Info, "Stopping service", ScanConfig.ThisServer);
        // Clears only the rows of this server, matched on the lowercase machine name set during
        // startup.
        DB.Instance.ExecuteNonQuery("delete from tsysCurrentScans where scanserver=@scanserver",
            DB.Instance.NewDBParameter("@scanserver", ScanConfig.ThisServer));
    }

    /// <summary>
    /// Queues the local machine as a service-scanned standalone asset, with the database time as
    /// logon time. Errors are logged at debug level.
    /// </summary>
    private void GetLocalComputer()
    {
        try
        {
            Logging.LogSection(LogSection.System, LogLevel.Debug, "Adding local computer to queue");
            var localComputer = new PrineMex.BaseClasses.Asset
            {
                AssetName = Environment.MachineName.Left(15),
                Domain = ScanConfig.CurrentDomain,
                ScanMethod = ScanMethod.ActiveStandalone,
                ScanMethodDescription = "SendToApiForRecognition local computer",
                LoggedOn = _dateTimeService.GetDatabaseDateTime(),
                ScannedBy = ScannedBy.Service
            };
            // The key joins domain, name and site id with backslashes, for example "corp\SCAN01\1"
            // for domain corp, machine SCAN01 and site 1.
            localComputer.AssetUnique = localComputer.Domain + "\\" + localComputer.AssetName + "\\" + ScanConfig.SiteId;
            ScanProgressManager.AddComputerToQueue(localComputer, true);
        }
        catch (Exception exc)
        {
            Logging.DBG(exc, "Error during scan local computer - enqueue");
        }
    }

    /// <summary>
    /// Searches processes whose name matches a fixed name ignoring case, and returns the product
    /// version of the first loaded module whose path contains "clr". It returns an empty string
    /// when nothing matches or module access fails.
    /// </summary>
    private static string GetNetVersion()
    {
        try
        {
            foreach (var process in Process.GetProcesses().Where(a =>
                string.Equals(a.ProcessName, "prinemex", StringComparison.InvariantCultureIgnoreCase)))
            {
                foreach (ProcessModule module in process.Modules)
                {
                    if (module.FileName.ToLowerInvariant().Contains("clr"))
                    {
                        var version = module.FileVersionInfo.ProductVersion;
                        return string.IsNullOrWhiteSpace(version) ? string.Empty : version;
                    }
                }
            }
        }
        catch
        {
            return string.Empty;
        }

        return string.Empty;
    }

    /// <summary>
    /// Run some initial actions after fresh installation
    /// </summary>
    private void InitFirstRunActions()
    {
        // A stored FirstRun of false ends here, while true or null falls through.
        if (ScanConfig.TsysConfig?.Config?.FirstRun == false)
        {
            Logging.LogSection(LogSection.System, LogLevel.Debug, "Firstrun already done");
            return;
        }

        if (ScanConfig.TsysConfig?.Config?.InstallationMode == InstallationMode.LanscanOnly)
        {
            Logging.LogSection(LogSection.System, LogLevel.Debug, "Adding firstrun data");
            // Starts empty, so if Run throws the list stays empty and only the error is logged.
            var exceptions = new List<Tuple<string, Exception>>();
            try
            {
                exceptions = _firstRunManager.Run();
            }
            catch (Exception ex)
            {
                Logging.Info(ex, "Error adding firstrun data");
            }
            if (exceptions.Count > 0)
            {
                foreach (var exception in exceptions)
                {
                    // Each entry is logged at debug level with its text as the message and its
                    // exception attached.
                    Logging.LogSection(LogSection.System, LogLevel.Debug, exception.Item2, exception.Item1);
                }
            }
            Logging.LogSection(LogSection.System, LogLevel.Debug, "Added firstrun data");
        }
    }

    /// <summary>
    /// Only the token source is released; scan threads and static state are handled by StopSweeper,
    /// not here.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (disposing)
        {
            _cancellationTokenSource?.Dispose();
        }

    }

    

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void StartLocalDB()
    {
        try
        {
            // Looks up the local database Windows service by exact name. A missing service means a
            // 60 second sleep before the next connection attempt.
            var service = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == "RalvorixLocalDbService");
            if (service == null)
            {
                Logging.LogSection(LogSection.System, LogLevel.Debug, "RalvorixLocalDbService not found");
                DoSleep();
                return;
            }
            if (service.Status == ServiceControllerStatus.Stopped)
            {
                Logging.LogSection(LogSection.System, LogLevel.Debug, "Starting RalvorixLocalDbService");
                service.Start();
                // WaitForStatus throws a timeout exception after 100 seconds, and the catch below
                // logs it. When the service does start, no sleep follows, so the next connection
                // attempt comes at once.
                service.WaitForStatus(ServiceControllerStatus.Running, _localDbTimeOut);
                if (service.Status != ServiceControllerStatus.Running)
                {
                    Logging.LogSection(LogSection.System, LogLevel.Debug, "RalvorixLocalDbService not running, its status is " + Enum.GetName(typeof(ServiceControllerStatus), service.Status));
                }
                else
                {
                    Logging.LogSection(LogSection.System, LogLevel.Debug, "Successfully started RalvorixLocalDbService");
                }
            }
            else
            {
                // Any status other than Stopped, including Running or StartPending, is logged and
                // followed by a 60 second sleep.
                Logging.LogSection(LogSection.System, LogLevel.Debug, "RalvorixLocalDbService is in status " + Enum.GetName(typeof(ServiceControllerStatus), service.Status));
                DoSleep();
            }
        }
        catch (Exception exc)
        {
            Logging.LogSection(LogSection.System, LogLevel.Error, exc);
        }
    }

    private void DoSleep()
    {
        // Blocks the calling thread, here the startup thread, for 60000 ms, which is 60 seconds.
        Thread.Sleep(Convert.ToInt32(60000));
    }

    private void StartJobs()
    {
        try
        {
            // Hands the lazy job sequence to the job runner, so jobs are resolved during
            // enumeration. A failure there is logged at info level and stops the remaining jobs
            // from being added.
            _jobRunner.AddJobs(AddJobs());
        }
        catch (Exception ex)
        {
            Logging.Info(ex, "Error starting jobs");
        }
    }
}
