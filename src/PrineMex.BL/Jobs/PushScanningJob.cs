using Ralvorix.Scanning;
using PrineMex.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using System;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Defines the <see cref="PushScanningJob" /> that manages internal push scanning functionality.
    /// </summary>
    public class PushScanningJob : JobDefinition
    {
        private readonly IPushScanning pushScanning;

        /// <summary>
        /// Initializes a new instance of the <see cref="PushScanningJob"/> class.
        /// </summary>
        public PushScanningJob(IPushScanning pushScanning)
        : base(TimeSpan.FromSeconds(1))
        {
            this.pushScanning = pushScanning ?? throw new ArgumentNullException(nameof(pushScanning));
            TriggerOnStartup = true;
        }

        /// <summary>Execute the job.</summary>
        /// <param name="e">The e.</param>
        public override void Execute(JobExecutionResultEventArgs e) => pushScanning.PushIt();
    }
}
