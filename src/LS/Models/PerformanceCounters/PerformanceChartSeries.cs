using System.Collections.Generic;

namespace LS.Models.PerformanceCounters
{
    /// <summary>
    /// The scan values of one measured object (Name, e.g. a disk or network adapter), oldest
    /// first.
    /// </summary>
    public class PerformanceChartSeries
    {
        public PerformanceChartSeries()
        {
            Scans = new List<PerformanceChartPoint>();
        }

        public string Name { get; set; }
        public List<PerformanceChartPoint> Scans { get; set; }
    }
}
