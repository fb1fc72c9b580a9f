namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The cached settings whose last-change date the system-update row keeps; a member marks the
    /// date column of the same name (compared case-insensitively).
    /// </summary>
    public enum SystemUpdate
    {
        AirWatchScanningTargetCredential = 0,
        AirWatchScanningTargetList = 1,
        AsServer = 2,
        AssetExclusionReasons = 3,
        AssetRadar = 4,
        AssetRadarConfiguration = 5,
        AssetTypeExclude = 6,
        AssetTypeScanningTargetList = 7,
        AwsScanningRegionList = 8,
        AzureScanningTargetSettingsTriggerInformation = 9,
        ChromeOsScanningTargetSettingsTriggerInformation = 10,
        ChromeOsapiTarget = 11,
        CloudConfiguration = 12,
        Credentials = 13,
        EventExclusion = 14,
        IPAdressBulkCredentials = 15,
        IPLocation = 16,
        IntuneScanningTarget = 17,
        IpExclude = 18,
        IpExclusion = 19,
        IpRange = 20,
        NegotiatedTermsChecked = 21,
        Office365ScanningTarget = 22,
        Office365ScanningTargetCredential = 23,
        RemoteConfigurations = 24,
        Report = 25,
        RescanAll = 26,
        ScanOptions = 27,
        ScanTargets = 28,
        ScanningCredentialMappingCache = 29,
        ScanningRangesMapping = 30,
        ScanningTargets = 31,
        ScanningTargetsAd = 32,
        ScanningTargetsAdUser = 33,
        ScanningTargetsEventLog = 34,
        SccmScanningTargetSettings = 35,
        Servers = 36,
        StaticGroup = 37,
        SystemConfig = 38,
        SystemCredentials = 39,
        WindowsComputerEventLogScanningTargetSettings = 40,
        WindowsComputerExclude = 41,
        WindowsComputerExclusion = 42,
        WindowsComputerScanningTargetSettings = 43,
        WindowsEventExclude = 44,
        WorkgroupExclude = 45,
        WorkgroupScanningTarget = 46
    }
}
