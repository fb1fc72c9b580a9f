using System;
using PrineMex.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Job that checks if there is a file waiting in the local scanfile cache that should be send to the server.
    /// </summary>
    public class GetScanFallBackFileJob : JobDefinition
    {
        /// <summary>
        /// IPushScanning objct with the fallbackfile handling from the local scanfile cache.
        /// </summary>
        readonly IPushScanning _pushScanning;

        /// <summary>
        /// Constructor for GetScanFallBackFileJob.
        /// </summary>
        /// <param name="pushScanning">IPushScanning object with the fallbackfile handling.</param>
        public GetScanFallBackFileJob(IPushScanning pushScanning)
            : base(TimeSpan.FromSeconds(1))
        {
            // Runs every second and also at startup, so cached scan files are sent soon after the
            // service starts.
            _pushScanning = pushScanning ?? throw new ArgumentNullException(nameof(pushScanning));
            TriggerOnStartup = true;
        }

        /// <inheritdoc />
        public override void Execute(JobExecutionResultEventArgs e)
        {
            _pushScanning.GetScanFallBackFile();
        }
    }
}
