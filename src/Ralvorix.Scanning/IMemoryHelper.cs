namespace Ralvorix.Scanning
{
    /// <summary>
    /// Frees memory after large jobs.
    /// </summary>
    public interface IMemoryHelper
    {
        void ForceGarbageCollector();
    }
}
