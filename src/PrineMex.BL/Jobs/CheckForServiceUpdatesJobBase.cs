using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using EntityFramework.Toolkit;
using PrineMex.BL.AutoUpdater;
using PrineMex.BL.Helper;
using PrineMex.Domain;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.DL.Toolkit;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IBL.Configuration;
using PrineMex.IDL;
using PrineMex.IDL.AutoUpdater;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.FeatureToggling;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Validation;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Contains business logic for the auto updates that can only run on the agent itself
    /// </summary>
    public abstract class CheckForServiceUpdatesJobBase : JobDefinition
    {
        private readonly IDatabaseSqlRepository _databaseSqlRepository;
        /// <summary>
        /// Database time of the last check that passed the one-hour throttle in
        /// CheckForServiceUpdates; it is held only in this instance and is null until the first
        /// check, so the first call is never throttled.
        /// </summary>
        private DateTime? _lastCheckTime;
        /// <summary>
        /// Read once in the constructor and sent to the update API and written to logs;
        /// AreNewUpdatesAvailable rereads the DLL version on every call instead of using this
        /// value.
        /// </summary>
        private readonly Version _currentVersion;
        private readonly IRegistryManager _registryManager;
        /// <summary>
        /// The two API URLs probed for reachability by AutoUpdatePrerequisiteChecksSucceeded,
        /// captured once at construction.
        /// </summary>
        private readonly string[] _urlsToCheckForAccess;
        protected readonly IScanConfig ScanConfig;
        protected readonly IAsServerRepository AsServerRepository;
        protected readonly IAutoUpdateRepository AutoUpdateRepository;
        protected readonly IAutoUpdateApiManager AutoUpdateApiManager;
        protected readonly ISqlRepository SqlRepository;
        protected readonly ILicenseTokenManager LicenseTokenManager;
        protected readonly IAsServerAutoUpdateManager AsServerAutoUpdateManager;
        protected readonly IDateTimeService DateTimeService;
        /// <summary>
        /// Headroom added to twice the update size in both space checks; for example, a 100 MB
        /// update needs 100 * 2 + 300 = 500 MB free.
        /// </summary>
        protected const int MinimumFreeSpaceRequirementInMb = 300; //300MB buffer
        /// <summary>
        /// Name passed to the net stop and net start commands in RestartService.
        /// </summary>
        protected const string ServiceName = "prinemex";
        protected const string UpdateFolderName = "update";
        /// <summary>
        /// The file whose FileVersion is treated as the installed service version.
        /// </summary>
        protected const string ServiceImplementationDll = "PrineMex.Implementation.dll";
        /// <summary>
        /// Filled by AutoUpdatePrerequisiteChecksSucceeded when checkLicenseToken is true, and
        /// passed to IsUpdateAvailable; it stays null until that check has run.
        /// </summary>
        private LicenseToken _licenseToken;
        protected readonly IDbContextFactory DbContextFactory;
        protected readonly string AssemblyFolder;
        /// <summary>
        /// Folder named by UpdateFolderName next to the executing assembly, where update archives
        /// are extracted; it stays null if the assembly folder could not be resolved.
        /// </summary>
        protected readonly string UpdateFolder;
        protected const double TransactionTimeoutInSeconds = 300;
        /// <summary>
        /// Set to true only when the constructor both read the current version and made sure
        /// UpdateFolder exists; when it is false, _currentVersion is left null.
        /// </summary>
        protected readonly bool IsInitializedCorrectly;

        /// <summary>
        /// Every dependency is required, and a null one throws ArgumentNullException before any
        /// file access takes place.
        /// </summary>
        protected CheckForServiceUpdatesJobBase(TimeSpan interval, IScanConfig scanConfig, IAsServerRepository asServerRepository, IDatabaseSqlRepository databaseSqlRepository, IAutoUpdateRepository autoUpdateRepository, IDbContextFactory dbContextFactory, IAutoUpdateApiManager autoUpdateApiManager, IAsServerAutoUpdateManager asServerAutoUpdateManager, IDateTimeService dateTimeService, ISqlRepository sqlRepository, ILicenseTokenManager licenseTokenManager, IRegistryManager registryManager) : base(interval, null, true)
        {
            ScanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));

            AsServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));

            _databaseSqlRepository = databaseSqlRepository ?? throw new ArgumentNullException(nameof(databaseSqlRepository));
            AutoUpdateRepository = autoUpdateRepository ?? throw new ArgumentNullException(nameof(autoUpdateRepository));
            DbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            AutoUpdateApiManager = autoUpdateApiManager ?? throw new ArgumentNullException(nameof(autoUpdateApiManager));
            AsServerAutoUpdateManager = asServerAutoUpdateManager ?? throw new ArgumentNullException(nameof(asServerAutoUpdateManager));
            DateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            SqlRepository = sqlRepository ?? throw new ArgumentNullException(nameof(sqlRepository));
            LicenseTokenManager = licenseTokenManager ?? throw new ArgumentNullException(nameof(licenseTokenManager));
            _registryManager = registryManager ?? throw new ArgumentNullException(nameof(registryManager));

            // Built after AutoUpdateApiManager has been null-checked, because reading its URLs
            // needs the instance.
            _urlsToCheckForAccess = new[] { AutoUpdateApiManager.CheckForUpdateUrl, AutoUpdateApiManager.IsAliveUrl };

            // GetDirectoryName can return null; UpdateFolder then stays null and the try block
            // below fails, leaving IsInitializedCorrectly false.
            AssemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (AssemblyFolder != null)
            {
                UpdateFolder = Path.Combine(AssemblyFolder, UpdateFolderName);
            }
            // Failures here are logged rather than thrown, so construction always completes and
            // IsInitializedCorrectly records whether it succeeded.
            try
            {
                _currentVersion = GetCurrentVersion();
                if (!Directory.Exists(UpdateFolder))
                {
                    Directory.CreateDirectory(UpdateFolder);
                }
                IsInitializedCorrectly = true;
            }
            catch (Exception ex)
            {
                Logging.Error("The height of the fun has been reached: " + ex.Message, ex);
            }
        }

        protected bool AreAutomaticUpdatesAllowed()
        {
            // Both conditions must hold: the global auto-update feature toggle is on, and this
            // server's cached record has an AutoUpdateType other than None.
            return FeatureTogglesProvider.IsAutoUpdateEnabled && !ScanConfig.TsysAsServersCache.ThisServer.AutoUpdateType.Equals(AutoUpdateType.None);
        }

        protected AsServer GetAutoUpdateFetcherServer()
        {
            // The result may be null or have a blank name; callers guard against both with
            // null-conditional reads.
            return AsServerRepository.GetAutoUpdateFetcherServer();
        }

        protected Version GetCurrentVersion()
        {
            var dllVersion = FileVersionInfo.GetVersionInfo(Path.Combine(AssemblyFolder, ServiceImplementationDll));
            return new Version(dllVersion.FileVersion);
        }

        /// <summary>
        /// Restarts the service.
        /// Specify a name when a job restarts the service
        /// </summary>
        protected void RestartService(string jobName)
        {
            Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, jobName + " - [Serviceupdate Job] (MAIN CHILD) Starting service restart from service");

            // The stop and start commands are passed together to
            // CommandLine.ExecuteCommandOutOfProcess, which runs them outside the current process,
            // with the stop command first in argument order.
            const string restartPrineMex = "net stop " + ServiceName;
            const string startPrineMex = "net start " + ServiceName;
            CommandLine.ExecuteCommandOutOfProcess(restartPrineMex, startPrineMex);
        }

        /// <summary>
        /// Returns true only when a newer version exists, it fits on disk, it does not need manual
        /// installation, and its files are in UpdateFolder, extracting them from the database if
        /// the folder is empty. The inner call sets updateVersion even on some false returns, such
        /// as lack of space. Version and space are checked before any extraction is attempted.
        /// </summary>
        protected bool IsUpdateReadyForApplication(string jobName, AsServer asServer, IDbContext context, out AutoUpdate updateVersion)
        {
            // get update if it is our turn for update
            if (!IsUpdateAvailableAndValid(jobName, asServer, context, out updateVersion))
            {
                return false;
            }
            // do not try to download if user should perform installation manually
            if (updateVersion.IsManualInstallationRequired)
            {
                Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug,
                    String.Format("[{0}] Manual service installation required for version {1}", jobName, updateVersion.Version));
                return false;
            }
            Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, jobName + " - [New Service Version] Installation files not yet locally present");

            // when the install files are locally not present, get it from the database
            if (!UpdateFolderHasFiles(jobName))
            {
                // The update is extracted only when the folder holds no files at any depth, so a
                // folder that already holds any file is left as it is.
                TransferUpdateToUpdateFolder(jobName, updateVersion, context);
                Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, String.Format("[{0}] New update version {1} transfered to update folder", jobName, updateVersion.Version));
            }
            else
            {
                Logging.LogSection(LogSection.AutoUpdate, LogLevel.Verbose, String.Format("[{0}] Newly added update version {1} already stored in update folder", jobName, updateVersion.Version));
            }

            return true;
        }

        #region Automatic updates

        private bool EnoughSpaceAvailableInFileSystem(int updateSizeMb)
        {
            var updateFolder = new DirectoryInfo(UpdateFolder);
            var driveInfo = new DriveInfo(updateFolder.Root.Name);
            // Free bytes on the update folder's drive are turned into whole MB by integer division
            // and compared with twice the update size plus the buffer; for example, a 250 MB
            // update needs 250 * 2 + 300 = 800 MB free.
            return driveInfo.AvailableFreeSpace / (1024 * 1024) >= updateSizeMb * 2 + MinimumFreeSpaceRequirementInMb;
        }

        private bool EnoughSpaceAvailableInDatabase(int updateSizeMb)
        {
            // Databases that the repository reports as unlimited skip the size check entirely.
            if (_databaseSqlRepository.IsDatabaseUnlimited())
            {
                return true;
            }
            var databaseSizeInfo = _databaseSqlRepository.GetDbSizeInfo();
            // Uses the same formula as the file system check, applied to the database's maximum
            // size minus its current size.
            return databaseSizeInfo.MaxSizeInMb - databaseSizeInfo.CurrentSizeInMb >= updateSizeMb * 2 + MinimumFreeSpaceRequirementInMb;
        }

        private bool UpdateFolderHasFiles(string jobName)
        {
            DirectoryInfo updateFiles = new DirectoryInfo(UpdateFolder);
            Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, jobName + " - [New Service Version] Checking update folder");

            // The search is recursive and only files count, so a folder holding just empty
            // subfolders reports false.
            return (updateFiles.GetFiles("*", SearchOption.AllDirectories).Length != 0);
        }

        /// <summary>
        /// Try to get the new update version from Database and save it into the Update folder
        /// </summary>
        private void TransferUpdateToUpdateFolder(string jobName, AutoUpdate updateVersion, IDbContext context)
        {
            // Reloads the update by its version string inside the caller's context, decrypts the
            // stored zip bytes with DataEncryption and extracts them. A missing row throws
            // ObjectNullException, and an empty ZipFile returns without extracting. Every
            // exception is logged and then rethrown to the caller.
            try
            {
                var update = AutoUpdateRepository.FindByVersion(updateVersion.Version.ToString(), true, context);
                if (update == null)
                {
                    var errorMessage = "Newly updated version number of Service could not be loaded from database";
                    Logging.LogSection(LogSection.AutoUpdate, LogLevel.Warning, jobName + " [New Service Version] " + errorMessage);
                    throw new ObjectNullException(typeof(AutoUpdate), errorMessage);
                }

                // if no zip file was stored, the update should have been done manually
                if (update.ZipFile.IsNullOrEmpty())
                {
                    Logging.LogSection(LogSection.AutoUpdate, LogLevel.Warning, jobName + " -[New Service Version] Version [" + update.VersionInternal + "] is not for automatic installation");
                    return;
                }
                using (var ms = new MemoryStream(new DataEncryption().Decrypt(update.ZipFile)))
                using (var archive = new ZipArchive(ms, ZipArchiveMode.Read))
                {
                    // This extraction overload throws if a target file already exists; the caller
                    // only gets here when UpdateFolder contains no files.
                    archive.ExtractToDirectory(UpdateFolder);
                }
            }
            catch (Exception ex)
            {
                Logging.Error(jobName + " - [New Service Version] Retrieving new Service files from DB had the following error: " +
                                                ex.GetInnermostExceptionMessage(), ex);
                throw;
            }
        }

        private bool AreNewUpdatesAvailable(string jobName, IDbContext dbContext, out AutoUpdate firstAutoUpdate)
        {
            // Server names are compared case-insensitively, and a missing fetcher becomes an empty
            // name, so this machine is then never treated as the fetcher.
            var isAutoUpdateFetcherServer = string.Equals(ScanConfig.ThisServer, GetAutoUpdateFetcherServer()?.Servername ?? string.Empty, StringComparison.InvariantCultureIgnoreCase);
            firstAutoUpdate = AutoUpdateRepository.GetVersionToInstall(isAutoUpdateFetcherServer, dbContext);
            var currentVersion = GetCurrentVersion();
            // Returns true only when the version to install is strictly newer than the DLL
            // currently on disk. When the two are equal, the row is not yet valid and this is the
            // fetcher, the row is marked valid and false is still returned; for example, a fetcher
            // running 5.0.1 with an invalid 5.0.1 row marks it valid.
            if (firstAutoUpdate == null || firstAutoUpdate.Version <= currentVersion)
            {
                if (firstAutoUpdate != null && firstAutoUpdate.Version == currentVersion && !firstAutoUpdate.IsValid && isAutoUpdateFetcherServer)
                {
                    AutoUpdateRepository.SetVersionValid(firstAutoUpdate.VersionInternal, dbContext);
                }

                Logging.LogSection(LogSection.AutoUpdate, LogLevel.Verbose, jobName + " - [New Service Version] No newer version found in database for " + ScanConfig.ThisServer);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds a disk-space check on top of the version check. If space is short, it writes a
        /// feedback message and sets this server's status for that version to Failed. The
        /// null-conditional reads let workerServer be null when building the message and server
        /// name.
        /// </summary>
        private bool IsUpdateAvailableAndValid(string jobName, AsServer workerServer, IDbContext context, out AutoUpdate availableAutoUpdate)
        {
            Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, $"{jobName} - [New Service Version] Checking for new update version");
            if (!AreNewUpdatesAvailable(jobName, context, out availableAutoUpdate))
            {
                Logging.LogSection(LogSection.AutoUpdate, LogLevel.Info, $"{jobName} - No new update available");
                return false;
            }
            if (availableAutoUpdate == null)
            {
                Logging.LogSection(LogSection.AutoUpdate, LogLevel.Info, $"{jobName} - [New Service Version] Could not get refreshed auto update from database!");
                return false;
            }
            Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, $"{jobName} - [New Service Version] Checking disk space for new update version");
            if (!EnoughSpaceAvailableInFileSystem(availableAutoUpdate.SpaceRequiredMb))
            {
                Logging.LogSection(LogSection.AutoUpdate, LogLevel.Warning, $"{jobName} - [New Service Version] Not enough space on hard drive to install new update");
                AsServerRepository.UpdateAutoUpdateFeedbackMessage(workerServer, $"{workerServer?.Servername} does not have enough space available for update files after downloading. Please try to free up {availableAutoUpdate.SpaceRequiredMb}MB disk space");
                AsServerAutoUpdateManager.UpdateAndSaveAutoUpdateForServer(availableAutoUpdate, workerServer?.Servername, AutoUpdateStatus.Failed);
                return false;
            }
            return true;
        }

        #endregion Automatic updates

        protected void ExecuteServiceUpdateCheck(string jobName)
        {
            if (!AreAutomaticUpdatesAllowed())
            {
                Logging.LogSection(LogSection.AutoUpdate, LogLevel.Info, $"{jobName} - Not allowed to check for upgrades");
                return;
            }

            var workerServer = GetAutoUpdateFetcherServer();
            // Only the fetcher server, matched case-insensitively against ScanConfig.ThisServer,
            // continues; other servers, and a missing or blank fetcher name, return without
            // changing anything.
            if (string.IsNullOrWhiteSpace(workerServer?.Servername) || !workerServer.Servername.Equals(ScanConfig.ThisServer, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            CheckForServiceUpdates(workerServer);

            // A separate context resets IsFetcherCheckingForUpdates, which CheckForServiceUpdates
            // sets to true. This runs whenever that method returns normally, including its early
            // returns.
            using (var contextManager = new ContextManager(DbContextFactory, null, null, (int)LogSection.DataAccess, "CheckForServiceUpdatesJobBase.ExecuteServiceUpdateCheck", "CheckForServiceUpdatesJob"))
            {
                var propertiesToUpdate = new Dictionary<string, object>() { { "IsFetcherCheckingForUpdates", false } };
                AsServerRepository.UpdateMultipleConfigProperties(workerServer, propertiesToUpdate, contextManager.Context);
            }
        }

        /// <summary>
        /// Check if server is responsible to check for updates. Then check if there are newer versions downloadable.
        /// </summary>
        protected void CheckForServiceUpdates(AsServer fetcherServer)
        {
            // The prerequisite checks sit outside the try below, so an exception from them
            // propagates to the caller instead of being logged here.
            if (!AutoUpdatePrerequisiteChecksSucceeded(fetcherServer, true))
            {
                return;
            }

            try
            {
                using (var dbContext = DbContextFactory.Create((int)LogSection.Database, "CheckForServiceUpdatesJobBase.CheckForServiceUpdates", "CheckForServiceUpdatesJob"))
                {
                    // The check time and the flag are saved before the throttle test, so a
                    // throttled call still records a new LastTimeCheckedForUpdates.
                    fetcherServer.LastTimeCheckedForUpdates = DateTimeService.GetDatabaseDateTime();
                    fetcherServer.IsFetcherCheckingForUpdates = true;
                    AsServerRepository.UpdateAndSave(fetcherServer, dbContext);

                    if (_lastCheckTime.HasValue)
                    {
                        // The in-memory time is compared with database time; for example, a last
                        // check at 10:00 and now 10:40 gives 0.67 hours and returns, while 11:05
                        // proceeds and stores 11:05.
                        if ((fetcherServer.LastTimeCheckedForUpdates.Value - _lastCheckTime.Value).TotalHours < 1)
                        {
                            Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, "CheckForServiceUpdates: Last update check performed on " +
                                                                                       _lastCheckTime.Value.ToString("yyyy-MM-dd HH:mm:ss") +
                                                                                       " which is less than an hour ago");
                            return;
                        }
                    }
                    _lastCheckTime = fetcherServer.LastTimeCheckedForUpdates;

                    Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, "CheckForServiceUpdates: Performing check");
                    // Sends the DLL version read at construction, the schema version, the
                    // installation mode, this server's AutoUpdateType and the token fetched by the
                    // prerequisite check.
                    var result = AutoUpdateApiManager.IsUpdateAvailable(RalvorixComponent.Agent, _currentVersion.ToString(),
                        ScanConfig.TsysConfig.Config.SchemaVersion, ScanConfig.TsysConfig.Config.InstallationMode, fetcherServer.AutoUpdateType, _licenseToken);

                    // UpdateAvailable is nullable, and null is treated the same as false.
                    if (result == null || result.UpdateAvailable != true)
                    {
                        Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, "CheckForServiceUpdates: Call to server succeeded, no update available");
                        return;
                    }

                    // The offer is accepted only when the call succeeded, a download URL is
                    // present or manual installation is flagged, and the target version parses;
                    // otherwise only a non-empty ErrorMessage is logged.
                    if (result.ResultOk == true &&
                        (!string.IsNullOrEmpty(result.DownloadUrl) ||
                         result.IsManualInstallationRequired == true) &&
                        !string.IsNullOrWhiteSpace(result.VersionToUpdateTo) &&
                        Version.TryParse(result.VersionToUpdateTo, out Version newVersion)) // version is ok and downloadable
                    {
                        Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, "CheckForServiceUpdates: Version " + result.VersionToUpdateTo + " available");
                        // reject updates without sufficient space
                        if (!EnoughSpaceAvailableInFileSystem(result.SpaceRequiredMb ?? 0))
                        {
                            Logging.LogSection(LogSection.AutoUpdate, LogLevel.Warning, "CheckForServiceUpdates: Not enough space on hard drive to install new update");
                            AsServerRepository.UpdateAutoUpdateFeedbackMessage(fetcherServer, $"{fetcherServer.Servername} does not have enough space available for update files after downloading. Please try to free up {result.SpaceRequiredMb ?? 0}MB disk space");
                            return;
                        }
                        if (!EnoughSpaceAvailableInDatabase(result.SpaceRequiredMb ?? 0))
                        {
                            Logging.LogSection(LogSection.AutoUpdate, LogLevel.Warning, "CheckForServiceUpdates: Not enough space in database to install new update");
                            AsServerRepository.UpdateAutoUpdateFeedbackMessage(fetcherServer, $"The database does not have enough space available for update files after downloading. Please try to free up {result.SpaceRequiredMb ?? 0}MB disk space");
                            return;
                        }

                        var availableVersions = AutoUpdateRepository.GetAllVersions();
                        var existingVersion = availableVersions.FirstOrDefault(autoUpdate => autoUpdate.Version == newVersion);
                        // A row with the same parsed version is reused. The method returns early
                        // only when that row's VersionInternal matches the response text exactly
                        // and its zip is not empty; a matching row with an empty zip falls through
                        // and is downloaded into again.
                        if (!availableVersions.IsNullOrEmpty() && existingVersion != null && existingVersion.VersionInternal.Equals(result.VersionToUpdateTo) && !AutoUpdateRepository.IsZipFileEmpty(existingVersion.VersionInternal, dbContext))
                        {
                            Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, "CheckForServiceUpdates: Target version is already downloaded into database");
                            return;
                        }
                        Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, $"CheckForServiceUpdates: New version found on update server. Version running [{_currentVersion}] - Version on server [{result.VersionToUpdateTo}]");

                        // A new row is inserted only when no row has this version; nullable
                        // response fields default to 0 or false.
                        if (existingVersion == null)
                        {
                            existingVersion = AutoUpdateRepository.InsertNewVersion(new AutoUpdate
                            {
                                Version = newVersion,
                                Severity = result.Severity ?? 0,
                                SpaceRequiredMb = result.SpaceRequiredMb ?? 0,
                                Description = result.Description,
                                IsManualInstallationRequired = result.IsManualInstallationRequired ?? false
                            }, dbContext);
                        }

                        // IsUpdateDownloadSuccessful writes its own feedback message on failure,
                        // so the caller only has to stop.
                        if (!IsUpdateDownloadSuccessful(existingVersion, fetcherServer, result))
                        {
                            return;
                        }

                        // Only automatic updates are marked PendingDownloadToServer here; manual
                        // ones were already set to PendingManualInstallation during the download
                        // step.
                        if (!existingVersion.IsManualInstallationRequired)
                        {
                            Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, "CheckForServiceUpdates: Setting available version to install for servers in AutoUpdateType All");
                            AsServerAutoUpdateManager.UpdateAndSaveAutoUpdateForServer(existingVersion, ScanConfig.ThisServer, AutoUpdateStatus.PendingDownloadToServer);
                        }

                        // Writing an empty message clears any earlier failure text once an update
                        // has been stored.
                        AsServerRepository.UpdateAutoUpdateFeedbackMessage(fetcherServer, string.Empty);
                        return;
                    }
                    if (!string.IsNullOrEmpty(result.ErrorMessage))
                    {
                        Logging.LogSection(LogSection.AutoUpdate, LogLevel.Warning,
                            "CheckForServiceUpdates: Call to server failed, the following error message was returned: " + result.ErrorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Database, API and download errors inside the block are logged and swallowed, so
                // ExecuteServiceUpdateCheck still goes on to reset the checking flag.
                Logging.Error("CheckForServiceUpdates: Call to server failed, the following error message was returned: " + ex.GetInnermostExceptionMessage(), ex);
            }
        }

        /// <summary>
        /// The checks run in order and stop at the first failure, each leaving a feedback message
        /// on the fetcher server: TLS 1.2 support, reachability of the check and alive URLs, then
        /// the license token when it is requested. The messages read fetcherServer.Servername
        /// directly, so a null server throws here.
        /// </summary>
        protected bool AutoUpdatePrerequisiteChecksSucceeded(AsServer fetcherServer, bool checkLicenseToken)
        {
            // Check if devices uses TLS 1.2
            if (!_registryManager.ServiceHasTls1Dot2Available(LogSection.AutoUpdate, LogLevel.Warning))
            {
                AsServerRepository.UpdateAutoUpdateFeedbackMessage(fetcherServer, "The fetcher server " + fetcherServer.Servername + " does not support TLS 1.2.");
                return false;
            }

            // Check prerequisites
            var urlsThatCantBeReached = _urlsToCheckForAccess.ServiceHasInternetAccessWithUnreachableUrls(LogSection.AutoUpdate, LogLevel.Warning);
            // A false Key means access failed; Value holds the unreachable addresses, which are
            // joined into the feedback message.
            if (!urlsThatCantBeReached.Key)
            {
                AsServerRepository.UpdateAutoUpdateFeedbackMessage(fetcherServer, "The fetcher server " + fetcherServer.Servername + " cannot reach the update server, the following addresses are not reachable: " + string.Join(", ", urlsThatCantBeReached.Value));
                return false;
            }

            if (!checkLicenseToken)
            {
                return true;
            }
            var autoUpdateEnvironment = AutoUpdateSettings.AutoUpdateEnvironment;
            // Blocks on the asynchronous call through .Result, so a faulted task surfaces as an
            // AggregateException; the token is kept in a field for the later API call.
            _licenseToken = LicenseTokenManager.GetAutoUpdateLicenseToken(autoUpdateEnvironment).Result;
            // Because && binds tighter than ||, this fails when the token object is null, or when
            // the token is blank and an error message is present; a blank token with no error
            // message passes.
            if (_licenseToken == null || string.IsNullOrWhiteSpace(_licenseToken.Token) && !string.IsNullOrWhiteSpace(_licenseToken.ErrorMessage))
            {
                Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, "CheckForServiceUpdates: Unable to retrieve license token");
                var errorMessage = _licenseToken != null && !string.IsNullOrWhiteSpace(_licenseToken.ErrorMessage)
                    ? "\r\n" + _licenseToken.ErrorMessage
                    : string.Empty;
                AsServerRepository.UpdateAutoUpdateFeedbackMessage(fetcherServer, "Not able to retrieve license token for update check" + errorMessage);
                return false;
            }
            return true;
        }

        /// <summary>
        /// For manual updates, it only records PendingManualInstallation. For automatic updates, it
        /// downloads the zip, compares its SHA-512 with FileHash ignoring case, then encrypts the
        /// bytes and saves them on the row. Each failure writes a feedback message and returns
        /// false instead of throwing.
        /// </summary>
        protected bool IsUpdateDownloadSuccessful(AutoUpdate update, AsServer asServer, IsUpdateAvailableResponse result)
        {
            try
            {
                if (update.IsManualInstallationRequired)
                {
                    Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug,
                        String.Format("CheckForServiceUpdates: Manual service installation required to update from version {0} to version {1}", _currentVersion, result.VersionToUpdateTo));
                    AsServerAutoUpdateManager.AddOrUpdateAndSaveAutoUpdateForServer(update, AutoUpdateStatus.PendingManualInstallation);
                }
                else
                {
                    Logging.LogSection(LogSection.AutoUpdate, LogLevel.Debug, "CheckForServiceUpdates: Downloading update " + result.VersionToUpdateTo + " zip file into memory");
                    AsServerAutoUpdateManager.AddOrUpdateAndSaveAutoUpdateForServer(update, AutoUpdateStatus.Downloading);
                    // The download runs on a separate task so the wait can be capped at 15
                    // minutes; the task is not cancelled on timeout and keeps running in the
                    // background.
                    var downloadTask = Task.Factory.StartNew(() =>
                    {
                        using (var webClient = new WebClient())
                        {
                            return webClient.DownloadData(result.DownloadUrl);
                        }
                    });

                    // If the task faults within the time limit, Wait throws an AggregateException,
                    // which the general catch below handles.
                    downloadTask.Wait(TimeSpan.FromMinutes(15));
                    if (!downloadTask.IsCompleted)
                    {
                        Logging.LogSection(LogSection.AutoUpdate, LogLevel.Warning, "CheckForServiceUpdates: Downloading new update process took longer than 15 minutes, retrying in next loop...");
                        AsServerRepository.UpdateAutoUpdateFeedbackMessage(asServer, "The download of the update takes longer than expected, your firewall might be blocking the download. The download will be retried in the next loop.");
                        return false;
                    }
                    var zipfile = downloadTask.Result;

                    // The hash is taken over the raw downloaded bytes, before encryption.
                    var downloadHash = ComputeSha512Hash(zipfile);
                    if (!result.FileHash.Equals(downloadHash, StringComparison.InvariantCultureIgnoreCase))
                    {
                        Logging.LogSection(LogSection.AutoUpdate, LogLevel.Warning, "CheckForServiceUpdates: Downloaded file hash doesn't match current file hash");
                        AsServerRepository.UpdateAutoUpdateFeedbackMessage(asServer, "The integrity of the downloaded file does not match the server's reported hash. Please investigate your network connection with the update server and try again.");
                        return false;
                    }
                    // This inner catch gives a database-specific message for encryption or save
                    // errors; the outer catches cover the download and the status updates.
                    try
                    {
                        var encrypted = new DataEncryption();
                        update.ZipFile = encrypted.Encrypt(zipfile);
                        AutoUpdateRepository.UpdateVersion(update);
                    }
                    catch (Exception ex)
                    {
                        Logging.Error("CheckForServiceUpdates: Saving new update into the database failed due to error: " + ex.GetInnermostExceptionMessage(), ex);
                        AsServerRepository.UpdateAutoUpdateFeedbackMessage(asServer, "Saving the downloaded update version into the database failed. Please investigate your database and try again.");
                        return false;
                    }
                }
            }
            catch (IOException ioEx)
            {
                Logging.Error("CheckForServiceUpdates: Saving new update into the SQL Server failed due to error: " + ioEx.GetInnermostExceptionMessage(), ioEx);
                // Keeps the low 16 bits of HResult, the Win32 error code part; the two codes
                // tested below are the ones this branch treats as out of space, which get the
                // disk-space message.
                var errorCode = ioEx.HResult & 0xFFFF;
                if (errorCode == 0x27 || errorCode == 0x70)
                {
                    AsServerRepository.UpdateAutoUpdateFeedbackMessage(asServer, $"There is not enough disk space available for the {update.SpaceRequiredMb}mb update. Please investigate your database settings and free up disk space.");
                }
                else
                {
                    AsServerRepository.UpdateAutoUpdateFeedbackMessage(asServer, "Saving the downloaded update version into the database failed. Please investigate your database and try again.");
                }
                return false;
            }
            catch (Exception ex)
            {
                Logging.Error("CheckForServiceUpdates: Saving new update into the SQL Server failed due to error: " + ex.GetInnermostExceptionMessage(), ex);
                AsServerRepository.UpdateAutoUpdateFeedbackMessage(asServer, "Saving the downloaded update into the database failed. Please try again later.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the 64-byte SHA-512 digest as 128 lowercase hex characters, two per byte through
        /// "x2"; callers compare it ignoring case, so an uppercase hash from the server still
        /// matches.
        /// </summary>
        protected static string ComputeSha512Hash(byte[] rawData)
        {
            // Create a SHA512 instance
            using (var sha512Hash = SHA512.Create())
            {
                // Convert the byte array to the hash value
                var bytes = sha512Hash.ComputeHash(rawData);

                // Convert byte array to a string
                var builder = new StringBuilder();
                for (var i = 0; i < bytes.Length; i++)
                {
                    builder.Append(bytes[i].ToString("x2"));
                }
                return builder.ToString();
            }
        }
    }
}
