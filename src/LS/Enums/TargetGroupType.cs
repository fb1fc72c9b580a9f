using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// What a performance target scans (PerformanceCounterTarget.TargetGroupType): chosen
    /// assets, an asset group or the assets of a report.
    /// </summary>
    public enum TargetGroupType
    {
        [Description("Unknown")]
        Unknown = 0,
        [Description("Assets")]
        Asset = 1,
        [Description("Asset group")]
        AssetGroup = 2,
        [Description("Report")]
        Report = 3,
        [Description("Dynamic asset group")]
        DynamicAssetGroup = 4,
        [Description("Targets")]
        Targets = 5
    }
}
