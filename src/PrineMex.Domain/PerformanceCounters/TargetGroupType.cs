namespace PrineMex.Domain.PerformanceCounters
{
    /// <summary>
    /// What a performance counter target scans (the TargetGroupType column): chosen assets, an
    /// asset group, the assets of a report, a dynamic asset group or the target list.
    /// </summary>
    public enum TargetGroupType
    {
        Unknown = 0,
        Asset = 1,
        AssetGroup = 2,
        Report = 3,
        DynamicAssetGroup = 4,
        Targets = 5
    }
}
