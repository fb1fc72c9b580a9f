/*
 * Job with a one-second interval that also triggers at startup. Each run asks IScanProgress to
 * process the scan queue, then pauses when something was processed.
 */
using System;
using System.Globalization;
using System.Threading;
using PrineMex.IBL;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Threading;

namespace PrineMex.BL.Jobs {
	public class ScanProgressJob : JobDefinition {
		private readonly IScanProgress scanProgress;
        public ScanProgressJob(IScanProgress scanProgress) : base(TimeSpan.FromSeconds(1)) {
			this.scanProgress = scanProgress ?? throw new ArgumentNullException(nameof(scanProgress));
			TriggerOnStartup = true;
		}

		public override void Execute(JobExecutionResultEventArgs e) {
			// Any formatting or parsing done on this thread during queue processing uses invariant
			// culture, not the server's locale.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			ThreadExceptionHandler threadExceptionHandler = new ThreadExceptionHandler();

			bool processedScanQueue = false;
			scanProgress.ProcessScanQueue(out processedScanQueue);

			if (processedScanQueue) {
				// Blocks the job thread for four seconds after a run that did work, which delays
				// the next run.
				Thread.Sleep(4000);
			}
		}
	}
}
