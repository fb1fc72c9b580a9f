/*
 * Runs the active scan as a job: the base class is given a 30-second span, TriggerOnStartup is
 * set, and each Execute call passes straight to the injected scanning service.
 */
using System;
using PrineMex.IBL;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    public class ActiveScanJob : JobDefinition
    {
        private readonly IActiveScanning m_ActiveScanning;

        public ActiveScanJob(IActiveScanning activeScanning) : base(TimeSpan.FromSeconds(30), null, true)
        {
            m_ActiveScanning = activeScanning ?? throw new ArgumentNullException(nameof(activeScanning));
            TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            m_ActiveScanning.ActiveScan();
        }
    }
}
