/*
 * Runs Azure scanning as a recurring job gated like the AWS job: one wait for the first-run
 * helper, then license, interrupt flag, server entry and feature access checks before
 * ScanAzureEnvironment runs. ScanAzureEnvironment takes the cached targets flagged to scan now and
 * tries the credentials for each target in turn until one returns resource groups. Those groups
 * are saved through the scanning manager. Every processed target then gets a new scan time, a
 * cleared scan flag and an error text of at most 500 characters, written through the repository,
 * and the target cache is refreshed at the end.
 */
using System;
using System.Linq;
using PrineMex.BL.Helper;
using PrineMex.Domain;
using PrineMex.IBL.Azure;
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
    /// Cloud Scanner Job for Azure
    /// </summary>
    public sealed class AzureScanningJob : JobDefinition
    {
        private readonly IFirstRunHelper firstRunHelper;
        private readonly IScanConfig scanConfiguration;
        /// <summary>
        /// Set by Interrupt and cleared by Continue; while it is true, Execute returns before any
        /// scanning.
        /// </summary>
        private bool interruptScan;
        /// <summary>
        /// Keeps the license-restriction message to one log line until a run with feature access
        /// resets it.
        /// </summary>
        private bool licenseWarningMessageLogged;
        /// <summary>
        /// Limits the blocking wait on the first-run helper to the first Execute of this instance.
        /// </summary>
        private bool firstRunExecuted;
        private readonly IAzureScanningManager azureScanningManager;
        private readonly IAzureScanningTargetRepository azureScanningTargetRepository;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IDateTimeService dateTimeService;

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException; the base
        /// job receives a ten-second span with the other fixed arguments.
        /// </summary>
        public AzureScanningJob(IScanConfig scanConfiguration, IAzureScanningManager azureScanningManager, IAzureScanningTargetRepository azureScanningTargetRepository,
            IDbContextFactory dbContextFactory, IDateTimeService dateTimeService, IFirstRunHelper firstRunHelper) : base(TimeSpan.FromSeconds(10), null, true)
        {
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            this.scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            this.azureScanningManager = azureScanningManager ?? throw new ArgumentNullException(nameof(azureScanningManager));
            this.azureScanningTargetRepository = azureScanningTargetRepository ?? throw new ArgumentNullException(nameof(azureScanningTargetRepository));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// The flag is set first, so later Execute calls stay idle; the manager also receives the
        /// target repository and context factory for this server's interrupt.
        /// </summary>
        public void Interrupt()
        {
            interruptScan = true;
            azureScanningManager.Interrupt(scanConfiguration.ThisServer, azureScanningTargetRepository, dbContextFactory);
        }

        public void Continue()
        {
            interruptScan = false;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!firstRunExecuted)
            {
                // Blocks the job thread; if the wait throws, the flag stays false and the wait is
                // repeated on the next run.
                firstRunHelper.WaitForFirstRun().Wait();
                firstRunExecuted = true;
            }

            if (!scanConfiguration.LicenseCache.HasLicense)
            {
                Logging.LogOnce(LogSection.AzureScanningManager, LogLevel.Debug, "Azure scanning: no license, no target is scanned");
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
                licenseWarningMessageLogged = false;
                ScanAzureEnvironment();
                return;
            }

            if (!licenseWarningMessageLogged)
            {
                Logging.LogSection(LogSection.LicenseExpired, LogLevel.Info, "Azure scanning is disabled due to license restrictions.");
                licenseWarningMessageLogged = true;
            }
        }

        /// <summary>
        /// An exception that escapes the per-target handling stops the remaining targets and skips
        /// the cache refresh, but the completion message is still logged; an early return skips
        /// that message.
        /// </summary>
        private void ScanAzureEnvironment()
        {
            try
            {
                var targetsToScan = scanConfiguration.AzureScanningTargetCache.CachedItems;
                if (targetsToScan.IsNullOrEmpty() || targetsToScan.Count == 0)
                {
                    return;
                }
                // Replaces the variable with a new list holding only flagged targets; an empty
                // result returns before the start message.
                targetsToScan = targetsToScan.Where(s => s.IsScanNow()).ToList();
                if (targetsToScan.Count == 0)
                {
                    return;
                }
                Logging.LogSection(LogSection.AzureScanningManager, LogLevel.Info, "Scanning of Azure started...");

                // Azure credentials without an application id are dropped, here and again after
                // the merge below, since ScanTarget needs that id.
                var scanningCredentials = scanConfiguration.CredentialManager.GetCredentialsForType(CredentialType.Azure).Where(x => x.AzureApplicationId != null).ToList();

                foreach (var azureScanningTarget in targetsToScan)
                {
                    // Only the first filter with non-blank text is passed to the credential check,
                    // while ScanTarget receives all filters.
                    var filter = azureScanningTarget.FiltersAsObject.FirstOrDefault(f => !String.IsNullOrWhiteSpace(f.Filter));
                    // Target-specific credentials come first, and Union drops duplicates of the
                    // general ones.
                    var credentialsForScanningTarget = scanConfiguration.CredentialManager.GetCredentialsForAzureTarget(azureScanningTarget.Id)
                        .Union(scanningCredentials).Select(s => s.ToSystemCredential()).Where(x => x.AzureApplicationId != null).ToList();

                    // Clears the previous run's error so only this run's outcome is stored.
                    azureScanningTarget.ErrorText = string.Empty;
                    if (credentialsForScanningTarget.IsNullOrEmpty())
                    {
                        azureScanningTarget.ErrorText = "No Scanning AWS credentials were found for this scanning region.";
                        Logging.LogSection(LogSection.AzureScanningManager, LogLevel.Error, $"No Scanning Azure Credentials were found for Azure target '{azureScanningTarget.Name}'.");
                    }
                    else
                    {
                        Logging.LogSection(LogSection.AzureScanningManager, LogLevel.Info, $"Found {credentialsForScanningTarget.Count} credential(s) for the target '{azureScanningTarget.Name}'");

                        // Tracks whether a credential produced saved resource groups; the loop
                        // ends at the first success.
                        var scanningSucceeded = false;                    
                        foreach (var azureCredential in credentialsForScanningTarget)
                        {
                            // An invalid credential or a subscription that is not found ends the
                            // loop with its own error text, while other non-valid results try the
                            // next credential.
                            var credentialValidResult = azureScanningManager.IsValidCredential(azureCredential, filter?.Filter);
                            if (credentialValidResult == CredentialCheckResult.IsNotValidCredentials)
                            {
                                azureScanningTarget.ErrorText = "The provided Azure credentials are invalid.";
                                break; // no need to retry on error
                            }
                            if (credentialValidResult == CredentialCheckResult.AzureSubscriptionNotFound)
                            {
                                azureScanningTarget.ErrorText = $"The provided target to scan was not found using any of the configured Azure credentials: '{azureScanningTarget.Name}'.";
                                break; // no need to retry on error
                            }
                            if (credentialValidResult != CredentialCheckResult.IsValid)
                            {
                                continue;
                            }

                            try
                            {
                                // An empty result counts as unusable, and the next credential is
                                // tried; when no credential yields groups, the missing-permissions
                                // text below applies.
                                var subscriptionResourceGroups = azureScanningManager.ScanTarget(azureCredential.Username, azureCredential.AzureApplicationId.ToString(), azureCredential.Password, azureScanningTarget.FiltersAsObject);
                                if (subscriptionResourceGroups.IsNullOrEmpty())
                                {
                                    continue;
                                }

                                using (var context = dbContextFactory.Create(153))
                                {
                                    azureScanningManager.SaveResourceGroups(subscriptionResourceGroups, context);
                                }
                                scanningSucceeded = true;
                                break;// no need to retry on next credential
                            }
                            catch (Exception exception)
                            {
                                // The message is recorded, and the loop continues with the next
                                // credential; a later success does not clear this text.
                                azureScanningTarget.ErrorText = exception.Message;
                                Logging.LogSection(LogSection.AzureScanningManager, LogLevel.Error, exception);
                            }
                        }
                        
                        if(!scanningSucceeded && String.IsNullOrWhiteSpace(azureScanningTarget.ErrorText)) // only set this error if there is no error set before
                        {
                            azureScanningTarget.ErrorText = "The supplied credentials are missing required permissions to access subscription resources.";
                            Logging.LogSection(LogSection.AzureScanningManager, LogLevel.Error, $"Missing permissions to scan subscription resources on target '{azureScanningTarget.Name}'.");
                        }
                    }

                    // Every processed target is saved, whether it succeeded, failed or had no
                    // credentials, so its cleared scan flag and scan time reach storage in every
                    // case.
                    using (var context = new DL.Toolkit.ContextManager(dbContextFactory, null, null, 176))
                    {
                        azureScanningTarget.LastScanned = dateTimeService.GetDatabaseDateTime(); // to take into account the time it took for a scan
                        azureScanningTarget.ScanNow = false;
                        if (azureScanningTarget.ErrorText?.Length > 500) // ErrorText max length is 500
                        {
                            // For example, a 620-character exception message keeps only its first
                            // 500 characters.
                            azureScanningTarget.ErrorText = azureScanningTarget.ErrorText.Substring(0, 500);
                        }
                        azureScanningTargetRepository.UpdateAndSave(azureScanningTarget, context.Context);
                    }
                }
                // Refreshes the target cache after all targets have been saved.
                scanConfiguration.AzureScanningTargetCache.ForceUpdate();
            }
            catch (Exception exception)
            {
                Logging.LogSection(LogSection.AzureScanningManager, LogLevel.Error, exception);
            }
            Logging.LogSection(LogSection.AzureScanningManager, LogLevel.Info, "Scanning of Azure completed.");
        }
    }
}
