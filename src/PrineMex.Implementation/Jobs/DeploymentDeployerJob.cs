/*
 * Passes a database handle, scan configuration, folder connecter and clock to one static scheduler
 * call on each tick. The job keeps no state of its own between runs, so every tick starts from
 * whatever the scheduler reads at that moment.
 */
namespace PrineMex.Jobs
{
    using System;

    using Ralvorix.Scanning;
    using global::PrineMex.BL;
    using global::PrineMex.Utilities;
    using global::PrineMex.Utilities.BaseClasses;
    using global::PrineMex.Utilities.Data;
    using global::PrineMex.Utilities.Jobs;

    /// <summary>
    /// Processes the deployment schedule through DeploymentScheduler2 every 10 ms and once at
    /// startup.
    /// </summary>
    public class DeploymentDeployerJob : JobDefinition
    {
        private readonly IScanConfig scanConfig;

        private readonly IDB db;

        private readonly IFolderConnecter folderConnecter;

        private readonly IDateTimeService dateTimeService;

        /// <summary>
        /// Each dependency is checked for null here and throws ArgumentNullException at
        /// construction, so Execute can pass the fields on without checking them again.
        /// </summary>
        public DeploymentDeployerJob(
            IScanConfig scanConfig,
            IDB db,
            IFolderConnecter folderConnecter,
            IDateTimeService dateTimeService) : base(TimeSpan.FromMilliseconds(10), null, true)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.folderConnecter = folderConnecter ?? throw new ArgumentNullException(nameof(folderConnecter));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.TriggerOnStartup = true;
        }

        /// <summary>
        /// No try block wraps the scheduler call, so any exception it throws reaches the job
        /// runner.
        /// </summary>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            // The folder connecter is passed only to this call and is not used elsewhere in the
            // job.
            DeploymentScheduler2.ProcessDeploymentSchedule(this.db, this.scanConfig, this.folderConnecter, this.dateTimeService);
        }
    }
}
