using System;

namespace LS.Models.PerformanceCounters
{
    /// <summary>
    /// One scanned value and when it was scanned (UTC).
    /// </summary>
    public class PerformanceChartPoint
    {
        public DateTime Date { get; set; }
        public double Value { get; set; }
    }
}
