/*
 * Executes the deployment process on each run by passing the database, scan configuration and time
 * service to DeploymentJobs.DeploymentProcess. The constructor null-checks all three, passes
 * TimeSpan.Zero to the base and sets TriggerOnStartup to true; the job keeps no state of its own
 * between runs.
 */
namespace PrineMex.Jobs
{
    using System;

    using global::PrineMex.BL;
    using global::PrineMex.Utilities;
    using global::PrineMex.Utilities.BaseClasses;
    using global::PrineMex.Utilities.Data;
    using global::PrineMex.Utilities.Jobs;

    public class DeploymentProcessJob : JobDefinition
    {
        private readonly IScanConfig scanConfig;

        private readonly IDB db;

        private readonly IDateTimeService dateTimeService;

        public DeploymentProcessJob(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService) : base(
            TimeSpan.Zero, null, true)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            DeploymentJobs.DeploymentProcess(this.db, this.scanConfig, this.dateTimeService);
        }
    }
}
