/*
 * Scans Chrome OS scanning targets that are flagged for scanning and records the outcome on each
 * target. On its first run the job waits once for first-run setup. Each run then checks the
 * licence and this server's entry before anything is scanned. For each target it tries the
 * target's credentials in order until one is valid and its device list is saved, and it logs every
 * saved device's asset to scan history. Whatever the outcome, each target then gets its last-scan
 * time, a cleared scan-now flag and an error text of at most 500 characters.
 */
namespace PrineMex.Jobs
{
    using System;
    using System.Data.Entity;
    using System.Linq;

    using EntityFramework.Toolkit;

    using global::PrineMex.BL;
    using global::PrineMex.DL.Toolkit;
    using global::PrineMex.Domain;
    using global::PrineMex.Domain.ScanningTargets;
    using global::PrineMex.IBL;
    using global::PrineMex.IBL.Helper;
    using global::PrineMex.IDL.ScanningTargets;
    using global::PrineMex.IDL.Toolkit;
    using global::PrineMex.Utilities;
    using global::PrineMex.Utilities.BaseClasses;
    using global::PrineMex.Utilities.Credentials;
    using global::PrineMex.Utilities.ELinq;
    using global::PrineMex.Utilities.HttpClient;
    using global::PrineMex.Utilities.Jobs;
    using global::PrineMex.Utilities.Logging;
    using global::PrineMex.Utilities.Strings;

    public sealed class ChromeOsScanningJob : JobDefinition
    {
        private readonly IFirstRunHelper firstRunHelper;

        private readonly IScanConfig scanConfiguration;

        /// <summary>
        /// While true, Execute returns before any licence feature check or scan; Continue resets it
        /// to false.
        /// </summary>
        private bool canceled;

        /// <summary>
        /// Remembers that the "outdated licence" message was already logged, so it appears once per
        /// stretch of refusals rather than on every run.
        /// </summary>
        private bool canNotStart;

        /// <summary>
        /// Ensures the blocking first-run wait happens only on the first Execute of this instance.
        /// </summary>
        private bool hasWaitedForFirstRun;

        private readonly IChromeOsManager chromeOsManager;

        private readonly IChromeOsScanningTargetRepository chromeOsScanningTargetRepository;

        private readonly IScanHistory scanHistory;

        private readonly IDateTimeService dateTimeService;

        private readonly IDbContextFactory dbContextFactory;

        /// <summary>
        /// Every dependency is null-checked here, so the rest of the class uses the fields without
        /// further checks; the manager parameter is spelled chromeOsMager.
        /// </summary>
        public ChromeOsScanningJob(
            IScanConfig scanConfiguration,
            IDbContextFactory dbContextFactory,
            IChromeOsManager chromeOsMager,
            IChromeOsScanningTargetRepository chromeOsScanningTargetRepository,
            IScanHistory scanHistory,
            IDateTimeService dateTimeService,
            IFirstRunHelper firstRunHelper)
            : base(TimeSpan.FromSeconds(10), null, true)
        {
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            this.scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.chromeOsManager = chromeOsMager ?? throw new ArgumentNullException(nameof(chromeOsMager));
            this.chromeOsScanningTargetRepository = chromeOsScanningTargetRepository
                                                    ?? throw new ArgumentNullException(
                                                        nameof(chromeOsScanningTargetRepository));
            this.scanHistory = scanHistory ?? throw new ArgumentNullException(nameof(scanHistory));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public void Continue()
        {
            this.canceled = false;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!this.hasWaitedForFirstRun)
            {
                // Blocks the job thread synchronously on the returned task; later runs skip it
                // because of the flag set next.
                this.firstRunHelper.WaitForFirstRun().Wait();
                this.hasWaitedForFirstRun = true;
            }

            // Without a licence no target is scanned; LogOnce keeps repeated runs from writing the
            // same debug line each time.
            if (!this.scanConfiguration.LicenseCache.HasLicense)
            {
                Logging.LogOnce(LogSection.ChromeOs, LogLevel.Debug, "Chrome OS scanning: no license, no target is scanned");
                return;
            }

            // Also returns when ThisServer is null, so a machine without its own server entry
            // never scans.
            if (this.canceled || this.scanConfiguration.TsysAsServersCache.ThisServer == null)
            {
                return;
            }

            /* Licensing: ChromeOs Scanning */
            if (this.scanConfiguration.LicenseCache.License.HasAccessToFeatures())
            {
                // Clearing the flag here means a later loss of feature access logs its message
                // again.
                this.canNotStart = false;
                this.ScanChromeOs();
            }
            else
            {
                // Logs only on the transition into the refused state; canNotStart stays true until
                // access returns.
                if (!this.canNotStart)
                {
                    Logging.LogSection(
                        LogSection.ChromeOs,
                        LogLevel.Verbose,
                        "Skipping Chrome OS Scanning due to outdated unlimited asset license.");
                    this.canNotStart = true;
                }
            }
        }

        private void ScanChromeOs()
        {
            try
            {
                var targetsToScan = this.scanConfiguration.ChromeOsScanningTargetCache.CachedItems;
                if (targetsToScan.IsNullOrEmpty() || targetsToScan.Count == 0)
                {
                    return;
                }

                // Narrows the cached targets to those whose IsScanNow is true; if none match, the
                // run ends without the "Ended" log line.
                targetsToScan = targetsToScan.Where(a => a.IsScanNow()).ToList();
                if (targetsToScan.Count == 0)
                {
                    return;
                }

                Logging.LogSection(LogSection.ChromeOsHost, LogLevel.Verbose, "ScanningJob: Trigger Chrome OS scanning");

                foreach (var target in targetsToScan)
                {
                    // Starts each target with empty error text, because the checks below decide
                    // whether to add a generic message by testing whether the text is still blank.
                    target.ErrorText = string.Empty;

                    // Converts each credential to a SystemCredential and uses empty strings for a
                    // null display name, username or password; JsonKey is converted without a null
                    // check.
                    var systemCredentials = this.scanConfiguration.CredentialManager
                        .GetCredentialsForChromeOsTarget(target.Id).Select(
                            (ICredential credential) => new SystemCredential(
                                credential.DisplayName ?? string.Empty,
                                credential.Username ?? string.Empty,
                                credential.Password == null ? string.Empty : MyStrings.SecureStringToString(credential.Password))
                            {
                                JsonKey = MyStrings.SecureStringToString(credential.JsonKey)
                            }).ToList();

                    // With no credentials the target is still timestamped and its scan-now flag
                    // cleared below, so it is not retried until it is flagged again.
                    if (systemCredentials.IsNullOrEmpty())
                    {
                        target.ErrorText = "No credentials found";
                        Logging.LogSection(
                            LogSection.ChromeOsHost,
                            LogLevel.Error,
                            $"No credentials found for scanning target '{target.Id}'");
                    }
                    else
                    {
                        Logging.LogSection(
                            LogSection.ChromeOsHost,
                            LogLevel.Verbose,
                            $"{systemCredentials.Count} credential(s) found for scanning target '{target.Id}'");

                        var successful = false;
                        // Credentials are tried in list order; an invalid credential is skipped
                        // silently, and the loop stops at the first API error or the first
                        // successful save.
                        foreach (var systemCredential in systemCredentials)
                        {
                            var credentialCheck = this.chromeOsManager.IsValidCredential(systemCredential);
                            // An API error ends the attempts for this target, because the
                            // remaining credentials would go through the same API.
                            if (credentialCheck == CredentialCheckResult.APIError)
                            {
                                target.ErrorText = "Could not connect to the Google API.";
                                break;
                            }

                            if (credentialCheck == CredentialCheckResult.Valid)
                            {
                                try
                                {
                                    var chromeOsList = this.chromeOsManager.ScanTarget(
                                        systemCredential.Username,
                                        systemCredential.JsonKey);
                                    // An empty or null device list does not count as success, so
                                    // the next credential is tried and successful stays false.
                                    if (chromeOsList.IsNullOrEmpty())
                                    {
                                        continue;
                                    }

                                    // Uses one context per successful scan; the list returned by
                                    // SaveChromeOsDevices supplies the assets that are logged, in
                                    // the same context.
                                    using (var dbContext = this.dbContextFactory.Create())
                                    {
                                        chromeOsList = this.chromeOsManager.SaveChromeOsDevices(chromeOsList, dbContext);

                                        foreach (var chromeOs in chromeOsList)
                                        {
                                            var asset = chromeOs.Asset;
                                            this.LogUploadedAsset(asset, ScanMethod.ChromeOs, string.Empty, dbContext);
                                        }
                                    }

                                    // Success is marked only after saving and logging both finish,
                                    // so an exception in either falls through to the catch and the
                                    // next credential.
                                    successful = true;
                                    break;
                                }
                                catch (Exception exception)
                                {
                                    // The message stays on the target even if a later credential
                                    // succeeds, because nothing clears ErrorText on success; for
                                    // example, A throws "timeout" and B saves, and "timeout"
                                    // remains.
                                    target.ErrorText = exception.Message;
                                    Logging.LogSection(LogSection.ChromeOsHost, LogLevel.Error, exception);
                                }
                            }
                        }

                        // Adds the generic message only when nothing more specific was recorded;
                        // if every credential was Invalid, the result is "No valid credentials
                        // found", while an API error keeps its own text.
                        if (!successful && string.IsNullOrWhiteSpace(target.ErrorText))
                        {
                            target.ErrorText = "No valid credentials found";
                            Logging.LogSection(
                                LogSection.ChromeOsHost,
                                LogLevel.Error,
                                $"No valid or working credentials found for scanning target '{target.Id}'");
                        }
                    }

                    // The end time of the scan(timestamp)
                    using (var context = new ContextManager(this.dbContextFactory))
                    {
                        // Runs for every filtered target, successful or not; setting ScanNow to
                        // false stops the target being scanned again until it is flagged.
                        target.LastScanned = this.dateTimeService.GetDatabaseDateTime();
                        target.ScanNow = false;

                        // Caps the stored text at 500 characters, so a 620-character exception
                        // message keeps its first 500; a null ErrorText gives a null length and is
                        // left alone.
                        if (target.ErrorText?.Length > 500)
                        {
                            target.ErrorText = target.ErrorText.Substring(0, 500);
                        }

                        // Each target is saved on its own, so earlier targets keep their results
                        // even if a later one throws into the outer catch.
                        this.chromeOsScanningTargetRepository.UpdateAndSave(target, context.Context);
                    }
                }

                // Update the changes
                this.scanConfiguration.ChromeOsScanningTargetCache.ForceUpdate();
            }
            catch (Exception exception)
            {
                // Any exception that escapes aborts the remaining targets and the cache refresh;
                // it is logged, and the end message below is still written.
                Logging.LogSection(LogSection.ChromeOsHost, LogLevel.Error, exception);
            }

            Logging.LogSection(LogSection.ChromeOsHost, LogLevel.Verbose, "ScanningJob: Ended Chrome OS scanning");
        }

        /// <summary>
        /// Builds a scan-history record for one asset. LoggedOn is the asset's Lasttried, or the
        /// current database time when that is null, and a null description becomes an empty string.
        /// </summary>
        private void LogUploadedAsset(
            global::PrineMex.Domain.Asset asset,
            ScanMethod scanMethod,
            string description,
            IDbContext dbContext)
        {
            var scannedAsset = new BaseClasses.Asset
                        {
                            AssetID = asset.Id.ToString(),
                            ScanMethod = scanMethod,
                            ScanMethodDescription = string.IsNullOrEmpty(description) ? string.Empty : description,
                            LoggedOn = asset.Lasttried ?? this.dateTimeService.GetDatabaseDateTime()
                        };

            // Casts through object to DbContext to reach its connection, so the history entry goes
            // through the same connection the devices were saved with.
            this.scanHistory.LogScan(scannedAsset, ((DbContext)(object)dbContext).Database.Connection);
        }
    }
}
