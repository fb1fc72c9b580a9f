namespace LS.Models.PerformanceCounters
{
    /// <summary>
    /// Lowest, highest and 95th percentile value of a series.
    /// </summary>
    public class PerformanceStatistics
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double Percentile95 { get; set; }
    }
}
