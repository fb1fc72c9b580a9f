/*
 * Runs workgroup scans every 30 seconds and is flagged to trigger on startup. Each run calls the
 * injected service's WorkgroupScan, and the job keeps no state and ignores the event args.
 */
using System;
using PrineMex.Utilities.Jobs;
using PrineMex.Interfaces;

namespace PrineMex.Jobs
{
    /// <summary>
    /// Execute workgroup scans on the network
    /// </summary>
    public class WorkgroupScanningJob : JobDefinition
    {
        private readonly IWorkgroupScanning _workgroupScanning;

        public WorkgroupScanningJob(
            IWorkgroupScanning workgroupScanning) : base(TimeSpan.FromSeconds(30))
        {
            TriggerOnStartup = true;
            _workgroupScanning = workgroupScanning ?? throw new ArgumentNullException(nameof(workgroupScanning));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            _workgroupScanning.WorkgroupScan();
        }
    }
}
