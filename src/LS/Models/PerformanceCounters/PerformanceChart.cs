using System.Collections.Generic;

namespace LS.Models.PerformanceCounters
{
    /// <summary>
    /// The data of one performance chart: its settings, one series of scan values per measured
    /// object (e.g. per disk; "Total" for the machine as a whole) and the statistics of each.
    /// </summary>
    public class PerformanceChart
    {
        public PerformanceChart()
        {
            Settings = new PerformanceChartSettings();
            Scans = new List<PerformanceChartSeries>();
            Statistics = new Dictionary<string, PerformanceStatistics>();
        }

        public PerformanceChartSettings Settings { get; set; }
        public List<PerformanceChartSeries> Scans { get; set; }
        public Dictionary<string, PerformanceStatistics> Statistics { get; set; }
    }
}
