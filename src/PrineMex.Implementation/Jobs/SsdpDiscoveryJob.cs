/*
 * Runs an SSDP discovery pass at startup and then every two minutes. The first pass listens for 10
 * seconds and later passes for 30. After the first pass it clears the discovery service's
 * first-run flag.
 */
using PrineMex.IBL;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Threading;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

namespace PrineMex.Jobs
{
    public class SsdpDiscoveryJob : JobDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISsdpDiscovery ssdpDiscovery;

        /// <summary>
        /// The value passed to DiscoverOnce; the finally block changes it to 30 after the first
        /// pass, whether that pass succeeded or not.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int scanDuration = 10;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool initialScan = true;

        public SsdpDiscoveryJob(ISsdpDiscovery ssdpDiscovery)
            : base(TimeSpan.FromMinutes(2.0))
        {
            base.TriggerOnStartup = true;
            this.ssdpDiscovery = ssdpDiscovery ?? throw new ArgumentNullException("ssdpDiscovery");
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            new ThreadExceptionHandler();
            Thread.CurrentThread.IsBackground = true;
            try
            {
                ssdpDiscovery.DiscoverOnce(scanDuration);
            }
            catch (Exception ex)
            {
                // Failures are logged at info level and not rethrown, so later runs still take
                // place.
                Logging.Info(ex, "Error during discover once");
            }
            finally
            {
                scanDuration = 30;
                // The first-run flag is cleared after the first pass even if that pass threw.
                if (initialScan)
                {
                    initialScan = false;
                    ssdpDiscovery.FirstSsdpRun = false;
                }
            }
        }
    }
}
