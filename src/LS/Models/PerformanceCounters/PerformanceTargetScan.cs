using System;

namespace LS.Models.PerformanceCounters
{
    /// <summary>
    /// The last scan of a performance target by one scanning server
    /// (dbo.PerformanceCounterTargetScan).
    /// </summary>
    public class PerformanceTargetScan
    {
        public int Id { get; set; }
        public int PerformanceCounterTargetId { get; set; }
        public string ScanServer { get; set; }
        public DateTime? Lastscanned { get; set; }
        public string ErrorText { get; set; }
    }
}
