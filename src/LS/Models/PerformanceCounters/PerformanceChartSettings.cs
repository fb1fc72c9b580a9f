using System;

namespace LS.Models.PerformanceCounters
{
    /// <summary>
    /// What a performance chart covers: ChartInterval hours back from ReferenceDate (now), i.e.
    /// from ChartStartDateTime on; times in UTC.
    /// </summary>
    public class PerformanceChartSettings
    {
        public string ChartName { get; set; }
        public int ChartInterval { get; set; }
        public DateTime ChartStartDateTime { get; set; }
        public DateTime ReferenceDate { get; set; }
    }
}
