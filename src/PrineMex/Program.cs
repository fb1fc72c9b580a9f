using System;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using log4net;
using Mono.Unix;
using Mono.Unix.Native;

namespace PrineMex
{
    /// <summary>
    /// Runs the scanning service: as a Windows service, or in the console (under Mono, or with --console) until
    /// Ctrl+C, SIGINT or SIGTERM.
    /// </summary>
    internal static class Program
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Program));

        private static void Main(string[] args)
        {
            // The AWS SDK leaves the lists of its responses null when they are empty unless told otherwise.
            Amazon.AWSConfigs.InitializeCollections = true;

            var isMono = Type.GetType("Mono.Runtime") != null;
            if (!isMono && !args.Contains("--console"))
            {
                ServiceBase.Run(new PrineMexService());
                return;
            }

            var service = new PrineMex();
            service.Start();
            if (isMono)
            {
                WaitForSignal();
            }
            else
            {
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }

            Log.Info("Stopping the service");
            service.Stop();
            Log.Info("Service stopped");
        }

        private static void WaitForSignal()
        {
            UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) });
        }
    }
}
