namespace PrineMex.Domain.PerformanceCounters
{
    /// <summary>
    /// Entity mapped by PerformanceCountersScanMetricIdentifierMap.
    /// </summary>
    public class ScanMetricIdentifier
    {
    }
}
