namespace PrineMex.Domain.PerformanceCounters
{
    /// <summary>
    /// Entity mapped by PerformanceCountersScanMetricMap.
    /// </summary>
    public class ScanMetric
    {
    }
}
