/*
 * Runs the privacy manager's metrics once three gates pass, in this order: this server must be the
 * one the privacy manager names, first-run setup must be done, and a license must be present. It
 * triggers on startup.
 */
using PrineMex.IBL.Privacy;
using PrineMex.Utilities.Jobs;
using System;
using PrineMex.IBL.Helper;
using PrineMex.Utilities;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Defines the <see cref="MetricsJob" />.
    /// </summary>
    public class MetricsJob : JobDefinition
    {
        private readonly IFirstRunHelper firstRunHelper;
        private readonly IPrivacyManager privacyManager;
        private readonly IScanConfig scanConfig;
        private bool firstRunHelperReleased = default;

        /// <summary>
        /// Initializes a new instance of the <see cref="MetricsJob"/> class.
        /// </summary>
        public MetricsJob(IPrivacyManager privacyManager, IScanConfig scanConfiguration, IFirstRunHelper firstRunHelper) 
            : base(TimeSpan.FromHours(12)) 
        {
            TriggerOnStartup = true;
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            this.privacyManager = privacyManager ?? throw new ArgumentNullException(nameof(privacyManager));
            this.scanConfig = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
        }

        /// <summary>Execute the job.</summary>
        /// <param name="e">The e.</param>
        public override void Execute(JobExecutionResultEventArgs e) 
        {
            // The names are compared case-insensitively, so "SRV01" matches "srv01". Any other
            // server returns before waiting and so never blocks on the first-run helper.
            if (!string.Equals(scanConfig.ThisServer, privacyManager.ServerName(), StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }
            if (!firstRunHelperReleased)
            {
                // Blocks only on the first run that passes the server check; the flag skips the
                // wait afterwards.
                firstRunHelper.WaitForFirstRun().Wait();
                firstRunHelperReleased = true;
            }

            // An unlicensed system returns silently; the job tries again on its next run.
            if (scanConfig.LicenseCache.HasLicense == false)
            {
                return;
            }

            privacyManager.RunMetrics();
        }
    }
}
