/*
 * Fills the recognition queue with new, updated and expired devices on each run. This needs a
 * license with feature access, asset recognition enabled for this server, and no negotiated terms
 * on record. When negotiated terms exist, the helper sets them if unset and turns off device
 * recognition for all scan servers instead, so queueing stops. The expiry threshold comes from
 * application settings with a 14-day fallback, and any exception is logged so the next run can try
 * again.
 */
using Ralvorix.PowerShell;
using PrineMex.DL.Toolkit;
using PrineMex.IBL.Recognition;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.ApplicationSettings;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using System;
using System.Configuration;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Defines the <see cref="RecognitionFillQueueJob" />.
    /// </summary>
    public class RecognitionFillQueueJob : JobDefinition
    {
        private readonly IRecognitionQueueManager recognitionQueueManager;
        private readonly IScanConfig scanConfig;
        private readonly INegotiatedTermsManager negotiatedTermsManager;
        /// <summary>
        /// Days passed to QueueExpiredDevices; set once in the constructor.
        /// </summary>
        private readonly int expiryDays;
        private readonly IDbContextFactory contextFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecognitionFillQueueJob"/> class.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// recognitionQueueManager
        /// or
        /// scanConfig is null.
        /// </exception>
        public RecognitionFillQueueJob(IRecognitionQueueManager recognitionQueueManager, IScanConfig scanConfig, INegotiatedTermsManager negotiatedTermsManager, IDbContextFactory contextFactory)
        : base(TimeSpan.FromMinutes(10))
        {
            this.recognitionQueueManager = recognitionQueueManager ?? throw new ArgumentNullException(nameof(recognitionQueueManager));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.negotiatedTermsManager = negotiatedTermsManager ?? throw new ArgumentNullException(nameof(negotiatedTermsManager));
            this.contextFactory = contextFactory ?? throw new ArgumentNullException(nameof(contextFactory));
            TriggerOnStartup = true;
            // Triggers on startup after a two-minute initial delay.
            InitialDelay = TimeSpan.FromMinutes(2);
            string appSetting = ConfigurationManager.AppSettings[Queue.QueueExpiryDays];

            // TryParse writes the out field even when it fails, so the fallback assignment is
            // needed. "30" yields 30, a missing or non-numeric value such as "abc" yields 14, and
            // "0" parses and is kept as 0.
            if (appSetting == null || !int.TryParse(appSetting, out expiryDays))
            {
                //'14' is the default
                this.expiryDays = 14;
            }
        }

        /// <summary>
        /// Executes the job.
        /// </summary>
        /// <param name="e">The <see cref="JobExecutionResultEventArgs"/> instance containing the event data.</param>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            try
            {
                if (!(scanConfig.LicenseCache.License.HasAccessToFeatures()))
                {
                    Logging.LogSection((int)Logging.Ids.SectionAssetRecognitionProcessing, LogLevel.Debug, $"[{nameof(RecognitionFillQueueJob)}] Skip queueing since licence has no IT discovery");
                    return;
                }

                // Read from this server's entry in the servers cache.
                if (!(scanConfig.TsysAsServersCache.ThisServer.EnableAssetRecognition))
                {
                    Logging.LogSection((int)Logging.Ids.SectionAssetRecognitionProcessing, LogLevel.Debug, $"[{nameof(RecognitionFillQueueJob)}] Skip queueing since EnableAssetRecognition is disabled for this server");
                    return;
                }

                // True means queueing is skipped; the name describes the check and its side
                // effects, not the queueing decision.
                var hasNegotiatedTermsAndServerInAscRole = HasNegotiatedTermsAndCheckServerinASCRole();

                if (!hasNegotiatedTermsAndServerInAscRole)
                {
                    DoJob();
                }
            }
            catch (Exception ex)
            {
                Logging.LogSection((int)Logging.Ids.SectionAssetRecognitionProcessing, LogLevel.Error, ex, $"Failed executing {nameof(RecognitionFillQueueJob)}");
            }
        }

        /// <summary>
        /// Fills the recognition queue.
        /// </summary>
        private void DoJob()
        {
            // The three queue calls run in a fixed order; an exception in one skips the later ones
            // and is logged by Execute.
            recognitionQueueManager.QueueNewDevices();

            recognitionQueueManager.QueueUpdatedDevices();

            recognitionQueueManager.QueueExpiredDevices(expiryDays);
        }

        private bool HasNegotiatedTermsAndCheckServerinASCRole() 
        {
            // The context is disposed when the block ends, including after the early return.
            using (var db = new ContextManager(contextFactory, null, null, (int)Core.BL.ContextData.IDs.HasNegotiatedTerms, Core.BL.ContextData.Names.HasNegotiatedTerms))
            {
                if (negotiatedTermsManager.HasNegotiatedTerms(db.Context))
                {
                    // Runs before the return, so the terms are stored and recognition is disabled
                    // for every scan server within the same context.
                    negotiatedTermsManager.UpdateNegotiatedTermsIfNotSet(db.Context);
                    negotiatedTermsManager.DisableDeviceRecognitionForAllScanServers(db.Context);
                    Logging.LogSection((int)Logging.Ids.SectionAssetRecognitionProcessing, LogLevel.Debug, "Skipping ITIL queueing since the assets are managed with IT Discovery");
                    return true;
                }
            }
            // Reached only when no negotiated terms are found, which lets Execute fill the queue.
            return false;
        }
    }
}
