using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.Domain
{
    /// <summary>
    /// Entity mapped by SystemUpdateMap.
    /// </summary>
    public class SystemUpdate
    {
        public int Config { get; set; }

        public DateTime? Credentials { get; set; }

        public DateTime? License { get; set; }

        public DateTime? WaitTime { get; set; }

        public DateTime? Files { get; set; }

        public DateTime? Registry { get; set; }

        public DateTime? ProductKeys { get; set; }

        public DateTime? EventsIgnore { get; set; }

        public DateTime? EventAlert { get; set; }

        public DateTime? Mail { get; set; }

        public DateTime? EventScan { get; set; }

        public DateTime Proxy { get; set; }

        public DateTime? MacBlacklist { get; set; }

        public DateTime? ManufacturerTranslation { get; set; }

        public DateTime IpExclusions { get; set; }

        public DateTime RenamedComputerDetection { get; set; }

        public DateTime Deployment { get; set; }

        public DateTime AssetTypeExclusions { get; set; }

        public DateTime? DomainExclusions { get; set; }

        public DateTime ScanHistory { get; set; }

        public DateTime DomainUserScanning { get; set; }

        public DateTime ScheduledComputerScanning { get; set; }

        public DateTime? AssetGroups { get; set; }

        public DateTime? AsDomains { get; set; }

        public DateTime? AsOu { get; set; }

        public DateTime? AssetGroupScan { get; set; }

        public DateTime? AsWorkgroups { get; set; }

        public DateTime? DoNotScan { get; set; }

        public DateTime? IpScanRanges { get; set; }

        public DateTime? LogSchedule { get; set; }

        public DateTime? MacVendor { get; set; }

        public DateTime? OidLookup { get; set; }

        public DateTime? VendorOid { get; set; }

        public DateTime? AsServers { get; set; }

        public DateTime? TsysConfig { get; set; }

        public DateTime? DomainControllers { get; set; }

        public DateTime? AsSites { get; set; }

        public DateTime? ModelTranslation { get; set; }

        public DateTime? SerialTranslation { get; set; }

        public DateTime? SystemSkuTranslation { get; set; }

        public DateTime HelpDeskMailConfig { get; set; }

        public DateTime? IpLocations { get; set; }

        public DateTime? OutgoingEmailTemplates { get; set; }

        public DateTime? AgentOptions { get; set; }

        public DateTime? HelpdeskConfig { get; set; }

        public DateTime HelpDeskMailFilterConfig { get; set; }

        public DateTime HelpDeskFooterAttachmentsConfig { get; set; }

        public DateTime? LsAgentAsset { get; set; }

        public DateTime? LsAgentGroup { get; set; }

        public DateTime? LsAgentUrl { get; set; }

        public DateTime? LsAgentScanOption { get; set; }

        public DateTime? LsAgentServerConfig { get; set; }

        public DateTime? LsAgentConfiguration { get; set; }

        public DateTime? OidTargets { get; set; }

        public DateTime? PowerShellDefinition { get; set; }

        public DateTime? AwsScanningRegions { get; set; }

        public DateTime? Office365ScanningTargets { get; set; }

        public DateTime? AzureScanningTargets { get; set; }

        public DateTime? IntuneScanningTargets { get; set; }

        public DateTime? PerformanceCounterScanningTargets { get; set; }

        public DateTime? CloudConfig { get; set; }

        public DateTime? ChromeOsScanningTargets { get; set; }

        public DateTime? AirWatchScanningTargets { get; set; }

        public DateTime? SccmScanningTargets { get; set; }

        public DateTime? AssetRadarInterfaces { get; set; }

        // The marks of the scanning targets under the names their cloud sync handlers mark them by (SystemUpdate enum).

        [NotMapped]
        public DateTime? AssetTypeScanningTargetList { get => AssetGroupScan; set => AssetGroupScan = value; }

        [NotMapped]
        public DateTime? Report { get => AssetGroupScan; set => AssetGroupScan = value; }

        [NotMapped]
        public DateTime? IpRange { get => IpScanRanges; set => IpScanRanges = value; }

        [NotMapped]
        public DateTime? ScanningTargetsAd { get => AsDomains; set => AsDomains = value; }

        [NotMapped]
        public DateTime? WorkgroupScanningTarget { get => AsWorkgroups; set => AsWorkgroups = value; }

        [NotMapped]
        public DateTime? ScanningTargetsEventLog { get => LogSchedule; set => LogSchedule = value; }

        [NotMapped]
        public DateTime? WindowsComputerEventLogScanningTargetSettings { get => LogSchedule; set => LogSchedule = value; }

        [NotMapped]
        public DateTime? AwsScanningRegionList { get => AwsScanningRegions; set => AwsScanningRegions = value; }

        [NotMapped]
        public DateTime? Office365ScanningTarget { get => Office365ScanningTargets; set => Office365ScanningTargets = value; }

        [NotMapped]
        public DateTime? AzureScanningTargetSettingsTriggerInformation { get => AzureScanningTargets; set => AzureScanningTargets = value; }

        [NotMapped]
        public DateTime? IntuneScanningTarget { get => IntuneScanningTargets; set => IntuneScanningTargets = value; }

        [NotMapped]
        public DateTime? ChromeOsScanningTargetSettingsTriggerInformation { get => ChromeOsScanningTargets; set => ChromeOsScanningTargets = value; }

        [NotMapped]
        public DateTime? AirWatchScanningTargetList { get => AirWatchScanningTargets; set => AirWatchScanningTargets = value; }

        [NotMapped]
        public DateTime? SccmScanningTargetSettings { get => SccmScanningTargets; set => SccmScanningTargets = value; }
    }
}
