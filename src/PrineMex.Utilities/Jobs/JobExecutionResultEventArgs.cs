using System;

namespace PrineMex.Utilities.Jobs
{
    /// <summary>
    /// Handed to a job's Execute; the job sets ReturnStatus when it ends other than normally.
    /// </summary>
    public class JobExecutionResultEventArgs : EventArgs
    {
        public JobReturnStatus ReturnStatus { get; set; } = JobReturnStatus.Success;
    }
}
