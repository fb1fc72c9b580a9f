/*
 * Starts run-now deployments on each execution through DeploymentScheduler.StartRunNowDeployments,
 * using the database, scan configuration and time service. The constructor rejects null for any of
 * them, passes a 10-millisecond TimeSpan to the base and sets TriggerOnStartup to true; the job
 * holds no per-run state.
 */
namespace PrineMex.Jobs
{
    using System;

    using global::PrineMex.BL;
    using global::PrineMex.Utilities;
    using global::PrineMex.Utilities.BaseClasses;
    using global::PrineMex.Utilities.Data;
    using global::PrineMex.Utilities.Jobs;

    public class DeploymentScheduleStarterJob : JobDefinition
    {
        private readonly IScanConfig scanConfig;

        private readonly IDB db;

        private readonly IDateTimeService dateTimeService;

        public DeploymentScheduleStarterJob(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService) : base(
            TimeSpan.FromMilliseconds(10), null, true)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            DeploymentScheduler.StartRunNowDeployments(this.db, this.scanConfig, this.dateTimeService);
        }
    }
}
