using System;
using Ralvorix.Scanning;

namespace PrineMex.BL.Helper
{
    /// <summary>
    /// Instance form of the static Memory helper, so it can be injected through IMemoryHelper with
    /// its own config.
    /// </summary>
    public class MemoryHelper : IMemoryHelper
    {
        private readonly IScanConfig _scanConfig;

        public MemoryHelper(IScanConfig scanConfig)
        {
            // A null config fails here rather than on the first cleanup call.
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        /// <summary>
        /// Forces the garbage collector.
        /// </summary>
        public void ForceGarbageCollector()
        {
            if (_scanConfig.NoGCCollect) return; // Skip forcing garbage collector cleanup if NoGCCollect is set in the config

            GC.Collect();
            // Blocks the caller until pending finalizers have run.
            GC.WaitForPendingFinalizers();
        }
    }
}
