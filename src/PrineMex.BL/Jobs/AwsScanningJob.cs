/*
 * Runs AWS EC2 scanning as a recurring job. Each Execute waits once for the first-run helper, then
 * checks the license, the interrupt flag, this server's cache entry and feature access before it
 * calls ScanAwsRegions. ScanAwsRegions takes the cached regions flagged to scan now and expands a
 * flagged region-0 target into sub-targets for the active regions. It then checks and uses every
 * credential for each target through the AWS manager. Each target's scan flag is cleared, and the
 * scan time of each target that is not a sub-target is stored through the repository before the
 * region cache is refreshed. Interrupt and Continue toggle a flag that Execute reads, so an
 * interrupted job stays idle until Continue is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.BL.Helper;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Cloud Scanner Job for AWS
    /// </summary>
    public sealed class AwsScanningJob : JobDefinition
    {
        private readonly IFirstRunHelper firstRunHelper;
        private readonly IScanConfig scanConfiguration;
        /// <summary>
        /// Set by Interrupt and cleared by Continue; while it is true, Execute returns before any
        /// scanning.
        /// </summary>
        private bool interruptScan;
        /// <summary>
        /// Keeps the license-restriction message to one log line for each stretch of restricted
        /// runs; it is reset whenever a run has feature access, so a later loss of access logs the
        /// message again.
        /// </summary>
        private bool licensWarningMessageLogged;
        /// <summary>
        /// Limits the blocking wait on the first-run helper to the first Execute of this instance.
        /// </summary>
        private bool firstRunExecuted;
        private readonly IAwsScanningRegionRepository awsScanningRegionRepository;
        private readonly IAwsManager awsManager;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IDateTimeService dateTimeService;

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException; the base
        /// job receives a ten-second span with the other fixed arguments.
        /// </summary>
        public AwsScanningJob(IScanConfig scanConfiguration, IAwsManager awsManager, IAwsScanningRegionRepository awsScanningRegionRepository, 
            IDbContextFactory dbContextFactory, IDateTimeService dateTimeService, IFirstRunHelper firstRunHelper) : base(TimeSpan.FromSeconds(10), null, true)
        {
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            this.scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            this.awsManager = awsManager ?? throw new ArgumentNullException(nameof(awsManager));
            this.awsScanningRegionRepository = awsScanningRegionRepository ?? throw new ArgumentNullException(nameof(awsScanningRegionRepository));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// The flag is set before the AWS manager is told to interrupt for this server, so later
        /// Execute calls skip scanning until Continue clears it.
        /// </summary>
        public void Interrupt()
        {
            interruptScan = true;
            awsManager.Interrupt(scanConfiguration.ThisServer, dbContextFactory);
        }

        public void Continue()
        {
            interruptScan = false;
        }

        /// <summary>
        /// The checks run in a fixed order: first-run wait, license presence, interrupt or missing
        /// server entry, feature access. Only the feature-access branch scans.
        /// </summary>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!firstRunExecuted)
            {
                // Blocks the job thread on the task; the flag is set only after the wait returns,
                // so an exception here leaves the wait to be repeated on the next run.
                firstRunHelper.WaitForFirstRun().Wait();
                firstRunExecuted = true;
            }

            if (!scanConfiguration.LicenseCache.HasLicense)
            {
                Logging.LogOnce(LogSection.AwsScanningManager, LogLevel.Debug, "AWS scanning: no license, no region is scanned");
                return;
            }

            // A pending interrupt or a missing entry for this server in the server cache skips the
            // run without logging.
            if (interruptScan || scanConfiguration.TsysAsServersCache.ThisServer == null)
            {
                return;
            }

            if (scanConfiguration.LicenseCache.License.HasAccessToFeatures())
            {
                licensWarningMessageLogged = false;
                ScanAwsRegions();
                return;
            }

            if (!licensWarningMessageLogged)
            {
                Logging.LogSection(LogSection.LicenseExpired, LogLevel.Info, "AWS scanning is disabled due to license restrictions.");
                licensWarningMessageLogged = true;
            }
        }

        /// <summary>
        /// A handled exception is followed by the completion message, but the early return when
        /// nothing is flagged skips it.
        /// </summary>
        private void ScanAwsRegions()
        {
            try
            {
                // Works on a new list built from the cached items, so the sub-targets appended
                // below are added to this list and not to the cache collection.
                List<AwsScanningRegion> regionsToScan = scanConfiguration.AwsScanningRegions?.CachedItems.ToList();
                if (regionsToScan.IsNullOrEmpty() || !regionsToScan.Any(s => s.IsScanNow()))
                {
                    return;
                }
                Logging.LogSection(LogSection.AwsScanningManager, LogLevel.Info, "Scanning of AWS started...");
                

                // AWS credentials with a non-empty user name apply to every target and are merged
                // with each target's own credentials further down.
                var scanningCredentials = scanConfiguration.CredentialManager.GetCredentialsForType(CredentialType.Aws).Where(x => !string.IsNullOrEmpty(x.Username)).ToList();
                int apiRegionId = 0;
                
                bool addedAllRegionParentItem = false;
                // Only saved when a flagged region-0 target is found and takes its place.
                AwsScanningRegion parentScanningTarget = new AwsScanningRegion();      
                
                // A flagged target of region 0 stands for "all regions". It is expanded into
                // one target per active region, and those are scanned as sub-targets.
                if (regionsToScan.Any(x => x.IsScanNow() && x.RegionId == apiRegionId))
                {        
                    // If several region-0 targets are flagged, only the first becomes the parent
                    // and is saved at the end.
                    parentScanningTarget = regionsToScan.First(x => x.IsScanNow() && x.RegionId == apiRegionId);
                    addedAllRegionParentItem = true;       
                    using (var context = dbContextFactory.Create(105))
                    {
                        // Only sub-targets whose region is active are appended; their IsScanNow
                        // result decides below whether they are scanned.
                        regionsToScan.AddRange(awsManager.CreateAllAwsScanningRegions(parentScanningTarget, context).Where(scanningRegion => scanningRegion.Region.Active));
                    }
                }

                // Becomes true once any ScanAwsEc2 call returns without throwing; it decides
                // whether the parent receives the collected error texts.
                bool regionsScanned = false;
                // Collects error texts from sub-targets only; duplicates are removed when they are
                // joined onto the parent.
                var scanningErrors = new List<string>();
                foreach (AwsScanningRegion scanningTarget in regionsToScan)
                {
                    if (!scanningTarget.IsScanNow())
                    {
                        continue;
                    }
                    // With a parent expanded, every target whose region id is not 0 counts as a
                    // sub-target, including flagged targets read from the cache, and flagged
                    // region-0 entries are skipped because the sub-targets do their work.
                    bool isSubTarget = addedAllRegionParentItem && scanningTarget.Region.Id != apiRegionId;
                    if (addedAllRegionParentItem && !isSubTarget)
                    {
                        continue;
                    }

                    // Union drops duplicates between the target's own credentials and the general
                    // ones, keeping the target's own first, before each is converted.
                    var credentialsForScanningTarget = scanConfiguration.CredentialManager.GetCredentialsForAwsScanningRegion(scanningTarget.Id).Union(scanningCredentials).Select(s => s.ToSystemCredential()).ToList();

                    // Clears the previous run's error before this run sets a new one.
                    scanningTarget.ErrorText = string.Empty;
                    if (credentialsForScanningTarget.IsNullOrEmpty())
                    {
                        scanningTarget.ErrorText = "No Scanning AWS credentials were found for this scanning region.";
                        Logging.LogSection(LogSection.AwsScanningManager, LogLevel.Error, $"No Scanning AWS Credentials were found for region '{scanningTarget.Region.Name}'.");
                    }

                    // An invalid credential ends the loop, other non-valid results move on, and
                    // each valid credential runs a scan; a success does not stop the loop, so
                    // every valid credential scans the region.
                    foreach (var awsCredential in credentialsForScanningTarget)
                    {
                        var credentialValidResult = awsManager.IsValidCredentialsAndRegion(awsCredential.Username, awsCredential.Password, scanningTarget);
                        if (credentialValidResult == CredentialCheckResult.IsNotValidCredentials)
                        {
                            scanningTarget.ErrorText = "The provided AWS credentials are invalid.";
                            if (isSubTarget)
                            {
                                scanningErrors.Add("The provided AWS credentials are invalid.");
                                break;
                            }
                            break; // no need to retry on error
                        }
                        if (credentialValidResult != CredentialCheckResult.IsValid)
                        {
                            if (isSubTarget) // due to adding all regions the error results are only persisted for the result
                            {
                                scanningErrors.Add(scanningTarget.ErrorText);
                            }
                            continue;
                        }

                        // Each scan gets its own context, and a failing scan is only logged, so
                        // the remaining credentials still run.
                        using (var context = dbContextFactory.Create(152))
                        {
                            try
                            {
                                awsManager.ScanAwsEc2(awsCredential.Username, awsCredential.Password, scanningTarget.Region.Code, context);
                                regionsScanned = true;
                            }
                            catch (Exception exception)
                            {
                                Logging.LogSection(LogSection.AwsScanningManager, LogLevel.Error, $"An error occurred while scanning the region.\n\n{exception}\n{exception.InnerException}\n{exception.InnerException?.Message}\n{exception.InnerException?.InnerException}");
                            }
                        }
                    }

                    // The flag is cleared in memory for every processed target, but only targets
                    // that are not sub-targets are saved here.
                    scanningTarget.ScanNow = false;
                    if (!isSubTarget)
                    {
                        using (var context = dbContextFactory.Create(171))
                        {
                            scanningTarget.LastScanned = dateTimeService.GetDatabaseDateTime(); // to take into account the time it took for a scan
                            awsScanningRegionRepository.AddOrUpdateAndSave(scanningTarget, context);
                        }
                    }
                }

                // Without any successful scan, the parent gets the distinct sub-target errors
                // joined, e.g. "A", "A", "B" becomes "A| B"; otherwise it keeps the text it was
                // read with, since the loop skipped it before clearing.
                if (addedAllRegionParentItem)
                {
                    parentScanningTarget.ScanNow = false;
                    if (!regionsScanned)
                    {
                        parentScanningTarget.ErrorText = string.Join("| ", scanningErrors.Distinct());
                    }
                    using (var context = dbContextFactory.Create(184))
                    {
                        parentScanningTarget.LastScanned = dateTimeService.GetDatabaseDateTime(); // to take into account the time it took for a scan
                        awsScanningRegionRepository.AddOrUpdateAndSave(parentScanningTarget, context);
                    }
                }

                // Refreshes the region cache after the saves above.
                scanConfiguration.AwsScanningRegions?.ForceUpdate();
            }
            catch (Exception exception)
            {
                Logging.LogSection(LogSection.AwsScanningManager, LogLevel.Error, exception);
            }
            Logging.LogSection(LogSection.AwsScanningManager, LogLevel.Info, "Scanning of AWS completed.");
        }
    }
}
