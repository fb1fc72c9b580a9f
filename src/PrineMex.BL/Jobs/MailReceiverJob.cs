/*
 * Polls for incoming mail on every run by handing the scan configuration, folder connector, memory
 * helper and date service to MailReceiver.PollingThread. It also forces a garbage collection after
 * every hundred runs, and triggers on startup.
 */
using Ralvorix.Scanning;
using PrineMex.BL.Mailing;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Threading;
using System;
using Ralvorix.PowerShell;
using PrineMex.DL;
using System.Net.Http;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Defines the <see cref="MailReceiverJob" />.
    /// </summary>
    public class MailReceiverJob : JobDefinition
    {
        private readonly IScanConfig scanConfig;
        private readonly IMemoryHelper memoryHelper;
        private readonly IFolderConnecter folderConnecter;
        private readonly IDateTimeService dateTimeService;
        /// <summary>
        /// Counts Execute calls since the last forced collection; it is held only in memory, so a
        /// new instance starts again at zero.
        /// </summary>
        private int jobExecutionCounter;

        /// <summary>
        /// Initializes a new instance of the <see cref="MailReceiverJob"/> class.
        /// </summary>
        /// <param name="scanConfig">The scanConfig.</param>
        /// <param name="memoryHelper">The memoryHelper.</param>
        /// <param name="folderConnecter">The folderConnecter.</param>
        public MailReceiverJob(IScanConfig scanConfig, IMemoryHelper memoryHelper, IFolderConnecter folderConnecter, IDateTimeService dateTimeService) 
        : base(TimeSpan.FromMinutes(1)) 
        {
            TriggerOnStartup = true;
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.memoryHelper = memoryHelper ?? throw new ArgumentNullException(nameof(memoryHelper));
            this.folderConnecter = folderConnecter ?? throw new ArgumentNullException(nameof(folderConnecter));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            jobExecutionCounter = 0;
        }

        /// <summary>Execute the job.</summary>
        /// <param name="e">The e.</param>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            // The poll runs before the counter moves, so an exception here leaves the count
            // unchanged.
            MailReceiver.PollingThread(scanConfig, folderConnecter, memoryHelper, dateTimeService);
            jobExecutionCounter++;
            // For example, calls 1 to 99 only poll; the 100th call forces a collection and resets
            // the counter, so the next collection follows 100 calls later.
            if(jobExecutionCounter >= 100)
            {
                memoryHelper.ForceGarbageCollector();
                jobExecutionCounter = 0;
            }
        }
    }
}
