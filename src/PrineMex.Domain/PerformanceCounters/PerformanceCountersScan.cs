using System;
using System.Collections.Generic;

namespace PrineMex.Domain.PerformanceCounters
{
    /// <summary>
    /// Entity mapped by PerformanceCountersScanMap.
    /// </summary>
    public class PerformanceCountersScan
    {
        public int Id { get; set; }

        public int AssetId { get; set; }

        public DateTime ScanDateTime { get; set; }

        public virtual List<ScanMetric> Metrics { get; set; } = new List<ScanMetric>();
    }
}
