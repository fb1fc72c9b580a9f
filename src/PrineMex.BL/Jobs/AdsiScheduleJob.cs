/*
 * Runs the ADSI schedule check as a job: the base class is given a one-minute span,
 * TriggerOnStartup is set, and each Execute call passes straight to the injected scanning service.
 */
using System;
using PrineMex.IBL;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    public class AdsiScheduleJob : JobDefinition
    {
        private readonly IAdsiScheduleScanning m_AdsiScheduleScanning;

        public AdsiScheduleJob(IAdsiScheduleScanning adsiScheduleScanning) : base(TimeSpan.FromMinutes(1), null, true)
        {
            m_AdsiScheduleScanning = adsiScheduleScanning ?? throw new ArgumentNullException(nameof(adsiScheduleScanning));
            TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            m_AdsiScheduleScanning.ADSISchedule();
        }
    }
}
