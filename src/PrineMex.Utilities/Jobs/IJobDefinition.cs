using System;

namespace PrineMex.Utilities.Jobs
{
    /// <summary>
    /// A job the job runner repeats at its interval.
    /// </summary>
    public interface IJobDefinition
    {
        TimeSpan Interval { get; }

        string Name { get; }

        /// <summary>Whether a failure of this job is logged as an error rather than information.</summary>
        bool JobIsCritical { get; }

        /// <summary>Whether the first run comes at start-up instead of after one interval.</summary>
        bool TriggerOnStartup { get; }

        /// <summary>How long after start-up the first run waits.</summary>
        TimeSpan InitialDelay { get; }

        void Execute(JobExecutionResultEventArgs e);
    }
}
