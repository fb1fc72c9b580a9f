using System;
using System.Diagnostics;

namespace PrineMex.Utilities.Logging
{
    /// <summary>
    /// Times a block: the stopwatch starts on construction, and on dispose the elapsed time is handed
    /// to the callback, which logs it.
    /// </summary>
    public sealed class PerformanceLogging : IDisposable
    {
        private readonly Action<TimeSpan> _logElapsed;
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        public PerformanceLogging(Action<TimeSpan> logElapsed)
        {
            _logElapsed = logElapsed;
        }

        public void Dispose()
        {
            _stopwatch.Stop();
            _logElapsed?.Invoke(_stopwatch.Elapsed);
        }
    }
}
