namespace PrineMex.Domain.PerformanceCounters
{
    /// <summary>
    /// What a performance counter target scans (the TargetGroupType column, as the console stores it): chosen
    /// assets (the scanning job's target list, which a scan server's default target holds too), an asset group
    /// (the scanning job tells dynamic groups from static ones) or the assets of a report.
    /// </summary>
    public enum TargetGroupType
    {
        Unknown = 0,
        Asset = 3,
        Targets = Asset,
        AssetGroup = 1,
        DynamicAssetGroup = AssetGroup,
        Report = 2
    }
}
