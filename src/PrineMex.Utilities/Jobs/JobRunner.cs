using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrineMex.Utilities.Logging;

namespace PrineMex.Utilities.Jobs
{
    /// <summary>
    /// Runs each job on its own long-running task: the first run comes after the job's initial
    /// delay when it has one, else at once when the job triggers on start-up, else after one
    /// interval; each next run comes one interval after the previous run ended, so a job never
    /// overlaps itself. A job with a zero interval runs once (it keeps its own loop). A failing run
    /// is logged (as an error for a critical job) and the job goes on; a job that reports Cancelled
    /// is not run again. Disposing the runner stops all jobs.
    /// </summary>
    public sealed class JobRunner : IJobRunner, IDisposable
    {
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        private readonly List<Task> _tasks = new List<Task>();

        public void AddJobs(IEnumerable<IJobDefinition> jobs)
        {
            foreach (var job in jobs)
            {
                var task = Task.Factory.StartNew(() => Run(job, _cancellation.Token), _cancellation.Token,
                    TaskCreationOptions.LongRunning, TaskScheduler.Default);
                lock (_tasks)
                {
                    _tasks.Add(task);
                }
            }
        }

        private static void Run(IJobDefinition job, CancellationToken token)
        {
            var firstRun = job.InitialDelay > TimeSpan.Zero ? job.InitialDelay : job.TriggerOnStartup ? TimeSpan.Zero : job.Interval;
            Logging.Logging.LogSection(LogSection.Job, LogLevel.Debug, "Job scheduled: " + job.Name + ", first run in " + firstRun + ", then every " + job.Interval);
            if (token.WaitHandle.WaitOne(firstRun))
            {
                return;
            }

            Logging.Logging.LogSection(LogSection.Job, LogLevel.Debug, "Job started: " + job.Name);
            while (!token.IsCancellationRequested)
            {
                var result = new JobExecutionResultEventArgs();
                try
                {
                    job.Execute(result);
                }
                catch (Exception ex)
                {
                    Logging.Logging.LogSection(LogSection.Job, job.JobIsCritical ? LogLevel.Error : LogLevel.Info, ex,
                        "Job " + job.Name + " failed");
                }

                if (result.ReturnStatus == JobReturnStatus.Cancelled)
                {
                    Logging.Logging.LogSection(LogSection.Job, LogLevel.Debug, "Job cancelled: " + job.Name);
                    return;
                }

                if (job.Interval == TimeSpan.Zero || token.WaitHandle.WaitOne(job.Interval))
                {
                    return;
                }
            }
        }

        public void Dispose()
        {
            _cancellation.Cancel();
            Task[] tasks;
            lock (_tasks)
            {
                tasks = _tasks.ToArray();
            }

            try
            {
                Task.WaitAll(tasks, TimeSpan.FromSeconds(10));
            }
            catch (AggregateException)
            {
            }
        }
    }
}
