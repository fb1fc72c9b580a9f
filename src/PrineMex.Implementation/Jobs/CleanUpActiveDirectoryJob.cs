/*
 * Runs the Active Directory cleanup on the injected ICleanup each time the job executes; the
 * constructor passes TimeSpan.Zero to the base and sets TriggerOnStartup to true.
 */
namespace PrineMex.Jobs
{
    using System;

    using global::PrineMex.IBL;
    using global::PrineMex.Utilities;
    using global::PrineMex.Utilities.BaseClasses;
    using global::PrineMex.Utilities.Jobs;

    public class CleanUpActiveDirectoryJob : JobDefinition
    {
        private readonly ICleanup cleanUp;

        public CleanUpActiveDirectoryJob(ICleanup cleanUp) : base(TimeSpan.Zero, null, true)
        {
            this.cleanUp = cleanUp ?? throw new ArgumentNullException(nameof(cleanUp));
            this.TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            this.cleanUp.CleanUpActiveDirectory();
        }
    }
}
