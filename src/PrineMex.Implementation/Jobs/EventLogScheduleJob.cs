/*
 * Runs the injected event log scanning's schedule as a job, with a one-minute span passed to the
 * base and a one-minute initial delay instead of a run at startup.
 */
using System;
using System.Diagnostics;
using PrineMex.Utilities.Jobs;
using PrineMex.Interfaces;

namespace PrineMex.Jobs
{
	public class EventLogScheduleJob : JobDefinition
    {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IEventLogScanning eventLogScanning;

		public EventLogScheduleJob(IEventLogScanning eventLogScanning) : base(TimeSpan.FromMinutes(1.0), default, true)
		{
			this.eventLogScanning = eventLogScanning ?? throw new ArgumentNullException("eventLogScanning");
			base.TriggerOnStartup = false;
			base.InitialDelay = TimeSpan.FromMinutes(1.0);
		}

        public override void Execute(JobExecutionResultEventArgs e)
        {
			this.eventLogScanning.EventLogSchedule();
        }
    }
}
