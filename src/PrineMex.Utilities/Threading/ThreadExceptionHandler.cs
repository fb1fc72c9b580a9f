using System;
using PrineMex.Utilities.Logging;

namespace PrineMex.Utilities.Threading
{
    /// <summary>
    /// Made at the start of a worker thread: makes sure an exception nobody catches is written to the service log
    /// before the process goes down. The process-wide handler is installed once, however many threads make one.
    /// </summary>
    public class ThreadExceptionHandler
    {
        private static readonly object Sync = new object();
        private static bool _installed;

        public ThreadExceptionHandler()
        {
            lock (Sync)
            {
                if (_installed)
                    return;
                AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
                _installed = true;
            }
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Logging.Logging.LogSection(LogSection.System, LogLevel.Error, e.ExceptionObject as Exception,
                "Unhandled exception in thread " + System.Threading.Thread.CurrentThread.ManagedThreadId + (e.IsTerminating ? " (terminating)" : string.Empty));
        }
    }
}
