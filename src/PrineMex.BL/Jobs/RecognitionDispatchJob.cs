using PrineMex.Utilities;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Recognition;
using PrineMex.Utilities.Jobs;
using System;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Defines the <see cref="RecognitionDispatchJob" />.
    /// </summary>
    public class RecognitionDispatchJob : JobDefinition
    {
        private readonly IRecognitionDataDispatcher recognitionDataDispatcher;
        private readonly IFirstRunHelper firstRunHelper;
        private readonly IScanConfig scanConfig;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecognitionDispatchJob"/> class.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// firstRunHelper
        /// or
        /// recognitionDataDispatcher is null.
        /// or
        /// scanConfig is null.
        /// </exception>
        public RecognitionDispatchJob(IRecognitionDataDispatcher dispatcher, IFirstRunHelper firstRunHelper, IScanConfig scanConfig)
        : base(TimeSpan.FromSeconds(30))
        {
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            recognitionDataDispatcher = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        /// <summary>
        /// Executes the job.
        /// </summary>
        /// <param name="e">The <see cref="JobExecutionResultEventArgs"/> instance containing the event data.</param>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            // Steps aside during first-run mode, when new-install dispatching is active instead.
            if (!(firstRunHelper.IsSystemInFirstRunMode()) && scanConfig.LicenseCache.License.HasAccessToFeatures())
            {
                try
                {
                    // The Wait call blocks the job until the dispatch finishes and wraps its
                    // failures in an AggregateException, which is logged here.
                    recognitionDataDispatcher.DispatchUsingPeek().Wait();
                }
                catch (Exception ex)
                {
                    Logging.LogSection((int)Logging.Ids.SectionAssetRecognitionProcessing, LogLevel.Error, ex, "Failed to dispatch recognition jobs");
                }
            }
        }
    }
}
