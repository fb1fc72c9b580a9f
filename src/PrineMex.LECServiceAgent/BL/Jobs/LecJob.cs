namespace PrineMex.LECServiceAgent.BL.Jobs
{
    using System;
    using PrineMex.Utilities.Jobs;
    using PrineMex.Utilities.Logging;

    /// <summary>
    /// Lec job base class.
    /// </summary>
    public abstract class LecJob : JobDefinition
    {
        /// <summary>Executes the job.</summary>
        public abstract void ExecuteJob();

        /// <summary>
        /// Initializes a new instance of the <see cref="LecJob"/> class.
        /// </summary>
        /// <param name="jobRecurrence">Determines the interval between execution of jobs.</param>
        public LecJob(TimeSpan jobRecurrence)
            : base(jobRecurrence, enableFailSafe: true)
        {
        }

        /// <inheritdoc/>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            // A fresh id per run pairs each Starting line with its Finalized line in the log.
            var operationId = Guid.NewGuid();
            Logging.LogSection(LogSection.LecJobs, LogLevel.Debug, $"The {this.JobName} job - Starting. OperationId: {operationId}");
            // An exception from ExecuteJob skips the Finalized line and goes to the base class,
            // which was built with fail-safe on.
            this.ExecuteJob();
            Logging.LogSection(LogSection.LecJobs, LogLevel.Debug, $"The {this.JobName} job - Finalized. OperationId: {operationId}");
        }
    }
}
