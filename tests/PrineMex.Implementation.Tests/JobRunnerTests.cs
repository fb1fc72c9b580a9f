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
