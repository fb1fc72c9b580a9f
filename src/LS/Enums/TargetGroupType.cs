using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// What a performance target scans (PerformanceCounterTarget.TargetGroupType): chosen
    /// assets, an asset group or the assets of a report. Numbered as the target dialog's choices post them
    /// (PerformanceActions.aspx: asset group 1, report 2, selection 3).
    /// </summary>
    public enum TargetGroupType
    {
        [Description("Unknown")]
        Unknown = 0,
        [Description("Assets")]
        Asset = 3,
        [Description("Asset group")]
        AssetGroup = 1,
        [Description("Report")]
        Report = 2,
        [Description("Dynamic asset group")]
        DynamicAssetGroup = 4,
        [Description("Targets")]
        Targets = 5
    }
}
