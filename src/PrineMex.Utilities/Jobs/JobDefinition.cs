using System;

namespace PrineMex.Utilities.Jobs
{
    /// <summary>
    /// Base of the service's jobs: the interval, a name (the class name when none is given) and whether the job is
    /// critical. The runner calls Execute once per interval.
    /// </summary>
    public abstract class JobDefinition : IJobDefinition
    {
        protected JobDefinition(TimeSpan interval, string name = null, bool jobIsCritical = false, bool enableFailSafe = false)
        {
            Interval = interval;
            Name = name ?? GetType().Name;
            JobIsCritical = jobIsCritical;
            EnableFailSafe = enableFailSafe;
        }

        public TimeSpan Interval { get; protected set; }

        public string Name { get; }

        public bool JobIsCritical { get; }

        /// <summary>
        /// A failing run is caught and the job stays scheduled.
        /// </summary>
        public bool EnableFailSafe { get; }

        public string JobName => Name;

        public bool TriggerOnStartup { get; protected set; }

        /// <summary>How long after start-up the first run waits (zero: none).</summary>
        public TimeSpan InitialDelay { get; protected set; }

        public abstract void Execute(JobExecutionResultEventArgs e);
    }
}
