/*
 * Promotes waiting deployments on each run through DeploymentScheduler2.PromoteWaitingDeployments.
 * Unlike the other deployment jobs, it takes no database object, passes a 100-millisecond TimeSpan
 * to the base and leaves TriggerOnStartup unset.
 */
namespace PrineMex.Jobs
{
    using System;

    using global::PrineMex.BL;
    using global::PrineMex.Utilities;
    using global::PrineMex.Utilities.BaseClasses;
    using global::PrineMex.Utilities.Jobs;

    public class DeploymentWaitForDeployerJob : JobDefinition
    {
        private readonly IScanConfig scanConfig;

        private readonly IDateTimeService dateTimeService;

        public DeploymentWaitForDeployerJob(IScanConfig scanConfig, IDateTimeService dateTimeService) : base(
            TimeSpan.FromMilliseconds(100), null, true)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            DeploymentScheduler2.PromoteWaitingDeployments(this.scanConfig, this.dateTimeService);
        }
    }
}
