namespace PrineMex.Domain.PerformanceCounters
{
    /// <summary>
    /// One value of a performance counter scan: which metric, its value and, for metrics of one
    /// instance (a disk, a network card), the instance's name.
    /// </summary>
    public class ScanMetric
    {
        public ScanMetric()
        {
        }

        public ScanMetric(PerformanceMetrics metric, float value)
            : this(null, metric, value)
        {
        }

        public ScanMetric(string identifierName, PerformanceMetrics metric, float value)
        {
            InternalIdentifierName = identifierName;
            Metric = metric;
            Value = value;
        }

        public int Id { get; set; }

        public int PerformanceCountersScanId { get; set; }

        public PerformanceMetrics Metric { get; set; }

        public float Value { get; set; }

        public int? IdentifierId { get; set; }

        /// <summary>
        /// The instance name the metric was read for, until it is resolved to IdentifierId (not
        /// stored).
        /// </summary>
        public string InternalIdentifierName { get; set; }

        public virtual ScanMetricIdentifier Identifier { get; set; }
    }
}
