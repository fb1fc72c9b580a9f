using System;

namespace PrineMex.BL.Helper
{
    /// <summary>
    ///     Methods relating to memory helping.
    /// </summary>
    public static class Memory
    {
        /// <summary>
        ///     Forces the Garbage Collector to clean up memory, will be skipped if NoGCCollect is set in the config.
        /// </summary>
        /// <param name="scanConfig">The Scan config.</param>
        /// <seealso href="https://msdn.microsoft.com/en-us/library/system.gc.collect(v=vs.110).aspx" />
        public static void ForceGarbageCollector(IScanConfig scanConfig)
        {
            // Returns before collecting, so the config flag fully disables the forced cleanup.
            if (scanConfig.NoGCCollect) return; // Skip forcing garbage collector cleanup if NoGCCollect is set in the config

            GC.Collect();
            // Waiting for finalizers after the collection lets objects they release be reclaimed
            // later. This blocks the caller until the finalizer queue drains.
            GC.WaitForPendingFinalizers();
        }
    }
}
