/*
 * Checks package deployment schedules on each run through
 * DeploymentScheduler.CheckPackageSchedules, using the database, scan configuration and time
 * service. The constructor null-checks each one, gives the base a 500-millisecond TimeSpan and
 * sets TriggerOnStartup to true; no state is kept between runs.
 */
namespace PrineMex.Jobs
{
    using System;

    using global::PrineMex.BL;
    using global::PrineMex.Utilities;
    using global::PrineMex.Utilities.BaseClasses;
    using global::PrineMex.Utilities.Data;
    using global::PrineMex.Utilities.Jobs;

    public class DeploymentScheduleJob : JobDefinition
    {
        private readonly IScanConfig scanConfig;

        private readonly IDB db;

        private readonly IDateTimeService dateTimeService;

        public DeploymentScheduleJob(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService) : base(
            TimeSpan.FromMilliseconds(500), null, true)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            DeploymentScheduler.CheckPackageSchedules(this.db, this.scanConfig, this.dateTimeService);
        }
    }
}
