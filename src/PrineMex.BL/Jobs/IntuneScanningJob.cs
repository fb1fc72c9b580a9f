/*
 * Scans Intune targets that are flagged for an immediate scan and records the outcome on each
 * target. Execute gates every run: it waits once for first-run setup, then stops if there is no
 * license, the job is interrupted or this server is unknown. It calls ScanIntune only when the
 * license grants feature access. ScanIntune tries each credential linked to a target until one
 * yields a container that is saved through a database scope, and stores an error text otherwise.
 * Each processed target then gets a new LastScanned time and ScanNow cleared, and the target cache
 * is refreshed.
 */
using EntityFramework.Toolkit;
using Ralvorix.PowerShell;
using PrineMex.BL.Mailing;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Intune;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.ScanningTargets;
using PrineMex.Utilities;
using PrineMex.Utilities.ApplicationSettings;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Credentials;
using System;
using System.Linq;
using PrineMex.Domain.Intune;
using CredTarget = PrineMex.Domain.SystemCredential;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Defines the <see cref="IntuneScanningJob" /> that manages scanning of Microsoft Intune.
    /// </summary>
    public sealed class IntuneScanningJob : JobDefinition
    {
        private readonly IFirstRunHelper firstRunHelper;
        private readonly IScanConfig scanConfiguration;
        /// <summary>
        /// Set by Interrupt and cleared by Continue; while true, Execute returns before scanning.
        /// </summary>
        private bool interrupted = default;
        /// <summary>
        /// Keeps the no-feature-access message to one entry for each stretch without access; it is
        /// reset whenever access is present.
        /// </summary>
        private bool loggedLicenseMessage = default;
        /// <summary>
        /// Once true, later runs skip waiting on the first-run helper.
        /// </summary>
        private bool firstRunHelperReleased = default;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IDateTimeService dateTimeService;
        private readonly IIntuneManager intuneManager;
        private readonly IIntuneScanningTargetRepository intuneScanningTargetRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="IntuneScanningJob"/> class.
        /// </summary>
        /// <param name="scanConfiguration">The scan configuration.</param>
        /// <param name="intuneManager">The intune manager.</param>
        /// <param name="intuneScanningTargetRepository">The intune Scanning Target Repository.</param>
        /// <param name="dbContextFactory">The DB context factory.</param>
        /// <param name="dateTimeService">The date and time Service.</param>
        /// <param name="firstRunHelper">The firstrun helper.</param>
        public IntuneScanningJob(
            IScanConfig scanConfiguration,
            IIntuneManager intuneManager,
            IIntuneScanningTargetRepository intuneScanningTargetRepository,
            IDbContextFactory dbContextFactory,
            IDateTimeService dateTimeService,
            IFirstRunHelper firstRunHelper)
            : base(TimeSpan.FromSeconds(10), jobIsCritical: true)
        {
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            this.scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            this.intuneManager = intuneManager ?? throw new ArgumentNullException(nameof(intuneManager));
            this.intuneScanningTargetRepository = intuneScanningTargetRepository ?? throw new ArgumentNullException(nameof(intuneScanningTargetRepository));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// Interrupt the job.
        /// </summary>
        public void Interrupt()
        {
            // Setting the flag first makes any later Execute run return before scanning. The
            // manager call gets this server's name, the repository and the context factory.
            interrupted = true;
            intuneManager.Interrupt(scanConfiguration.ThisServer, intuneScanningTargetRepository, dbContextFactory);
        }

        /// <summary>
        /// Continue the job.
        /// </summary>
        public void Continue()
        {
            // Only clears the flag; the next Execute run scans again if the license and server
            // checks pass.
            interrupted = false;
        }

        /// <summary>Execute the job.</summary>
        /// <param name="e">The <see cref="JobExecutionResultEventArgs"/> instance containing the event data.</param>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!firstRunHelperReleased)
            {
                // Blocks the job thread until the first-run task finishes; this happens only on
                // the first Execute call, after which the flag skips it.
                firstRunHelper.WaitForFirstRun().Wait();
                firstRunHelperReleased = true;
            }

            if (scanConfiguration.LicenseCache.HasLicense == false)
            {
                // LogOnce keeps this from repeating on every run while no license is present.
                Logging.LogOnce(LogSection.INTUNE, LogLevel.Debug, "Intune scanning: no license, no target is scanned");
                return;
            }

            // A missing entry for this server in the servers cache stops the run just like an
            // active interrupt.
            if (interrupted || scanConfiguration.TsysAsServersCache.ThisServer == null)
            {
                return;
            }

            if (scanConfiguration.LicenseCache.License.HasAccessToFeatures())
            {
                // Clearing the flag lets the no-feature-access message be logged again if access
                // is lost later.
                loggedLicenseMessage = false;
                ScanIntune();
                return;
            }

            // A licensed server without feature access logs once, then stays silent until access
            // returns and resets the flag.
            if (!loggedLicenseMessage)
            {
                Logging.LogSection((int)Logging.Ids.SectionAzureScanning, LogLevel.Debug, "This server has no license that includes IT Discovery. Ignoring Intune scanning targets.");
                loggedLicenseMessage = true;
            }
        }

        private void ScanIntune()
        {
            try
            {
                // Works on the cached targets, not a fresh database read; the cache is forced to
                // update only at the end of a pass that finishes without an exception.
                var intuneScanningTargets = scanConfiguration.IntuneScanningTargetCache.CachedItems;

                if (intuneScanningTargets.IsNullOrEmpty() || intuneScanningTargets.Count == 0)
                {
                    return;
                }

                // Only targets with ScanNow set are scanned; the rest are left untouched,
                // including their LastScanned value.
                intuneScanningTargets = intuneScanningTargets.Where(p => p.ScanNow).ToList();

                if (intuneScanningTargets.Count == 0)
                {
                    return;
                }

                Logging.LogSection((int)Logging.Ids.SectionIntuneScanning, LogLevel.Debug, "Scanning Intune");
                foreach (var intuneScanningTarget in intuneScanningTargets)
                {
                    // Each credential record assigned to the target is wrapped in a CredTarget
                    // before it is checked and used.
                    var credentials = scanConfiguration.CredentialManager.GetCredentialsForIntuneTarget(intuneScanningTarget.Id)
                                                        .Select(x => new CredTarget(x))
                                                        .Where(x => x != null)
                                                        .ToList();
                    // Clearing the error first means a successful scan leaves the target with an
                    // empty error text, dropping any message from a previous run.
                    intuneScanningTarget.ErrorText = string.Empty;

                    if (credentials.IsNullOrEmpty())
                    {
                        intuneScanningTarget.ErrorText = "No Credentials found";
                        Logging.LogSection((int)Logging.Ids.SectionIntuneScanning, LogLevel.Error, $"No Credential(s) found for target ({intuneScanningTarget.Id}). Maybe the credential profile is removed from the target?");
                    }
                    else
                    {
                        Logging.LogSection((int)Logging.Ids.SectionIntuneScanning, LogLevel.Debug, $"Found {credentials.Count} Credential(s) for target ({intuneScanningTarget.Id})");

                        var scanSucceeded = false;

                        // Credentials are tried in order: Failed stops the loop with an error
                        // text, Success attempts a scan, and any other check result moves on to
                        // the next credential. For example, with results [other, Success] the
                        // second credential is scanned.
                        foreach (var credential in credentials)
                        {
                            var validationResult = intuneManager.IsValidCredential(credential);
                            if (validationResult == CredentialCheckResult.Failed)
                            {
                                intuneScanningTarget.ErrorText = "Failed to verify credentials. Please check your Credentials. See Ralvorix server logs for more info.";
                                break;
                            }

                            if (validationResult == CredentialCheckResult.Success)
                            {
                                try
                                {
                                    // IntuneApplicationId.Value throws when the id is null; that
                                    // exception is caught below, stored as the error text, and the
                                    // next credential is tried.
                                    var intuneContainer = intuneManager.ScanIntuneContainer(credential.Username, credential.IntuneApplicationId.Value.ToString(), credential.Password);
                                    if(intuneContainer == null)
                                    {
                                        // A null container sets no error text; the next credential
                                        // is tried.
                                        continue;
                                    }
                                    // The save runs in its own context scope, disposed before the
                                    // success flag is set; a false return becomes an exception so
                                    // the catch below records it.
                                    using (var scope = dbContextFactory.Create((int)Core.BL.ContextData.IDs.SaveIntuneHardwareInfo, Core.BL.ContextData.Names.SaveScanning))
                                    {
                                        if (!intuneManager.SaveIntuneContainer(intuneContainer, scope))
                                        {
                                            throw new Exception("Failed to save Intune container to the database.");
                                        }
                                    }
                                    // The first credential whose container is saved ends the loop;
                                    // the remaining credentials are not tried.
                                    scanSucceeded = true;
                                    break;
                                }
                                catch (Exception ex)
                                {
                                    // Each later failure overwrites this, so the target keeps only
                                    // the last failure's message.
                                    intuneScanningTarget.ErrorText = ex.Message;
                                    Logging.LogSection((int)Logging.Ids.SectionIntuneScanning, LogLevel.Error, ex, null);
                                }
                            }
                        }

                        // Covers passes where no container was saved and nothing recorded a
                        // reason, for example when every check returned neither Success nor
                        // Failed, or each container came back null.
                        if (!scanSucceeded && string.IsNullOrWhiteSpace(intuneScanningTarget.ErrorText))
                        {
                            intuneScanningTarget.ErrorText = "No Credentials found";
                            Logging.LogSection((int)Logging.Ids.SectionIntuneScanning, LogLevel.Error, $"No valid Credential(s) found for target ({intuneScanningTarget.Id}).");
                        }
                    }

                    // Runs for each target whatever the scan result, so a failed target also has
                    // ScanNow cleared and is not scanned again until it is flagged anew.
                    using (var dbContext = new ContextManager(dbContextFactory, null, null, (int)Core.BL.ContextData.IDs.SaveLastScannedDateIntune, Core.BL.ContextData.Names.SaveScanning))
                    {
                        // The timestamp comes from the database date service, not the local clock.
                        intuneScanningTarget.LastScanned = dateTimeService.GetDatabaseDateTime();
                        intuneScanningTarget.ScanNow = false;
                        intuneScanningTargetRepository.UpdateAndSave(intuneScanningTarget, dbContext.Context);
                    }
                }

                // Inside the try, so an exception from any target skips both this refresh and the
                // targets after it.
                scanConfiguration.IntuneScanningTargetCache.ForceUpdate();
            }
            catch (Exception ex)
            {
                // Any failure outside the per-credential try, such as a credential lookup or a
                // target update, ends the whole pass here.
                Logging.LogSection((int)Logging.Ids.SectionIntuneScanning, LogLevel.Error, ex, null);
            }
            // Reached after a full pass or a caught exception; the early returns above skip it.
            Logging.LogSection((int)Logging.Ids.SectionIntuneScanning, LogLevel.Debug, "Request to Intune completed");
        }
    }
}
