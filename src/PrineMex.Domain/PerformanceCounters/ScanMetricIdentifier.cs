namespace PrineMex.Domain.PerformanceCounters
{
    /// <summary>
    /// Entity mapped by PerformanceCountersScanMetricIdentifierMap.
    /// </summary>
    public class ScanMetricIdentifier
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
