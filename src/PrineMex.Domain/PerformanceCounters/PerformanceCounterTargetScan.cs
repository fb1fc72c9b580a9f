using System;

namespace PrineMex.Domain.PerformanceCounters
{
    /// <summary>
    /// Entity mapped by PerformanceCounterTargetScanMap.
    /// </summary>
    public class PerformanceCounterTargetScan
    {
        public int Id { get; set; }

        public int PerformanceCounterTargetId { get; set; }

        public string ScanServer { get; set; }

        public DateTime? Lastscanned { get; set; }

        public string ErrorText { get; set; }
    }
}
