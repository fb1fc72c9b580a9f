using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// The kinds of scanning target (the "type" of the scanning target pages).
    /// </summary>
    public enum ScanningTargetType
    {
        [Description("Active Directory Domain")]
        ActiveDirectoryDomain = 1,
        [Description("Workgroup")]
        Workgroup = 2,
        [Description("IP Range")]
        IpRange = 3,
        [Description("Asset Group")]
        AssetGroup = 4,
        [Description("Asset Type")]
        AssetType = 5,
        [Description("Report")]
        Report = 6,
        [Description("Windows Computer")]
        WindowsComputer = 7,
        [Description("AD Computer Path")]
        AdComputerPath = 8,
        [Description("AD User Path")]
        AdUserPath = 9,
        [Description("Event Log Computer")]
        EventlogComputer = 10,
        [Description("Event Log AD Path")]
        EventlogAdPath = 11,
        [Description("AWS Region")]
        AwsRegion = 12,
        [Description("Office 365")]
        Office365 = 13,
        [Description("Azure")]
        Azure = 14,
        [Description("Intune")]
        Intune = 15,
        [Description("Chrome OS")]
        ChromeOs = 16,
        [Description("AirWatch")]
        AirWatch = 17,
        [Description("SCCM")]
        Sccm = 18
    }
}
