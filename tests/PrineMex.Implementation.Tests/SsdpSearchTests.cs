using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using PrineMex.IpScanning;
using Xunit;

namespace PrineMex.Implementation.Tests
{
    public class SsdpSearchTests
    {
        /// <summary>
        /// The dispatch of every scan waits for the first SSDP search, so it must end in its time even while the
        /// service's garbage collections interrupt the wait for answers (under Mono a socket's receive timeout then
        /// starts over).
        /// </summary>
        [Fact]
        public void ASearchNobodyAnswersEndsInItsTimeWhileCollectionsRun()
        {
            using (var silent = new UdpClient(new IPEndPoint(IPAddress.Loopback, SqlServerStandIn.FreePort())))
            {
                bool searching = true;
                var collections = new Thread(() =>
                {
                    while (Volatile.Read(ref searching))
                    {
                        GC.Collect();
                        Thread.Sleep(50);
                    }
                });
                collections.Start();
                var watch = Stopwatch.StartNew();

                var search = Task.Run(() => SsdpDescription.Search((IPEndPoint)silent.Client.LocalEndPoint, 2));

                bool ended = search.Wait(TimeSpan.FromSeconds(10));
                Volatile.Write(ref searching, false);
                collections.Join();
                Assert.True(ended, "The search did not end.");
                Assert.Empty(search.Result);
                Assert.InRange(watch.Elapsed, TimeSpan.FromSeconds(1.5), TimeSpan.FromSeconds(6));
            }
        }
    }
}
