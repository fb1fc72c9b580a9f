/*
 * Dispatches recognition data while the system is in first-run mode, then cancels itself. Each run
 * waits once for first-run setup and returns Cancelled once first-run mode has ended. Otherwise it
 * blocks on a peek-based dispatch and logs any failure. The interval defaults to ten seconds and
 * can be changed in application settings.
 */
using EntityFramework.Toolkit;
using Ralvorix.PowerShell;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Recognition;
using PrineMex.Utilities;
using PrineMex.Utilities.ApplicationSettings;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using System;
using System.Configuration;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Defines the <see cref="RecognitionNewInstallDispatchJob" />.
    /// </summary>
    public class RecognitionNewInstallDispatchJob : JobDefinition
    {
        private readonly IFirstRunHelper firstRunHelper;
        private readonly IRecognitionDataDispatcher recognitionDataDispatcher;
        private bool firstRunHelperReleased = default;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecognitionNewInstallDispatchJob"/> class.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// firstRunHelper
        /// </exception>
        public RecognitionNewInstallDispatchJob(IRecognitionDataDispatcher dispatcher, IFirstRunHelper firstRunHelper)
        : base(TimeSpan.FromSeconds(10), null, false)
        {
            string appSetting = ConfigurationManager.AppSettings[Queue.NewInstallIntervalInSeconds];

            // For example, "5" sets a five-second interval; a missing or non-integer value keeps
            // the ten seconds passed to the base.
            if (appSetting != null && int.TryParse(appSetting, out int seconds))
            {
                Interval = TimeSpan.FromSeconds(seconds);
            }

            TriggerOnStartup = true;
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            this.recognitionDataDispatcher = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));
        }

        /// <summary>
        /// Executes the job.
        /// </summary>
        /// <param name="e">The <see cref="JobExecutionResultEventArgs"/> instance containing the event data.</param>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!firstRunHelperReleased)
            {
                // Blocks the thread on the first run only; the flag skips the wait later.
                firstRunHelper.WaitForFirstRun().Wait();
                firstRunHelperReleased = true;
            }
            // cancel this job if not needed anymore
            if (!(firstRunHelper.IsSystemInFirstRunMode()))
            {
                // Marks the run as cancelled for the job runner; nothing is dispatched.
                e.ReturnStatus = JobReturnStatus.Cancelled;
                return;
            }
            
            try
            {
                // Wait rethrows dispatch failures wrapped in an AggregateException; the catch logs
                // it, so the exception does not leave Execute.
                recognitionDataDispatcher.DispatchUsingPeek().Wait();
            }
            catch (Exception ex)
            {
                Logging.LogSection((int)Logging.Ids.SectionAssetRecognitionProcessing, LogLevel.Error, ex, "Failed to dispatch new install recognition jobs.");
            }
        }
    }
}
