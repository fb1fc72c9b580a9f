using System.Collections.Generic;

namespace PrineMex.Utilities.Jobs
{
    /// <summary>
    /// Runs the service's jobs, each on its own interval, until the runner is disposed.
    /// </summary>
    public interface IJobRunner
    {
        void AddJobs(IEnumerable<IJobDefinition> jobs);
    }
}
