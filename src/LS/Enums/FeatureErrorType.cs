using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>
    /// The licence or feature notices of FeatureError.aspx (the "feature" value). The description
    /// is the feature's page on the vendor's site.
    /// </summary>
    public enum FeatureErrorType
    {
        [Description("lsfeatureerror")]
        LsFeatureError = 0,
        [Description("release-overview")]
        FeatureDisabled = 1,
        [Description("release-overview")]
        Gold = 2,
        [Description("license")]
        LicenseWarning = 3,
        [Description("asset-limit")]
        ScanTreeNearLimit = 4,
        [Description("asset-limit")]
        ScanTreeAtLimit = 5,
        [Description("asset-limit")]
        ScanTreeExceeded = 6,
        [Description("virtualenvironments")]
        VirtualEnvironments = 7,
        [Description("hyper-v-scanning")]
        VirtualHyperV = 8,
        [Description("xenserver-scanning")]
        VirtualXen = 9,
        [Description("ovirt-scanning")]
        VirtualOvirt = 10,
        [Description("aws-scanning")]
        AWS = 11,
        [Description("cloud-scanning")]
        AwsCloudScanning = 12,
        [Description("cloud-scanning")]
        AwsInsufficientPermissions = 13,
        [Description("azure-scanning")]
        Azure = 14,
        [Description("airwatch-scanning")]
        Airwatch = 15,
        [Description("chromebook-scanning")]
        ChromeOs = 16,
        [Description("office-365-scanning")]
        Office365 = 17,
        [Description("office-365-scanning")]
        Office365UaE = 18,
        [Description("office-365-scanning")]
        Office365InsufficientPermissions = 19,
        [Description("uem-scanning")]
        Uem = 20,
        [Description("uem-scanning")]
        UemUaE = 21,
        [Description("uem-scanning")]
        UemInsufficientPermissions = 22,
        [Description("sccm-scanning")]
        Sccm = 23,
        [Description("exchange-scanning")]
        Exchange = 24,
        [Description("exchange-scanning")]
        ExchangeDisabled = 25,
        [Description("bitlocker-recovery-keys")]
        BitLocker = 26,
        [Description("custom-asset-fields")]
        CustomInfo = 27,
        [Description("custom-oid-scanning")]
        CustomOID = 28,
        [Description("helpdesk-agent-scanning")]
        HDTAgentScann = 29,
        [Description("agent-scanning")]
        LSAgent = 30,
        [Description("linux-performance-scanning")]
        LinuxPerformance = 31,
        [Description("windows-performance-scanning")]
        WindowsPerformance = 32,
        [Description("windows-cluster-scanning")]
        MsClusterScanning = 33,
        [Description("sql-cluster-scanning")]
        MsSQLClustersScanning = 34,
        [Description("device-recognition")]
        AssetRecognition = 35,
        [Description("scan-server-auto-update")]
        SsAutoupgrade = 36,
        [Description("scan-server-auto-update")]
        SsAutoupgradeWarning = 37,
        [Description("asset-radar")]
        AssetRadar = 38,
        [Description("asset-radar")]
        AssetRadarDisabled = 39
    }
}
