using System;
using System.Threading;
using PrineMex.BL.Jobs;
using PrineMex.IBL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Jobs;
using Xunit;

namespace PrineMex.Implementation.Tests
{
    /// <summary>
    /// The job runner the service hands its job definitions to.
    /// </summary>
    public class JobRunnerTests
    {
        private sealed class CountingPushScanning : IPushScanning
        {
            public int Runs;

            public void PushIt() => Interlocked.Increment(ref Runs);

            public void GetScanFallBackFile()
            {
            }

            public void ScanFallBack()
            {
            }

            public void ProcessScanXml(string xmlString, LSScanInfo info, string filename = "")
            {
            }
        }

        private sealed class CountingJob : JobDefinition
        {
            public int Runs;

            public CountingJob(TimeSpan interval, TimeSpan initialDelay) : base(interval)
            {
                TriggerOnStartup = true;
                InitialDelay = initialDelay;
            }

            public override void Execute(JobExecutionResultEventArgs e) => Interlocked.Increment(ref Runs);
        }

        [Fact]
        public void AJobWaitsForItsInitialDelayAndAJobWithoutIntervalRunsOnce()
        {
            var delayed = new CountingJob(TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(1));
            var once = new CountingJob(TimeSpan.Zero, TimeSpan.Zero);
            using (var runner = new JobRunner())
            {
                runner.AddJobs(new IJobDefinition[] { delayed, once });
                Thread.Sleep(500);
                Assert.Equal(0, delayed.Runs);
                Assert.True(SpinWait.SpinUntil(() => delayed.Runs == 1, 2000));
                Assert.Equal(1, once.Runs);
            }
        }

        [Fact]
        public void AJobThatTriggersOnStartUpRunsAtOnceThenOnItsIntervalUntilTheRunnerIsDisposed()
        {
            var pushScanning = new CountingPushScanning();
            using (var runner = new JobRunner())
            {
                runner.AddJobs(new IJobDefinition[] { new PushScanningJob(pushScanning) });
                Assert.True(SpinWait.SpinUntil(() => pushScanning.Runs == 1, 2000));
                Thread.Sleep(500);
                Assert.Equal(1, pushScanning.Runs);
                Assert.True(SpinWait.SpinUntil(() => pushScanning.Runs == 2, 2000));
            }

            var runs = pushScanning.Runs;
            Thread.Sleep(1500);
            Assert.Equal(runs, pushScanning.Runs);
        }
    }
}
