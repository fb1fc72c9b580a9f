using System;

namespace PrineMex.Utilities.Jobs
{
    /// <summary>
    /// Base of the service's jobs: the interval, a name (the class name when none is given) and whether the job is
    /// critical. The runner calls Execute once per interval.
    /// </summary>
    public abstract class JobDefinition : IJobDefinition
    {
        protected JobDefinition(TimeSpan interval, string name = null, bool jobIsCritical = false)
        {
            Interval = interval;
            Name = name ?? GetType().Name;
            JobIsCritical = jobIsCritical;
        }

        public TimeSpan Interval { get; }

        public string Name { get; }

        public bool JobIsCritical { get; }

        public bool TriggerOnStartup { get; protected set; }

        public abstract void Execute(JobExecutionResultEventArgs e);
    }
}
