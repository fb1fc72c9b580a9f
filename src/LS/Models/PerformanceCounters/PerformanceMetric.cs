using LS.Enums;

namespace LS.Models.PerformanceCounters
{
    /// <summary>
    /// A metric a chart can show, its name and the unit of its values ("%" for percentages).
    /// </summary>
    public class PerformanceMetric
    {
        public PerformanceMetricType Type { get; set; }
        public string Name { get; set; }
        public string Unit { get; set; }
    }
}
