using Ralvorix.Scanning;
using PrineMex.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using System;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Defines the <see cref="LsFallBackJob" />.
    /// </summary>
    public class LsFallBackJob : JobDefinition
    {
        private readonly IPushScanning pushScanning;

        /// <summary>
        /// Initializes a new instance of the <see cref="LsFallBackJob"/> class.
        /// </summary>
        public LsFallBackJob(IPushScanning pushScanning)
        : base(TimeSpan.FromSeconds(1))
        {
            this.pushScanning = pushScanning ?? throw new ArgumentNullException(nameof(pushScanning));
            // Runs on a one-second interval and also fires once at startup.
            TriggerOnStartup = true;
        }

        /// <summary>Execute the job.</summary>
        /// <param name="e">The e.</param>
        public override void Execute(JobExecutionResultEventArgs e) => pushScanning.ScanFallBack();
    }
}
