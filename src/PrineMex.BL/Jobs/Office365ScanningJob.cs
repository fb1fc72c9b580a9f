/*
 * Scans Office 365 targets flagged for an immediate scan and saves each result through the Office
 * 365 manager. Execute waits once for first-run setup, then skips the run without a license, while
 * interrupted, when this server is not in the servers cache, or without feature access, logging
 * that last case once. ScanOffice365 runs only on a 64-bit server, passes all of a target's
 * credentials to the manager in one call, and saves the result in a new database context for each
 * target.
 */
using EntityFramework.Toolkit;
using Ralvorix.PowerShell;
using PrineMex.BL.Mailing;
using PrineMex.DL;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Office365;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.ApplicationSettings;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Credentials;
using System;
using System.Linq;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Defines the <see cref="Office365ScanningJob" /> that manages scanning of Microsoft Office 365.
    /// </summary>
    public sealed class Office365ScanningJob : JobDefinition
    {
        private readonly IFirstRunHelper firstRunHelper;
        private readonly IScanConfig scanConfiguration;
        /// <summary>
        /// Set by Interrupt and cleared by Continue; Execute returns before scanning while it is
        /// true.
        /// </summary>
        private bool interrupted = default;
        /// <summary>
        /// Limits the no-feature-access message to one entry until access returns.
        /// </summary>
        private bool loggedLicenseMessage = default;
        private bool firstRunHelperReleased = default;
        private readonly IOffice365Manager office365Manager;
        private readonly IDbContextFactory dbContextFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="Office365ScanningJob"/> class.
        /// </summary>
        /// <param name="scanConfiguration">The scan configuration.</param>
        /// <param name="dbContextFactory">The DB context factory.</param>
        /// <param name="office365Manager">The IOffice365Manager instance.</param>
        /// <param name="firstRunHelper">The first run helper.</param>
        public Office365ScanningJob(
            IScanConfig scanConfiguration,
            IDbContextFactory dbContextFactory,
            IOffice365Manager office365Manager,
            IFirstRunHelper firstRunHelper)
            : base(TimeSpan.FromSeconds(10), jobIsCritical: true)
        {
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            this.scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.office365Manager = office365Manager ?? throw new ArgumentNullException(nameof(office365Manager));
        }

        /// <summary>
        /// Interrupt the job.
        /// </summary>
        public void Interrupt()
        {
            // Setting the flag first means Execute skips scanning from its next run; the manager
            // call gets this server's name and the context factory.
            interrupted = true;
            office365Manager.Interrupt(scanConfiguration.ThisServer, dbContextFactory);
        }

        /// <summary>
        /// Continue the job.
        /// </summary>
        public void Continue()
        {
            interrupted = false;
        }

        /// <summary>Execute the job.</summary>
        /// <param name="e">The <see cref="JobExecutionResultEventArgs"/> instance containing the event data.</param>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!firstRunHelperReleased)
            {
                // Blocks the job thread on the first run only; the flag skips the wait afterwards.
                firstRunHelper.WaitForFirstRun().Wait();
                firstRunHelperReleased = true;
            }

            if (scanConfiguration.LicenseCache.HasLicense == false)
            {
                Logging.LogOnce(LogSection.Office365Manager, LogLevel.Debug, "Office 365 scanning: no license, no target is scanned");
                return;
            }

            if (interrupted || scanConfiguration.TsysAsServersCache.ThisServer == null)
            {
                return;
            }

            // Clearing the flag lets the no-feature-access message appear again if access is later
            // lost.
            if (scanConfiguration.LicenseCache.License.HasAccessToFeatures())
            {
                loggedLicenseMessage = false;
                ScanOffice365();
                return;
            }

            if (!loggedLicenseMessage)
            {
                Logging.LogSection((int)Logging.Ids.SectionAzureScanning, LogLevel.Debug, "This server has no license that includes IT Discovery. Ignoring Office 365 scanning targets.");
                loggedLicenseMessage = true;
            }
        }

        private void ScanOffice365()
        { 
            try
            {
                // Execute has already returned when ThisServer is null. A 32-bit server leaves the
                // pass here without logging, and this return also skips the cache refresh at the
                // end.
                if(!scanConfiguration.TsysAsServersCache.ThisServer.Is64BitServer)
                {
                    return;
                }
                // The null-conditional read treats a missing cache like an empty one.
                var office365ScanningTargets = scanConfiguration.Office365ScanningTargetCache?.CachedItems;

                if (office365ScanningTargets == null || office365ScanningTargets.Count == 0)
                {
                    return;
                }

                // Only targets with ScanNow set go on; the others are left as they are.
                office365ScanningTargets = office365ScanningTargets.Where(p => p.ScanNow)
                                                                    .ToList();

                if (office365ScanningTargets.Count == 0)
                {
                    return;
                }

                Logging.LogSection((int)Logging.Ids.SectionOffice365Scanning, LogLevel.Debug, "Scanning Office 365");
                foreach (var office365ScanningTarget in office365ScanningTargets)
                {
                    // Find Credentials which are in use by the office365 target
                    var credentials = scanConfiguration.CredentialManager
                                                        .GetCredentialsForOffice365Target(office365ScanningTarget.Id)
                                                        .Select(x => new Domain.SystemCredential(x))
                                                        .ToList();
                    // All credentials go to the manager at once, so choosing among them happens
                    // inside ScanOffice365; a target with no credentials still makes a call with
                    // an empty list.
                    var office365ScanResult = office365Manager.ScanOffice365(credentials);

                    // A fresh context for each target keeps each save separate; an exception here
                    // or in the scan ends the pass for all remaining targets.
                    using (var scope = new DatabaseContext((int)Core.BL.ContextData.IDs.SaveOffice365Result, Core.BL.ContextData.Names.SaveScanning))
                    {
                        office365Manager.Save(office365ScanResult, office365ScanningTarget.Id, scope);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.LogSection((int)Logging.Ids.SectionOffice365Scanning, LogLevel.Error, ex, null);
            }
            // Runs after a full pass and after a caught exception, but the early returns above
            // skip it; the null-conditional skips it when there is no cache.
            scanConfiguration.Office365ScanningTargetCache?.ForceUpdate();
            Logging.LogSection((int)Logging.Ids.SectionOffice365Scanning, LogLevel.Debug, "Request to Office365 completed");
        }
    }
}
