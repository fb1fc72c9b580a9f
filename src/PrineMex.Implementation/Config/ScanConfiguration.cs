using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;
using RestSharp;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Deployment;
using PrineMex.BL.Licenses;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Enums;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Echo;
using PrineMex.IDL;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Collections;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.License;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Sql;
using PrineMex.Utilities.Zipping;

namespace PrineMex.Config {
    using PrineMex = global::PrineMex;
    /// <summary>Holds various configurations for the scan workflow.</summary>
    public class ScanConfiguration : IScanConfig {
        /// <summary>Determines if the asset should be excluded based on the preset filtering configuration.</summary>
        /// <param name="myAsset">The asset.</param>
        /// <returns>true if the asset should be excluded, otherwise false.</returns>
        public bool AssetIsExcluded(PrineMex.Domain.Asset myAsset) {
            // Exclusions are checked in a fixed order (name, domain, IP address, asset type) and
            // the first match wins. The ID of the matching rule is logged so a skipped asset can
            // be traced to it.
            try {
                LogExclusionDebug("Checking exclusions", null, LogLevel.Debug);
                // Skip assets which are excluded by name
                if (!string.IsNullOrWhiteSpace(myAsset.AssetName) && TsysDoNotScan.GetData().FirstOrDefault(a => a.IsMatch(myAsset.AssetName)) is { } excludedByName) {
                    LogExclusionDebug($"Skipping asset '{myAsset.AssetName}', excluded by name: {excludedByName.ID}.", null, LogLevel.Debug);
                    return true;
                }
                // Skip assets which are excluded by domain
                if (!string.IsNullOrWhiteSpace(myAsset.Domain) && TsysDomainExclude.GetData(myAsset.Domain) is { } excludedByDomain) {
                    LogExclusionDebug($"Skipping asset '{myAsset.AssetName}', excluded by domain: {excludedByDomain.ID}.", null, LogLevel.Debug);
                    return true;
                }
                // This resolves the IP address and writes it back onto the asset. The caller sees
                // the new value even if the asset ends up not excluded, and even if a later check
                // throws.
                if (string.IsNullOrWhiteSpace(myAsset.IPAddress)) {
                    myAsset.IPAddress = IpTools.GetIpAddressForFqdnOrHostName(myAsset.FQDN, myAsset.AssetName);
                }
                // Skip assets which are excluded by IP address
                if (!string.IsNullOrWhiteSpace(myAsset.IPAddress) && TsysIPExclude.GetData().FirstOrDefault(a => a.InRange(myAsset.IPAddress)) is { } excludedByIP) {
                    LogExclusionDebug($"Skipping asset '{myAsset.AssetName}', excluded by IP address: {excludedByIP.ID}.", null, LogLevel.Debug);
                    return true;
                }
                // Skip assets which are excluded by asset type
                return AssetIsExcludedOnAssetType(myAsset.Assettype, myAsset.AssetName);
            }
            catch (Exception ex) {
                // Any failure while checking counts as "not excluded", so the asset is still
                // scanned. The error is logged at debug level only.
                LogExclusionDebug($"Error resolving exclusions: {ex.Message}.", null, LogLevel.Debug);
            }
            return false;
        }

        /// <summary>Determines if the asset type should be excluded based on the preset filtering configuration.</summary>
        /// <param name="assetType">The asset type.</param>
        /// <param name="assetName">The asset name.</param>
        /// <returns>true if the asset should be excluded, otherwise false.</returns>
        public bool AssetIsExcludedOnAssetType(AssetTypes assetType, string assetName) {
            // Asset types are keyed by their integer value in the exclusion cache, hence the cast.
            if (TsysAssetTypeExclude.GetData((Int32)assetType) is { } excludedByAssetType) {
                // With no asset name the message refers to the whole type. This lets the method be
                // used to exclude a type before any asset is known.
                if (string.IsNullOrEmpty(assetName)) {
                    LogExclusionDebug($"Skipping assets with asset type {assetType}, excluded by asset type: {excludedByAssetType.ID}.", null, LogLevel.Debug);
                }
                else {
                    LogExclusionDebug($"Skipping asset '{assetName}', excluded by asset type: {excludedByAssetType.ID}.", null, LogLevel.Debug);
                }
                return true;
            }
            return false;
        }

        /// <summary>Debug logging for exclusion mechanism.</summary>
        /// <param name="message">The message.</param>
        /// <param name="ex">The exception, can be null.</param>
        /// <param name="logLevel">The log level.</param>
        private void LogExclusionDebug(string message, Exception ex, LogLevel logLevel) {
            Logging.LogSection(LogSection.Exclusion, logLevel, ex, message);
        }

        // ReSharper disable once InconsistentNaming
        #region --- Cache data

        /// <summary>The cached Dell warranty access token.</summary>
        public KeyValuePair<DateTime, IRestResponse> WarrantyDellAccessToken { get; set; }

        /// <summary>The asset groups cache.</summary>
        private readonly TblAssetGroupsCache tblAssetGroups = new TblAssetGroupsCache();
        /// <summary>Exposes the asset groups cache.</summary>
        public TblAssetGroupsCache TblAssetGroups {get { return tblAssetGroups; }}

        /// <summary>The TsysAdsiSchedule cache.</summary>
        private readonly TsysAdsiScheduleCache tsysAdsiSchedule;
        /// <summary>Exposes the TsysAdsiSchedule cache.</summary>
        public TsysAdsiScheduleCache TsysAdsiSchedule {get { return tsysAdsiSchedule; }}

        /// <summary>The TsysAsDomains cache.</summary>
        private readonly TsysAsDomainsCache tsysAsDomains;
        /// <summary>Exposes the TsysAsDomains cache.</summary>
        public TsysAsDomainsCache TsysAsDomains {get { return tsysAsDomains; }}

        /// <summary>The TsysAsOU cache.</summary>
        private readonly TsysAsOUCache tsysAsOU;

        /// <summary>Exposes the TsysAsOU cache.</summary>
        public TsysAsOUCache TsysAsOU {get { return tsysAsOU; }}

        /// <summary>
        /// The AS servers cache is held through its interface and also supplies ThisServer to the
        /// relay validation.
        /// </summary>
        private readonly ITsysASServersCache tsysAsServersCache;
        public ITsysASServersCache TsysAsServersCache { get {return tsysAsServersCache;}}

        /// <summary>The TsysAssetGroupScan cache.</summary>
        private readonly TsysAssetGroupScanCache tsysAssetGroupScan;
        /// <summary>Exposes the TsysAssetGroupScan cache.</summary>
        public TsysAssetGroupScanCache TsysAssetGroupScan {get { return tsysAssetGroupScan; }}

        /// <summary>The TsysAssetTypeExclude cache.</summary>
        private readonly TsysAssetTypeExcludeCache tsysAssetTypeExclude;
        /// <summary>Exposes the TsysAssetTypeExclude cache.</summary>
        public TsysAssetTypeExcludeCache TsysAssetTypeExclude {get { return tsysAssetTypeExclude; }}

        /// <summary>The TsysAsSites cache.</summary>
        private readonly TsysAsSitesCache tsysAsSites;
        /// <summary>Exposes the TsysAsSites cache.</summary>
        public TsysAsSitesCache TsysAsSites {get { return tsysAsSites; }}

        /// <summary>The TsysAsWorkgroups cache.</summary>
        private readonly TsysAsWorkgroupsCache tsysAsWorkgroups;
        /// <summary>Exposes the TsysAsWorkgroups cache.</summary>
        public TsysAsWorkgroupsCache TsysAsWorkgroups {get { return tsysAsWorkgroups; }}

        /// <summary>The TsysConfig cache.</summary>
        private readonly TsysConfigCache tsysConfig = new TsysConfigCache();
        /// <summary>Exposes the TsysConfig cache.</summary>
        public TsysConfigCache TsysConfig {get { return tsysConfig; }}

        /// <summary>The TsysCredentials cache.</summary>
        private readonly TsysCredentialsCache tsysCredentials;
        /// <summary>Exposes the TsysCredentials cache.</summary>
        public TsysCredentialsCache TsysCredentials {get { return tsysCredentials; }}

        /// <summary>The TsysDomainControllers cache.</summary>
        private readonly TsysDomainControllersCache tsysDomainControllers;
        /// <summary>Exposes the TsysDomainControllers cache.</summary>
        public TsysDomainControllersCache TsysDomainControllers {get { return tsysDomainControllers; }}

        /// <summary>The TsysDomainCredentials cache.</summary>
        private readonly TsysDomainCredentialsCache tsysDomainCredentials = new TsysDomainCredentialsCache();
        /// <summary>Exposes the TsysDomainCredentials cache.</summary>
        public TsysDomainCredentialsCache TsysDomainCredentials {get { return tsysDomainCredentials; }}

        /// <summary>The TsysDomainExclude cache.</summary>
        private readonly TsysDomainExcludeCache tsysDomainExclude;
        /// <summary>Exposes the TsysDomainExclude cache.</summary>
        public TsysDomainExcludeCache TsysDomainExclude {get { return tsysDomainExclude; }}

        /// <summary>The TsysDoNotScan cache.</summary>
        private readonly TsysDoNotScanCache tsysDoNotScan;
        /// <summary>Exposes the TsysDoNotScan cache.</summary>
        public TsysDoNotScanCache TsysDoNotScan {get { return tsysDoNotScan; }}

        /// <summary>The EventAlerts cache.</summary>
        private readonly TsysEventAlertsCache tsysEventAlerts = new TsysEventAlertsCache();
        /// <summary>Exposes the EventAlerts cache.</summary>
        public TsysEventAlertsCache TsysEventAlerts {get { return tsysEventAlerts; }}

        /// <summary>The Eventfilter cache.</summary>
        private readonly TsysEventfilterCache tsysEventfilter = new TsysEventfilterCache();
        /// <summary>Exposes the Eventfilter cache.</summary>
        public TsysEventfilterCache TsysEventfilter {get { return tsysEventfilter; }}

        /// <summary>The EventIgnore cache.</summary>
        private readonly TsysEventIgnoreCache tsysEventIgnore = new TsysEventIgnoreCache();
        /// <summary>Exposes the EventIgnore cache.</summary>
        public TsysEventIgnoreCache TsysEventIgnore {get { return tsysEventIgnore; }}

        /// <summary>The TsysFiles cache.</summary>
        private readonly TsysFilesCache tsysFiles = new TsysFilesCache();
        /// <summary>Exposes the TsysFiles cache.</summary>
        public TsysFilesCache TsysFiles {get { return tsysFiles; }}

        /// <summary>The TsysIPExclude cache.</summary>
        private readonly TsysIPExcludeCache tsysIPExclude;
        /// <summary>Exposes the TsysIPExclude cache.</summary>
        public TsysIPExcludeCache TsysIPExclude {get { return tsysIPExclude; }}

        /// <summary>The TsysIPLocations cache.</summary>
        private readonly TsysIPLocationsCache tsysIPLocations = new TsysIPLocationsCache();
        /// <summary>Exposes the TsysIPLocations cache.</summary>
        public TsysIPLocationsCache TsysIPLocations {get { return tsysIPLocations; }}

        /// <summary>The TsysIPRangeCredentials cache.</summary>
        private readonly TsysIPRangeCredentialsCache tsysIPRangeCredentials = new TsysIPRangeCredentialsCache();
        /// <summary>Exposes the TsysIPRangeCredentials cache.</summary>
        public TsysIPRangeCredentialsCache TsysIPRangeCredentials {get { return tsysIPRangeCredentials; }}

        /// <summary>The TsysIpScanRanges cache.</summary>
        private readonly TsysIPScanRangesCache tsysIpScanRanges;
        /// <summary>Exposes the TsysIpScanRanges cache.</summary>
        public TsysIPScanRangesCache TsysIpScanRanges {get { return tsysIpScanRanges; }}

        /// <summary>The TsysLogSchedule cache.</summary>
        private readonly TsysLogScheduleCache tsysLogSchedule;
        /// <summary>Exposes the TsysLogSchedule cache.</summary>
        public TsysLogScheduleCache TsysLogSchedule {get { return tsysLogSchedule; }}

        /// <summary>The TsysMacBlacklist cache.</summary>
        private readonly TsysMacBlacklistCache tsysMacBlacklist = new TsysMacBlacklistCache();
        /// <summary>Exposes the TsysMacBlacklist cache.</summary>
        public TsysMacBlacklistCache TsysMacBlacklist {get { return tsysMacBlacklist; }}

        /// <summary>The MacAddressBlackListFilter.</summary>
        private MacAddressBlackListFilter macAddressBlackListFilter = new MacAddressBlackListFilter(new FileLogger(LogSection.IpScan), new TsysMacBlacklistCache());
        /// <summary>Exposes the MacAddressBlackListFilter.</summary>
        public MacAddressBlackListFilter MacAddressBlackListFilter {get { return macAddressBlackListFilter; }
            // The setter is private because the filter is only replaced as a whole during Refresh,
            // when the MAC blacklist cache reports a change.
            private set {macAddressBlackListFilter = value;}
        }

        /// <summary>The TsysMailConfig cache.</summary>
        private readonly TsysMailConfigCache tsysMailConfig;
        /// <summary>Exposes the TsysMailConfig cache.</summary>
        public TsysMailConfigCache TsysMailConfig {get { return tsysMailConfig; }}

        /// <summary>The HtblEmailAccounts cache.</summary>
        private readonly HtblEmailAccountsCache htblEmailAccounts;
        /// <summary>Exposes the HtblEmailAccounts cache.</summary>
        public HtblEmailAccountsCache HtblEmailAccounts {get { return htblEmailAccounts; }}

        /// <summary>The HtblEmailFilters cache.</summary>
        private readonly HtblEmailFiltersCache htblEmailFilters = new HtblEmailFiltersCache();
        /// <summary>Exposes the HtblEmailFilters cache.</summary>
        public HtblEmailFiltersCache HtblEmailFilters {get { return htblEmailFilters; }}

        /// <summary>The HtblEmailTemplates cache.</summary>
        private readonly HtblEmailTemplateCache htblEmailTemplates = new HtblEmailTemplateCache();
        /// <summary>Exposes the HtblEmailTemplates cache.</summary>
        public HtblEmailTemplateCache HtblEmailTemplates {get { return htblEmailTemplates; }}

        /// <summary>The HtblAgentOptions cache.</summary>
        private readonly HtblAgentOptionsCache htblAgentOptions = new HtblAgentOptionsCache();
        /// <summary>Exposes the HtblAgentOptions cache.</summary>
        public HtblAgentOptionsCache HtblAgentOptions {get { return htblAgentOptions; }}

        /// <summary>The TsysManufacturerTranslation cache.</summary>
        private readonly TsysManufacturerTranslationCache tsysManufacturerTranslation = new TsysManufacturerTranslationCache();
        /// <summary>Exposes the TsysManufacturerTranslation cache.</summary>
        public TsysManufacturerTranslationCache TsysManufacturerTranslation {get { return tsysManufacturerTranslation; }}

        /// <summary>The TsysModelTranslation cache.</summary>
        private readonly TsysModelTranslationCache tsysModelTranslation = new TsysModelTranslationCache();
        /// <summary>Exposes the TsysModelTranslation cache.</summary>
        public TsysModelTranslationCache TsysModelTranslation {get { return tsysModelTranslation; }}

        /// <summary>The TsysOidLookup cache.</summary>
        private readonly TsysOidLookupCache tsysOidLookup = new TsysOidLookupCache();
        /// <summary>Exposes the TsysOidLookup cache.</summary>
        public TsysOidLookupCache TsysOidLookup {get { return tsysOidLookup; }}

        /// <summary>The TsysRegistry cache.</summary>
        private readonly TsysRegistryCache tsysRegistry = new TsysRegistryCache();
        /// <summary>Exposes the TsysRegistry cache.</summary>
        public TsysRegistryCache TsysRegistry {get { return tsysRegistry; }}

        /// <summary>The TsysSerials cache.</summary>
        private readonly TsysSerialsCache tsysSerialsCache = new TsysSerialsCache();
        /// <summary>Exposes the TsysSerials cache.</summary>
        public TsysSerialsCache TsysSerialsCache {get { return tsysSerialsCache; }}

        /// <summary>The TsysSerialTranslation cache.</summary>
        private readonly TsysSerialTranslationCache tsysSerialTranslation = new TsysSerialTranslationCache();
        /// <summary>Exposes the TsysSerialTranslation cache.</summary>
        public TsysSerialTranslationCache TsysSerialTranslation {get { return tsysSerialTranslation; }}

        /// <summary>The TsysSystemSkuTranslation cache.</summary>
        private readonly TsysSystemSkuTranslationCache tsysSystemSkuTranslation = new TsysSystemSkuTranslationCache();
        /// <summary>Exposes the TsysSystemSkuTranslation cache.</summary>
        public TsysSystemSkuTranslationCache TsysSystemSkuTranslation {get { return tsysSystemSkuTranslation; }}

        /// <summary>The TsysUniqueIpCredentials cache.</summary>
        private readonly TsysUniqueIPCredentialsCache tsysUniqueIpCredentials = new TsysUniqueIPCredentialsCache();
        /// <summary>Exposes the TsysUniqueIpCredentials cache.</summary>
        public TsysUniqueIPCredentialsCache TsysUniqueIpCredentials {get { return tsysUniqueIpCredentials; }}

        /// <summary>The TsysUniqueWindowsCredentials cache.</summary>
        private readonly TsysUniqueWindowsCredentialsCache tsysUniqueWindowsCredentials = new TsysUniqueWindowsCredentialsCache();
        /// <summary>Exposes the TsysUniqueWindowsCredentials cache.</summary>
        public TsysUniqueWindowsCredentialsCache TsysUniqueWindowsCredentials {get { return tsysUniqueWindowsCredentials; }}

        /// <summary>The TsysUserSchedule cache.</summary>
        private readonly TsysUserScheduleCache tsysUserSchedule;
        /// <summary>Exposes the TsysUserSchedule cache.</summary>
        public TsysUserScheduleCache TsysUserSchedule {get { return tsysUserSchedule; }}

        /// <summary>The TsysWaitTime cache.</summary>
        private readonly TsysWaitTimeCache tsysWaitTime = new TsysWaitTimeCache();
        /// <summary>Exposes the TsysWaitTime cache.</summary>
        public TsysWaitTimeCache TsysWaitTime {get { return tsysWaitTime; }}

        /// <summary>The HtblFooterAttachements cache.</summary>
        private readonly HtblFooterAttachmentsCache htblFooterAttachements = new HtblFooterAttachmentsCache();
        /// <summary>Exposes the HtblFooterAttachements cache.</summary>
        public HtblFooterAttachmentsCache HtblFooterAttachements {get { return htblFooterAttachements; }}

        /// <summary>The Office365ScanningTargetCache.</summary>
        private readonly Office365ScanningTargetCache office365ScanningTargetCache;
        /// <summary>Exposes the Office365ScanningTargetCache</summary>
        public Office365ScanningTargetCache Office365ScanningTargetCache { get { return office365ScanningTargetCache; } }

        /// <summary>The TsysO365ScanningTargetCredentialCache.</summary>
        private readonly TsysO365ScanningTargetCredentialCache tsysO365ScanningTargetCredentials = new TsysO365ScanningTargetCredentialCache();
        /// <summary>Exposes the TsysO365ScanningTargetCredentialCache.</summary>
        public TsysO365ScanningTargetCredentialCache TsysO365ScanningTargetCredentials { get { return tsysO365ScanningTargetCredentials; } }

        /// <summary>The AwsScanningRegionCache.</summary>
        private readonly AwsScanningRegionCache awsScanningRegions;
        /// <summary>Exposes the AwsScanningRegionCache</summary>
        public AwsScanningRegionCache AwsScanningRegions { get { return awsScanningRegions; } }

        /// <summary>The TsysAwsScanningRegionCredentialCache.</summary>
        private readonly TsysAwsScanningRegionCredentialCache tsysAwsScanningRegionCredentials = new TsysAwsScanningRegionCredentialCache();
        /// <summary>Exposes the TsysAwsScanningRegionCredentialCache.</summary>
        public TsysAwsScanningRegionCredentialCache TsysAwsScanningRegionCredentials { get { return tsysAwsScanningRegionCredentials; } }

        /// <summary>
        /// The scanning-target caches below are typed by target kind and are refreshed from their
        /// own tsysupdate columns in Refresh.
        /// </summary>
        private readonly IScanningTargetCache<AzureScanningTarget> azureScanningTargetCache;
        /// <summary>Exposes the AzureScanningTargetCache</summary>
        public IScanningTargetCache<AzureScanningTarget> AzureScanningTargetCache { get { return azureScanningTargetCache; } }

        /// <summary>The TsysAzureScanningTargetCredentialCache.</summary>
        private readonly TsysAzureScanningTargetCredentialCache tsysAzureScanningTargetCredentials = new TsysAzureScanningTargetCredentialCache();
        /// <summary>Exposes the TsysAzureScanningTargetCredentialCache.</summary>
        public TsysAzureScanningTargetCredentialCache TsysAzureScanningTargetCredentials { get { return tsysAzureScanningTargetCredentials; } }

        private readonly IScanningTargetCache<SccmScanningTarget> sccmScanningTargetCache;
        /// <summary>Exposes the SccmScanningTargetCache</summary>
        public IScanningTargetCache<SccmScanningTarget> SccmScanningTargetCache { get { return sccmScanningTargetCache; } }

        private readonly IScanningTargetCache<IntuneScanningTarget> intuneScanningTargetCache;
        /// <summary>Exposes the IntuneScanningTargetCache</summary>
        public IScanningTargetCache<IntuneScanningTarget> IntuneScanningTargetCache { get { return intuneScanningTargetCache; } }

        /// <summary>The TsysIntuneScanningTargetCredentialCache.</summary>
        private readonly TsysIntuneScanningTargetCredentialCache tsysIntuneScanningTargetCredentials = new TsysIntuneScanningTargetCredentialCache();
        /// <summary>Exposes the TsysIntuneScanningTargetCredentialCache.</summary>
        public TsysIntuneScanningTargetCredentialCache TsysIntuneScanningTargetCredentials { get { return tsysIntuneScanningTargetCredentials; } }

        private readonly IScanningTargetCache<PerformanceCounterTarget> performanceCounterTargetsCache;
        /// <summary>Exposes the PerformanceCounterTargetsCache</summary>
        public IScanningTargetCache<PerformanceCounterTarget> PerformanceCounterTargetsCache { get { return performanceCounterTargetsCache; } }

        private readonly IScanningTargetCache<ChromeOsScanningTarget> chromeOsScanningTargetCache;
        /// <summary>Exposes the ChromeOsScanningTargetCache.</summary>
        public IScanningTargetCache<ChromeOsScanningTarget> ChromeOsScanningTargetCache { get { return chromeOsScanningTargetCache; } }

        /// <summary>The TsysChromeOsScanningTargetCredentialCache.</summary>
        private readonly TsysChromeOsScanningTargetCredentialCache tsysChromeOsScanningTargetCredentials = new TsysChromeOsScanningTargetCredentialCache();
        /// <summary>Exposes the TsysChromeOsScanningTargetCredentialCache.</summary>
        public TsysChromeOsScanningTargetCredentialCache TsysChromeOsScanningTargetCredentials { get { return tsysChromeOsScanningTargetCredentials; } }
        
        /// <summary>The TsysSccmScanningTargetCredentialCache.</summary>
        private readonly TsysSccmScanningTargetCredentialCache tsysSccmScanningTargetCredentials = new TsysSccmScanningTargetCredentialCache();
        /// <summary>Exposes the TsysSccmScanningTargetCredentialCache.</summary>
        public TsysSccmScanningTargetCredentialCache TsysSccmScanningTargetCredentials { get { return tsysSccmScanningTargetCredentials; } }

        /// <summary>The AirWatchScanningTargetCache.</summary>
        private readonly AirWatchScanningTargetCache airWatchScanningTargetCache;
        /// <summary>Exposes the AirWatchScanningTargetCache</summary>
        public AirWatchScanningTargetCache AirWatchScanningTargetCache { get { return airWatchScanningTargetCache; } }

        /// <summary>The TsysAirWatchScanningTargetCredentialCache.</summary>
        private readonly TsysAirWatchScanningTargetCredentialCache tsysAirWatchScanningTargetCredentials = new TsysAirWatchScanningTargetCredentialCache();
        /// <summary>Exposes the TsysAirWatchScanningTargetCredentialCache.</summary>
        public TsysAirWatchScanningTargetCredentialCache TsysAirWatchScanningTargetCredentials { get { return tsysAirWatchScanningTargetCredentials; } }

        /// <summary>The InitialNetworkInterfacesCache.</summary>
        private readonly InitialNetworkInterfacesCache initialNetworkInterfacesCache;
        /// <summary>Exposes the InitialNetworkInterfacesCache</summary>
        public InitialNetworkInterfacesCache InitialNetworkInterfacesCache { get { return initialNetworkInterfacesCache; } }

        /// <summary>The RemoteConfigurationCache.</summary>
        private readonly RemoteConfigurationCache remoteConfigurationCache;
        /// <summary>Exposes the RemoteConfigurationCache.</summary>
        public RemoteConfigurationCache RemoteConfigurationCache { get { return remoteConfigurationCache; } }
        #endregion
        #region --- Scanning queue

        /// <summary>The list of events which define the alerts that have be sent.</summary>
        private readonly List<PrineMex.Utilities.BaseClasses.EventAlertDefinition> eventAlerts = new List<PrineMex.Utilities.BaseClasses.EventAlertDefinition>();
        /// <summary>The read/write synchronisation lock for read/write operations on the <see cref="EventAlerts"/> list.</summary>
        private readonly ReaderWriterLockSlim eventAlertsLock = new ReaderWriterLockSlim();
        /// <summary>The lock for read/write operations on the computers waiting list.</summary>
        private readonly object deployerWaitQueueLock = new object();
        /// <summary>The list containing the deployment packages to be scanned for and deployed.</summary>
        private List<KeyValuePair<long, DeploymentPackage>> deployerWaitQueue = new List<KeyValuePair<long, DeploymentPackage>>();
        /// <summary>The lock for read/write operations on the package schedule list.</summary>
        private readonly object packageScheduleListLock = new object();
        /// <summary>The list containing the deployment packages to be scanned for and deployed.</summary>
        private List<DeploymentPackage> packageScheduleList = new List<DeploymentPackage>();
        /// <summary>The lock for read/write operations on the packages process list.</summary>
        private readonly object packageProcessListLock = new object();
        /// <summary>The list containing the deployment packages to be scanned for and deployed.</summary>
        private List<DeploymentPackage> packageProcessList = new List<DeploymentPackage>();
        /// <summary>The lock for read/write operations on the scheduled packages list.</summary>
        private readonly object deploymentScheduleListLock = new object();
        /// <summary>The list containing the deployment packages to be scanned for and deployed.</summary>
        private static List<DeploymentPackage> deploymentScheduleList = new List<DeploymentPackage>();
        /// <summary>The lock for read/write operations on the packages after scan list.</summary>
        private readonly object deploymentAfterScanListLock = new object();
        /// <summary>The list containing the deployment packages to be scanned for and deployed.</summary>
        private static List<DeploymentPackage> deploymentAfterScanList = new List<DeploymentPackage>();
        /// <summary>The lock for read/write operations on the packages which are running now.</summary>
        private readonly object deploymentRunNowListLock = new object();
        /// <summary>The list containing the deployment packages to be scanned for and deployed.</summary>
        private static List<DeploymentPackage> deploymentRunNowList = new List<DeploymentPackage>();
        /// <summary>The lock for read/write operations on the deployment process priority queue.</summary>
        private readonly object deploymentProcessPriorityQueueLock = new object();
        /// <summary>List of computers scheduled for scan process. Computers will be removed from this list when they are being processed.</summary>
        private static Heap<long, DeploymentPackage> deploymentProcessPriorityQueue = new FibonacciHeap<long, DeploymentPackage>();
        /// <summary>The lock for read/write operations on the after scan deploy queue.</summary>
        private readonly object afterScanDeployQueueLock = new object();
        /// <summary>List of AssetID's that need to be executed straight away after scanning.</summary>
        private static ConcurrentQueue<string> afterScanDeployQueue = new ConcurrentQueue<string>();
        /// <summary>The last time the deployments were checked for changes.</summary>
        private DateTime lastDeployment;
        /// <summary>The lock for read/write operations on the last deployment property.</summary>
        private readonly object lastDeploymentLock = new object();
        /// <summary>The last time the relay requests were checked for changes.</summary>
        private DateTime lastRelayRequestExecution;
        /// <summary>The lock for read/write operations on the last execution property.</summary>
        private readonly object lastRelayRequestExecutionLock = new object();
        /// <summary>The lock for the last scanned events.</summary>
        private readonly ReaderWriterLockSlim lastScannedEventsLock = new ReaderWriterLockSlim();
        /// <summary>Maps asset ids to the last event scanned, for each asset.</summary>
        private readonly Dictionary<int, DateTime> lastScannedEvents = new Dictionary<int, DateTime>();
        /// <summary>The lock for the last scanned uptime events.</summary>
        private readonly ReaderWriterLockSlim lastScannedUptimesLock = new ReaderWriterLockSlim();
        /// <summary>Maps asset ids to the last uptime event scanned, for each asset.</summary>
        private readonly Dictionary<int, DateTime> lastScannedUptimes = new Dictionary<int, DateTime>();
        #endregion
        #region --- "User variables"

        /// <summary>The license cache.</summary>
        private ILicenseCache licenseCache;
        /// <summary>Indicates whether this Ralvorix installation has a domain controller.</summary>
        private bool isDomain;
        /// <summary>Indicates whether this Ralvorix installation is a Windows Vista or later install.</summary>
        private bool scanServerIsVistaOrLater;
        /// <summary>The domain the service is a member of.</summary>
        private string currentDnsDomain = string.Empty;
        /// <summary>The lock for read/write operations on the current Dns Domain.</summary>
        private readonly object currentDnsDomainLock = new object();
        /// <summary>The domain the service is a member of.</summary>
        private string currentDomain = string.Empty;
        /// <summary>The lock for read/write operations on the current domain.</summary>
        private readonly object currentDomainLock = new object();
        /// <summary>The account the service is running under.</summary>
        private string currentUser = string.Empty;
        /// <summary>The lock for read/write operations on the current user.</summary>
        private readonly object currentUserLock = new object();
        /// <summary>The name of this service.</summary>
        private string thisServer = string.Empty;
        /// <summary>The lock for read/write operations on this server's name.</summary>
        private readonly object thisServerLock = new object();
        /// <summary>The site we're in.</summary>
        private string siteId = string.Empty;
        /// <summary>The lock for read/write operations on this server's site.</summary>
        private readonly object siteIdLock = new object();
        /// <summary>The lock for read/write operations on the local ip addresses.</summary>
        private readonly object localIpAddressesLock = new object();
        /// <summary>This computers IP addresses(used for filtering out for deployment packages).</summary>
        private readonly List<IPv4AndMask> localIpAddresses = new List<IPv4AndMask>();
        /// <summary>The name of the interface on which the scanning request came in, set in the list method of the inputmanager.</summary>
        private string interfaceName;
        /// <summary>The address pattern of the local network card that is handling the IpRange.</summary>
        private string startIpRange;
        /// <summary>The address pattern of the local network card that is handling the IpRange.</summary>
        private string endIpRange;
        /// <summary>Indicates whether the service is in debug mode.</summary>
        private bool modeDebug;
        /// <summary>Indicates whether the service shows the queue status.</summary>
        private bool showQueueStatus;
        /// <summary>Indicates whether the service is set to disable scan queue.</summary>
        private bool disableScanQueue;
        /// <summary>Indicates whether the service is in web header filtering mode.</summary>
        private bool wwwHeaders;
        /// <summary>Indicates whether the service will no automatically collect garbage.</summary>
        private bool noGCCollect;
        /// <summary>Indicates whether the service port is enabled on the http server.</summary>
        private bool enableServicePortOnHttp;
        /// <summary>Indicates whether the service uses a user-provided certificate for its secure connection.</summary>
        private bool useCustomSslCertificate;
        /// <summary>Indicates what certificate the service if forcing to use.</summary>
        private string certificateThumbPrint = string.Empty;
        /// <summary>Indicates what hash algorithm the certificate is using.</summary>
        private string certificateHashAlgorithm = string.Empty;
        /// <summary>The port the service will be using as a listener.</summary>
        private int listenPort;
        /// <summary>Indicates whether the service is using SQL Server.</summary>
        private bool isSqlServer = true;
        /// <summary>Indicates whether this is a new database.</summary>
        private bool isNewInstall;
        /// <summary>Int value representing the current SQL Server version.</summary>
        private int sqlServerVersion;
        /// <summary>String representing the current full SQL Server version number, e.g. '12.0.2000.8'.</summary>
        private string sqlServerVersionFull = string.Empty;
        /// <summary>Enum holding the current SQL Server edition (e.g. SqlExpress).</summary>
        private SqlServerEngines sqlServerEngine;
        /// <summary>The running version number.</summary>
        private string serviceVersion = string.Empty;
        /// <summary>The lock for read/write operations on the installed version.</summary>
        private readonly object serviceVersionLock = new object();
        /// <summary>A tally of the total number of processed assets.</summary>
        private long totalProcessed;
        /// <summary>The number of computer threads in use (the server options' default until they are loaded; a new server is registered with it).</summary>
        private int computerThreads = 6;
        /// <summary>The number of ipscan threads in use (likewise).</summary>
        private int ipScanThreads = 5;
        /// <summary>The number of maximum deployment threads in use.</summary>
        private int maxDeploymentThreads;
        /// <summary>The number of threads in use by the deployer (effective number).</summary>
        private int deploymentThreads;
        /// <summary>Implementation of the echo relay config manager factory.</summary>
        private readonly IEchoRelayConfigManagerFactory echoRelayConfigManagerFactory;
        /// <summary>Implementation of the registry manager.</summary>
        private readonly IRegistryManager registryManager;
        /// <summary>Implementation of the DbContextFactory.</summary>
        private readonly IDbContextFactory dbContextFactory;
        /// <summary>Implementation of the DateTimeService.</summary>
        private readonly IDateTimeService dateTimeService;
        /// <summary>The sql repository</summary>
        private readonly ISqlRepository sqlRepository;
        #endregion
        #region --- "Service dictionaries"

        /// <summary>Synced table which will be used to track the Processed Software for each computer also holds Relations</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        private readonly Hashtable softwareUniTable = new Hashtable();
        /// <summary>Synced lock for the software unique hashtable</summary>
        private readonly object softwareUniTableLock = new object();
        /// <summary>Synced table which will be used to track the Processed Shares for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        private readonly Hashtable shareUniTable = new Hashtable();
        /// <summary>Synced lock for the Share unique hashtable</summary>
        private readonly object shareUniTableLock = new object();
        /// <summary>Synced table which will be used to track the Processed Groups for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        private readonly Hashtable groupUniTable = new Hashtable();
        /// <summary>Synced lock for the Group unique hashtable</summary>
        private readonly object groupUniTableLock = new object();
        /// <summary>Synced table which will be used to track the Processed BootConfigurations for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        private readonly Hashtable bootConfigurationUniTable = new Hashtable();
        /// <summary>Synced lock for the BootConfiguration unique hashtable</summary>
        private readonly object bootConfigurationUniTableLock = new object();
        /// <summary>Synced table which will be used to track the Processed files for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        private readonly Hashtable autorunUniTable = new Hashtable();
        /// <summary>Synced lock for the File unique hashtable</summary>
        private readonly object autorunUniTableLock = new object();
        /// <summary>Synced table which will be used to track the Processed files with location for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + '][' + location + ']')</remarks>
        private readonly Hashtable autorunLocTable = new Hashtable();
        /// <summary>Synced lock for the File Location unique hashtable table</summary>
        private readonly object autorunLocTableLock = new object();
        /// <summary>Synced table which will be used to track the Processed services for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        private readonly Hashtable serviceUniTable = new Hashtable();
        /// <summary>Synced lock for the Service unique hashtable</summary>
        private readonly object serviceUniTableLock = new object();
        /// <summary>Synced table which will be used to track the Processed NT Log File names for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        private readonly Hashtable ntLogFileTable = new Hashtable();
        /// <summary>Synced lock for the NTLog filename unique hashtable</summary>
        private readonly object ntLogFileTableLock = new object();
        /// <summary>Synced table which will be used to track the Processed NT Log Messages for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        private readonly Hashtable ntLogMessageTable = new Hashtable();
        /// <summary>Synced lock for the NTLog Message unique hashtable</summary>
        private readonly object ntLogMessageTableLock = new object();
        /// <summary>Synced table which will be used to track the Processed NT Log Sources for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        private readonly Hashtable ntLogSourceTable = new Hashtable();
        /// <summary>Synced lock for the NTLog Source unique hashtable</summary>
        private readonly object ntLogSourceTableLock = new object();
        /// <summary>Synced table which will be used to track the Processed NT Log Users for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        private readonly Hashtable ntLogUserTable = new Hashtable();
        /// <summary>Synced lock for the NTLog User unique hashtable</summary>
        private readonly object ntLogUserTableLock = new object();
        /// <summary>Synced table which will be used to track the Processed QFE installed by for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        private readonly Hashtable qfeInstalledByTable = new Hashtable();
        /// <summary>Synced lock for the QFE installed by unique hashtable</summary>
        private readonly object qfeInstalledByTableLock = new object();
        /// <summary>Synced table which will be used to track the Processed QFE's for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        private readonly Hashtable qfeTable = new Hashtable();
        /// <summary>Synced lock for the QFE unique hashtable</summary>
        private readonly object qfeTableLock = new object();
        /// <summary>Synced table which will be used to track the processed windows features for each computer</summary>
        /// <remarks>The hash key used in this hashtable is created as follows:<br/> assetid + '*' + name</remarks>
        private readonly Hashtable featureUniTable = new Hashtable();
        /// <summary>Synced lock for the Feature unique hashtable</summary>
        private readonly object featureUniTableLock = new object();
        #endregion
        #region --- "Encryption"
        /// <summary>The fallback password encoder for the static key.</summary>
        private static readonly IPasswordEncoder defaultStaticKeyEncryption = new XTeaEncryption(true);
        #endregion
        #region --- "Constructors & Destructors"

        /// <summary>Initializes a new instance of the <see cref="ScanConfiguration" /> class.</summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="echoRelayConfigManagerFactory">The echo relay config manager factory.</param>
        /// <param name="registryManager">The registry manager.</param>
        /// <param name="dbContextFactory">The db context factory.</param>
        /// <param name="sqlRepository">Sql Repository.</param>
        /// <param name="dateTimeService">The date time service.</param>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="connectionString"/> is <see langword="null"/>.
        /// </exception>
        public ScanConfiguration(string connectionString, IEchoRelayConfigManagerFactory echoRelayConfigManagerFactory, IRegistryManager registryManager, IDbContextFactory dbContextFactory, ISqlRepository sqlRepository, IDateTimeService dateTimeService) {
            // Every dependency is checked before any state is set. A null argument stops
            // construction with the parameter's name in the exception.
            this.echoRelayConfigManagerFactory = echoRelayConfigManagerFactory ?? throw new ArgumentNullException(nameof(echoRelayConfigManagerFactory));
            this.registryManager = registryManager ?? throw new ArgumentNullException(nameof(registryManager));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.sqlRepository = sqlRepository ?? throw new ArgumentNullException(nameof(sqlRepository));
            // A blank or whitespace-only connection string is rejected in the same way as null.
            if (string.IsNullOrWhiteSpace(connectionString)) {
                throw new ArgumentNullException(nameof(connectionString));
            }

            // Set the connection string.
            ConnectionString = connectionString;
            // The credential manager and the caches below receive this instance. They are created
            // after ConnectionString is assigned, so it is already set if they read it.
            credentialManager = new PrineMex.BL.Credentials.CredentialManager(this);
            tsysAsDomains = new TsysAsDomainsCache(this);
            tsysAsOU = new TsysAsOUCache(this);
            tsysAdsiSchedule = new TsysAdsiScheduleCache(this);
            tsysAsServersCache = new TsysASServersCache(this);
            tsysAssetGroupScan = new TsysAssetGroupScanCache(this);
            tsysAssetTypeExclude = new TsysAssetTypeExcludeCache(this);
            tsysAsSites = new TsysAsSitesCache(this);
            tsysAsWorkgroups = new TsysAsWorkgroupsCache(this);
            // This is the only cache here that is also handed the shared DB instance.
            htblEmailAccounts = new HtblEmailAccountsCache(this, DB.Instance);
            tsysCredentials = new TsysCredentialsCache(this);
            tsysIpScanRanges = new TsysIPScanRangesCache(this);
            tsysLogSchedule = new TsysLogScheduleCache(this);
            tsysMailConfig = new TsysMailConfigCache(this);
            tsysUserSchedule = new TsysUserScheduleCache(this);
            tsysDomainControllers = new TsysDomainControllersCache(this);
            tsysDomainExclude = new TsysDomainExcludeCache(this);
            tsysDoNotScan = new TsysDoNotScanCache(this);
            tsysIPExclude = new TsysIPExcludeCache(this);

            // The cloud and target caches get their repositories from the DI container, so that
            // container must be configured before this constructor runs.
            office365ScanningTargetCache = new Office365ScanningTargetCache(DiContainer.GetInstance<IOffice365ScanningTargetRepository>(), dbContextFactory, this);
            awsScanningRegions = new AwsScanningRegionCache(dbContextFactory, DiContainer.GetInstance<IAwsScanningRegionRepository>(), this);
            azureScanningTargetCache = new AzureScanningTargetCache(dbContextFactory, DiContainer.GetInstance<IAzureScanningTargetRepository>(), this);
            intuneScanningTargetCache = new IntuneScanningTargetCache(dbContextFactory, DiContainer.GetInstance<IIntuneScanningTargetRepository>(), this);
            // Unlike its neighbours, the performance counter cache is not given this configuration
            // object.
            performanceCounterTargetsCache = new PerformanceCounterTargetsCache(dbContextFactory, DiContainer.GetInstance<IPerformanceCounterTargetRepository>());
            chromeOsScanningTargetCache = new ChromeOsScanningTargetCache(dbContextFactory, DiContainer.GetInstance<IChromeOsScanningTargetRepository>(), this);
            sccmScanningTargetCache = new SccmScanningTargetCache(dbContextFactory, DiContainer.GetInstance<ISccmScanningTargetRepository>(), this);
            airWatchScanningTargetCache = new AirWatchScanningTargetCache(dbContextFactory, DiContainer.GetInstance<IAirWatchScanningTargetRepository>(), this);
            initialNetworkInterfacesCache = new InitialNetworkInterfacesCache(dbContextFactory, DiContainer.GetInstance<ISystemInitialNetworkInterfaceRepository>(), this);
            // The remote configuration cache is created without arguments and gets its connection
            // only through Update in Refresh.
            remoteConfigurationCache = new RemoteConfigurationCache();
        }
        #endregion

        #region --- Cache refresh --- "Service dictionaries"
        /// <summary>Refreshes the cache.</summary>
        /// <param name="db">The database.</param>
        /// <param name="dateTimeService">The date time service.</param>
        public void Refresh(IDB db, IDateTimeService dateTimeService){
            // Open the database connection.
            using (var sqlConn = DB.Instance.NewDbConnection()) {
                // The connection is opened here and disposed when the refresh finishes. The
                // overload below uses a caller's connection without disposing it.
                Refresh(sqlConn, db, dateTimeService);
            }
        }

        /// <summary>Refreshes the cache.</summary>
        /// <param name="sqlConn">The connection to use for the database</param>
        /// <param name="db">The database.</param>
        /// <param name="dateTimeService">The date time service.</param>
        public void Refresh(IDbConnection sqlConn, IDB db, IDateTimeService dateTimeService) {
            // A failure anywhere in the refresh is logged, and the caches keep whatever data they
            // held before.
            try {
                // Get the cached timestamps.
                using (DataTable dtbl = db.ExecuteDataset(sqlConn, "SELECT * FROM tsysupdate")) {
                    bool changed;
                    // Only the first row is used. With no rows, nothing is refreshed and the
                    // problem is only logged.
                    if (dtbl != null && dtbl.Rows.Count > 0) {
                        DataRow dr = dtbl.Rows[0];
                        // Each entry maps a tsysupdate column to an action that receives its
                        // timestamp, which may be null. The caches compare that timestamp
                        // themselves to decide whether to reload.
                        var timeStamps = new Dictionary<string, Action<DateTime?>>
                        {
                            {ConfigUpdateItem.Config.ToString(), t => {
                                // The previous mode is captured before the update so it can be
                                // compared afterwards. A mode of None means nothing was loaded
                                // yet, and that change is not logged.
                                var previousInstallationMode = TsysConfig?.Config?.InstallationMode;
                                if (TsysConfig.Update(sqlConn, t) && previousInstallationMode.HasValue
                                    && previousInstallationMode.Value != InstallationMode.None
                                    && previousInstallationMode.Value != TsysConfig.Config.InstallationMode) {
                                    Logging.Info("Changed installation mode from " + previousInstallationMode.Value.GetDescription() + " to " + TsysConfig.Config.InstallationMode.GetDescription());
                                }
                            }},
                            {ConfigUpdateItem.IpScanRanges.ToString(), t => TsysIpScanRanges.Update(sqlConn, t)},
                            {ConfigUpdateItem.RemoteConfig.ToString(), t => RemoteConfigurationCache.Update(sqlConn, t)}
                        };
                        // Passing null as the minimum age means these entries are applied
                        // regardless of how recent their timestamp is.
                        this.UpdateCaches(dr, timeStamps, null);
                        // One Credentials timestamp drives the main credentials cache and all the
                        // credential relation caches below.
                        var credentialsUpdated = Utils.FixDbNullNullableDateTime(dr[ConfigUpdateItem.Credentials.ToString()]);
                        // This has its own try block so that a failure here does not prevent the
                        // relation caches below from refreshing.
                        try
                        {
                            TsysCredentials.Update(sqlConn, credentialsUpdated);
                        }
                        catch (Exception ex)
                        {
                            Logging.Info(ex, "Error while refreshing config: TsysCredentials.");
                        }


                        // Two overloads are needed because the relation caches come in two generic
                        // shapes. Each cache is updated independently, so one failure does not
                        // skip the rest.
                        UpdateCredentialCaches(credentialsUpdated, sqlConn, 
                            new List<RelationsCache<Int32, Int32>>
                                {
                                    TsysIPRangeCredentials, TsysO365ScanningTargetCredentials, TsysAwsScanningRegionCredentials, TsysAzureScanningTargetCredentials, TsysIntuneScanningTargetCredentials, TsysChromeOsScanningTargetCredentials, TsysSccmScanningTargetCredentials, TsysAirWatchScanningTargetCredentials
                                });

                        UpdateCredentialCaches(credentialsUpdated, sqlConn, 
                            new List<CaseInsensitiveRelationsCache<Int32>>
                                {
                                    TsysDomainCredentials, TsysUniqueWindowsCredentials, TsysUniqueIpCredentials
                                });
                        // These caches are applied after the credentials step. They are the ones
                        // packed into the zipped config stream, plus EventIgnore.
                        var timeStamps2 = new Dictionary<string, Action<DateTime?>>
                        {
                            {ConfigUpdateItem.Wait.ToString(), t => TsysWaitTime.Update(sqlConn, t)},
                            {ConfigUpdateItem.Files.ToString(), t => TsysFiles.Update(sqlConn, t)},
                            {ConfigUpdateItem.Registry.ToString(), t => TsysRegistry.Update(sqlConn, t)},
                            {ConfigUpdateItem.Serials.ToString(), t => TsysSerialsCache.Update(sqlConn, t)},
                            {ConfigUpdateItem.EventIgnore.ToString(), t => TsysEventIgnore.Update(sqlConn, t)}
                        };
                        this.UpdateCaches(dr, timeStamps2, null);
                        // Event alerts and event filters share the EventScanTime column, so they
                        // always reload together.
                        var eventAlertScanTime = Utils.FixDbNullNullableDateTime(dr[ConfigUpdateItem.EventScanTime.ToString()]);
                        // The write lock covers both cache updates and the rebuild of the alert
                        // list. Readers of EventAlerts therefore never see the list while it is
                        // half rebuilt.
                        this.eventAlertsLock.EnterWriteLock();
                        try {
                            // The inner try only logs the error. The outer finally makes sure the
                            // write lock is released even if logging throws.
                            try {
                                TsysEventAlerts.Update(sqlConn, eventAlertScanTime);
                                TsysEventfilter.Update(sqlConn, eventAlertScanTime);
                                UpdateEventAlerts();
                            }
                            catch (Exception ex) {
                                Logging.Info(ex, "Error while refreshing config: EventAlerts.");
                            }
                        }
                        finally {
                            this.eventAlertsLock.ExitWriteLock();
                        }
                        // The column name is written as a literal here, unlike the
                        // ConfigUpdateItem names used elsewhere.
                        var macBlacklistScanTime = Utils.FixDbNullNullableDateTime(dr["MacBlacklist"]);
                        // The filter is rebuilt only when Update reports a change. After that the
                        // filter is bound to this cache, replacing the separate cache instance it
                        // was first built with.
                        if (TsysMacBlacklist.Update(sqlConn, macBlacklistScanTime))
                        {
                            MacAddressBlackListFilter = new MacAddressBlackListFilter(new FileLogger(LogSection.IpScan), TsysMacBlacklist);
                        }
                        // The changed flag is shared by the AdsiSchedule and UserSchedule actions
                        // below. It is reset here so that only changes from this refresh pass
                        // count.
                        changed = false;
                        var timeStamps3 = new Dictionary<string, Action<DateTime?>>
                        {
                            {ConfigUpdateItem.MacAddressBlacklist.ToString(), t => TsysMacBlacklist.Update(sqlConn, t)},
                            {ConfigUpdateItem.ManufacturerTranslation.ToString(), t => TsysManufacturerTranslation.Update(sqlConn, t)},
                            {ConfigUpdateItem.ModelTranslation.ToString(), t => TsysModelTranslation.Update(sqlConn, t)},
                            {ConfigUpdateItem.SerialTranslation.ToString(), t => TsysSerialTranslation.Update(sqlConn, t)},
                            {ConfigUpdateItem.SystemSkuTranslation.ToString(), t => TsysSystemSkuTranslation.Update(sqlConn, t)},
                            {ConfigUpdateItem.AsServers.ToString(), t => {
                                // This server's options set the service's thread counts and listen port.
                                if (TsysAsServersCache.Update(sqlConn, t)) {
                                    var thisServer = TsysAsServersCache.ThisServer;
                                    ComputerThreads = thisServer.ConcurrentThreads;
                                    IpScanThreads = thisServer.IPScanThreads;
                                    MaxDeploymentThreads = thisServer.MaxDeploymentThreads;
                                    ListenPort = thisServer.Listenport;
                                }
                            }},
                            {ConfigUpdateItem.AssetGroups.ToString(), t => TblAssetGroups.Update(sqlConn, t)},
                            {ConfigUpdateItem.AssetGroupScan.ToString(), t => TsysAssetGroupScan.Update(sqlConn, t)},
                            {ConfigUpdateItem.AsOU.ToString(), t => TsysAsOU.Update(sqlConn, t)},
                            {ConfigUpdateItem.AdsiSchedule.ToString(), t => changed |= TsysAdsiSchedule.Update(sqlConn, t)},
                            {ConfigUpdateItem.UserSchedule.ToString(), t => {
                                // The NetBIOS domain map is reset from the UserSchedule action
                                // whenever changed is set by the time this runs. That includes a
                                // change flagged by the AdsiSchedule action.
                                changed |= TsysUserSchedule.Update(sqlConn, t);
                                if (changed) {
                                    global::PrineMex.Helper.DomainAdsiToNetbios.SetDomainAdsiToNetbios(ADObject.GetDomainAdsiToNetbios());
                                }
                            }},
                            {ConfigUpdateItem.DomainExclude.ToString(), t => TsysDomainExclude.Update(sqlConn, t)},
                            {ConfigUpdateItem.IPExclude.ToString(), t => TsysIPExclude.Update(sqlConn, t)},
                            {ConfigUpdateItem.AssetTypeExclude.ToString(), t => TsysAssetTypeExclude.Update(sqlConn, t)},
                            {ConfigUpdateItem.AsWorkgroups.ToString(), t => TsysAsWorkgroups.Update(sqlConn, t)},
                            {ConfigUpdateItem.LogSchedule.ToString(), t => TsysLogSchedule.Update(sqlConn, t)},
                            {ConfigUpdateItem.OidLookup.ToString(), t => TsysOidLookup.Update(sqlConn, t)},
                            {ConfigUpdateItem.AssetNamesExclude.ToString(), t => TsysDoNotScan.Update(sqlConn, t)},
                            {ConfigUpdateItem.DomainControllers.ToString(), t => TsysDomainControllers.Update(sqlConn, t)},
                            {ConfigUpdateItem.AsDomains.ToString(), t => TsysAsDomains.Update(sqlConn, t)},
                            {ConfigUpdateItem.SiteFilter.ToString(), t => TsysAsSites.Update(sqlConn, t)},
                            {ConfigUpdateItem.MailConfig.ToString(), t => TsysMailConfig.Update(sqlConn, t)},
                            {ConfigUpdateItem.EmailAccounts.ToString(), t => HtblEmailAccounts.Update(sqlConn, t)},
                            {ConfigUpdateItem.EmailFilters.ToString(), t => HtblEmailFilters.Update(sqlConn, t)},
                            {ConfigUpdateItem.EmailTemplates.ToString(), t => HtblEmailTemplates.Update(sqlConn, t)},
                            {ConfigUpdateItem.AgentOptions.ToString(), t => HtblAgentOptions.Update(sqlConn, t)},
                            {ConfigUpdateItem.License.ToString(), t => LicenseCache.RefreshLicense(t, sqlConn, false)},
                            {ConfigUpdateItem.IPAddrLocations.ToString(), t => TsysIPLocations.Update(sqlConn, t)},
                            {ConfigUpdateItem.FooterAttachements.ToString(), t => HtblFooterAttachements.Update(sqlConn, t)},
                            {ConfigUpdateItem.O365ScanningTarget.ToString(), t => Office365ScanningTargetCache.Update(t, sqlConn)},
                            {ConfigUpdateItem.AwsScanningRegion.ToString(), t => AwsScanningRegions.Update(t, sqlConn)},
                            {ConfigUpdateItem.AzureScanningTarget.ToString(), t => AzureScanningTargetCache.Update(t, sqlConn)},
                            {ConfigUpdateItem.IntuneScanningTarget.ToString(), t => IntuneScanningTargetCache.Update(t, sqlConn)},
                            {ConfigUpdateItem.ChromeOsScanningTarget.ToString(), t => ChromeOsScanningTargetCache.Update(t, sqlConn)},
                            {ConfigUpdateItem.PerformanceCounterTarget.ToString(), t => PerformanceCounterTargetsCache.Update(t, sqlConn)},
                            {ConfigUpdateItem.SccmScanningTarget.ToString(), t => SccmScanningTargetCache.Update(t, sqlConn)},
                            {ConfigUpdateItem.AirWatchScanningTarget.ToString(), t => AirWatchScanningTargetCache.Update(t, sqlConn)}
                        };
                        // This is the bulk of the caches, including the license, exclusions,
                        // translations and all scanning targets. Each entry is isolated by
                        // UpdateCaches.
                        this.UpdateCaches(dr, timeStamps3, null);
                        var timeStamps4 = new Dictionary<string, Action<DateTime?>>
                        {
                            {ConfigUpdateItem.InitialNetworkInterface.ToString(), t => InitialNetworkInterfacesCache.Update(t, sqlConn)}
                        };
                        // The initial network interface cache waits until its timestamp is at
                        // least 30 seconds old by database time. For example, a stamp of 10:00:00
                        // is skipped at 10:00:20 and applied at a refresh on or after 10:00:30.
                        this.UpdateCaches(dr, timeStamps4, 30);
                        // Relay requests are only checked when a license is loaded and it grants
                        // access to features.
                        if (LicenseCache.HasLicense && LicenseCache.License.HasAccessToFeatures())
                        {
                            RequestRelayValidation(sqlConn, dr);
                        }

                        // Refresh the Deployment package and scanning status pollers cache.
                        if (LicenseCache.License.IsDeploymentAllowed()) {
                            // A null Deployments timestamp leaves the deployment lists as they
                            // are.
                            if (dr[ConfigUpdateItem.Deployments.ToString()] != DBNull.Value) {
                                // The deployment lists are only rebuilt when the Deployments
                                // timestamp differs from the last one handled. Equal timestamps
                                // skip the queries entirely.
                                if ((LastDeployment != Convert.ToDateTime(dr[ConfigUpdateItem.Deployments.ToString()]))) {
                                    // Clear the lists so they will be re-populated with fresh data.
                                    DeploymentScheduleList.Clear();
                                    // Both lists are emptied before re-queueing, so packages that
                                    // were removed or rescheduled do not linger.
                                    DeploymentAfterScanList.Clear();
                                    // Refresh the upcoming deployment schedule.
                                    DeploymentScheduler.QueueScheduledDeployments(sqlConn, db, this, dateTimeService);
                                    // Update the last deployment date to the one from the tsysupdate timestamp.
                                    LastDeployment = Convert.ToDateTime(dr[ConfigUpdateItem.Deployments.ToString()]);
                                }
                            }
                        }
                    }
                    else {
                        // This happens when tsysupdate has no row, for example when it was read
                        // before InitTsysUpdate inserted one.
                        Logging.Info("Refresh config: Cannot load data from tsysupdate");
                    }
                }
            }
            catch (Exception ex) {
                // Errors are written at Info level so that refresh failures show up without debug
                // logging.
                Logging.Info(ex, "Error while refreshing config");
            }
        }

        /// <summary>
        /// Each relation cache is updated in its own try block so that one failure does not stop
        /// the others. The failing cache's type name is logged.
        /// </summary>
        private void UpdateCredentialCaches(DateTime? t, IDbConnection conn, List<RelationsCache<int, int>> caches)
        {
            foreach (var cache in caches)
            {
                try
                {
                    cache.Update(conn, t);
                }
                catch (Exception ex)
                {
                    Logging.Info(ex, $"Error while refreshing credentials: {cache.GetType().Name}.");
                }
            }
        }
        /// <summary>
        /// This is the same loop for the case-insensitive relation caches, which are a separate
        /// generic type.
        /// </summary>
        private void UpdateCredentialCaches(DateTime? t, IDbConnection conn, List<CaseInsensitiveRelationsCache<int>> caches)
        {
            foreach (var cache in caches)
            {
                try
                {
                    cache.Update(conn, t);
                }
                catch (Exception ex)
                {
                    Logging.Info(ex, $"Error while refreshing credentials: {cache.GetType().Name}.");
                }
            }
        }
        /// <summary>
        /// Each dictionary entry is run in isolation. A missing column or a failing cache is logged
        /// under its key, and the remaining entries still run.
        /// </summary>
        private void UpdateCaches(DataRow dr, Dictionary<string, Action<DateTime?>> dict, int? minimumAgeSeconds)
        {
            foreach (var item in dict)
            {
                try
                {
                    // A DBNull column becomes a null timestamp, and that null is still passed to
                    // the action.
                    var timestamp = Utils.FixDbNullNullableDateTime(dr[item.Key]);
                    // The age check applies only when a minimum is given and a timestamp exists. A
                    // null timestamp is always passed through.
                    if (minimumAgeSeconds.HasValue && timestamp != null)
                    {
                        // This compares against the database clock, not the local clock, so skew
                        // between this server and SQL Server does not affect the wait.
                        if (dateTimeService.GetDatabaseDateTime() < timestamp.Value.AddSeconds(minimumAgeSeconds.Value))
                        {
                            continue;
                        }
                    }
                    item.Value(timestamp);
                }
                catch (Exception ex)
                {
                    Logging.Info(ex, $"Error while refreshing config: {item.Key}.");
                }
            }
        }

        /// <summary>
        /// Relay requests are executed only on the scan server named in the relay configuration.
        /// They run only when the LsAgentConfiguration timestamp differs from the one last handled
        /// here.
        /// </summary>
        private void RequestRelayValidation(IDbConnection conn, DataRow refreshDataRow) {
            try {
                using (var db = dbContextFactory.Create(conn)) {
                    // The manager is given the current credential encryption, so
                    // InitCredentialEncryption must already have run.
                    using (var manager = echoRelayConfigManagerFactory.Create(TsysAsServersCache.ThisServer, CredentialEncryption)) {
                        var requestRequestRelayConfig = manager.GetEchoRelayConfig(db);
                        if (requestRequestRelayConfig != null) {
                            // The server name comparison ignores case.
                            if (string.Equals(ThisServer, requestRequestRelayConfig.ScanServer.Servername, StringComparison.InvariantCultureIgnoreCase)) {
                                var lastRelayRequestExecution = Utils.FixDbNullNullableDateTime(refreshDataRow["LsAgentConfiguration"]);
                                // A null LsAgentConfiguration timestamp means there is nothing to
                                // execute.
                                if (lastRelayRequestExecution != null) {
                                    if (LastRelayRequestExecution != lastRelayRequestExecution) {
                                        manager.ExecuteRelayRequests(db);
                                        // The remembered timestamp is only stored after the
                                        // requests ran. If execution throws, the same timestamp is
                                        // retried on the next refresh.
                                        this.LastRelayRequestExecution = Utils.FixDbNullDateTime(refreshDataRow["LsAgentConfiguration"]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Failures are only written to the debug log, and the refresh continues.
                Logging.DBG("Could not validate request on relay: " + ex.Message);
            }
        }
        /// <summary>Updates the alert configuration.</summary>
        private void UpdateEventAlerts() {
            // Refresh the EventAlerts list. Get the Event Alerts first.
            this.eventAlerts.Clear();
            // Each alert gets only the filters whose AlertID matches its own. An alert with no
            // filters is still added, with an empty filter list.
            foreach (var eventAlert in TsysEventAlerts.GetData()) {
                // Add the alerts to our list.
                var myEventAlertID = eventAlert.ID;
                // Get all the filters for this particular alert.
                var filters = new List<EventAlertFilter>();
                foreach (var filter in TsysEventfilter.GetData().Where(a => a.AlertID == myEventAlertID))
                {
                    filters.Add(new EventAlertFilter {Compare = filter.Compare, Comparevalue = filter.CompareValue, TheOperator = filter.Operator});
                }
                eventAlerts.Add(new PrineMex.Utilities.BaseClasses.EventAlertDefinition
                {
                    ID = eventAlert.ID,
                    Alertname = eventAlert.AlertName,
                    MailRecipients = eventAlert.Recipients,
                    Filters = filters
                });
            }
        }

        /// <summary>Returns a copy of the current EventAlerts list.</summary>
        /// <returns>A list of EventAlertDefinition containing the current list.</returns>
        public IEnumerable<PrineMex.Utilities.BaseClasses.EventAlertDefinition> EventAlerts {
            // A copy is returned under the read lock, so callers can enumerate it while Refresh
            // rebuilds the list.
            get {
                try {
                    eventAlertsLock.EnterReadLock();
                    return new List<PrineMex.Utilities.BaseClasses.EventAlertDefinition>(eventAlerts);
                }
                finally {
                    eventAlertsLock.ExitReadLock();
                }
            }
        }
        #endregion

        #region --- "Service dictionaries"

        /// <summary>
        /// The credential manager.
        /// </summary>
        private readonly Ralvorix.Scanning.ICredentialManager credentialManager;
        /// <summary>
        /// The credential manager.
        /// </summary>
        public Ralvorix.Scanning.ICredentialManager CredentialManager => credentialManager;

        /// <summary>
        /// The credential encryption manager.
        /// </summary>
        private PrineMex.Utilities.Credentials.ICredentialEncryptionManager credentialEncryptionManager;

        /// <summary>Provides access to encrypt/decrypt decryption password in database.</summary>
        public IPasswordEncoder StaticKeyEncryption =>
            credentialEncryptionManager?.StaticKeyEncryption ?? defaultStaticKeyEncryption;

        /// <summary>Provides access to encrypt/decrypt credential passwords in database and SMTP password in database.</summary>
        public IPasswordEncoder CredentialEncryption => credentialEncryptionManager.CredentialEncryption;

        /// <summary>Gets the hash of the decryption key used for encrypting credentials.</summary>
        public int? CredentialEncryptionHash => credentialEncryptionManager.CredentialEncryptionHash;


        /// <summary>
        /// Initializes the credential encryption manager based on the settings in the tsyscnfig table.
        /// </summary>
        /// <param name="conn">An IDbConnection object with an open connection.</param>
        /// <param name="db">A database compatilibility implementation.</param>
        public void InitCredentialEncryption(IDbConnection conn, IDB db) {

            // With exactly one scan server registered, file encryption is switched on before the
            // setting is read back. The manager below then always sees it enabled in that case.
            if (Utils.FixDbNullInt(db.ExecuteScalar(conn,"SELECT COUNT(1) FROM tsysAsServers")) == 1) {
                db.ExecuteNonQuery(conn, "Update tsysconfig set UseFileEncryption = 1");
            }
            var useFileEncryption = Utils.FixDbNull<bool>(db.ExecuteScalar(conn,"SELECT UseFileEncryption FROM tsysconfig"));

            // The manager is created from the stored setting, so CredentialEncryption and its hash
            // are defined from here on.
            credentialEncryptionManager =
                new PrineMex.Utilities.Credentials.CredentialEncryptionManager(
                    useFileEncryption);

            // This scan server's row records the hash of the key it is using, which may be null.
            db.ExecuteNonQuery(conn, "UPDATE tsysASServers SET EncryptionKeyHash=@EncryptionKeyHash WHERE Servername=@Servername",
                db.NewDBParameter("@Servername", ServiceStarter.ScanConfig.ThisServer),
                db.NewDBParameter("@EncryptionKeyHash", CredentialEncryptionHash));
                
            // Rows holding secrets under a different key hash are flagged invalid before the early
            // return, so this also happens when the hash is null.
            ClearCredentialKeyHashes(conn, db,CredentialEncryptionHash);
            // Without a key hash there is no target key, so no stored secret is re-encrypted.
            if (CredentialEncryptionHash == null) {
                return;
            }
            // A row with a null KeyHash still holds passwords under the static key. Each one is
            // decoded with the static key and encoded with the credential key, and setting KeyHash
            // keeps the row from being converted again.
            using (var dt = db.ExecuteDataset(conn, "SELECT * FROM tsyscredentials WHERE KeyHash IS NULL")) {
                foreach (DataRow dr in dt.Rows) {
                    try {
                        var password = Utils.FixDbNull<string>(dr["Password"]);
                        var password2 = Utils.FixDbNull<string>(dr["Password2"]);
                        
                        // Blank passwords are written back unchanged, but the row still gets the
                        // current KeyHash.
                        if (!string.IsNullOrWhiteSpace(password)) {
                            password = StaticKeyEncryption.DecodePassword(password);
                            password = CredentialEncryption.EncodePassword(password);
                        }
                        if (!string.IsNullOrWhiteSpace(password2)) {
                            password2 = StaticKeyEncryption.DecodePassword(password2);
                            password2 = CredentialEncryption.EncodePassword(password2);
                        }
                        Int32 credId = Utils.FixDbNullInt(dr["CredID"]);
                        db.ExecuteNonQuery(conn, "UPDATE tsyscredentials SET Password=@Password, Password2=@Password2, KeyHash=@KeyHash WHERE CredID=@CredID",
                            db.NewDBParameter("@Password", password),
                            db.NewDBParameter("@Password2", password2),
                            db.NewDBParameter("@KeyHash", CredentialEncryptionHash),
                            db.NewDBParameter("@CredID", credId));
                    }
                    catch {

                    }
                }
            }
            // SSH keys whose text starts and ends with dashes are still in plain form. They are
            // encoded directly, without a static-key decode, and tagged with the current hash.
            using (var dt = db.ExecuteDataset(conn, "SELECT * FROM tsysCredentials WHERE Credtype = 6 AND SSHKey LIKE '-----%-----'")) {
                foreach (DataRow dr in dt.Rows) {
                    string sshKey = Utils.FixDbNull<string>(dr["SSHKey"]);
                    if (!string.IsNullOrWhiteSpace(sshKey)) {
                        // This loop has no per-row try block, so an exception here leaves the
                        // method and skips the later conversions.
                        sshKey = CredentialEncryption.EncodePassword(sshKey);
                    }
                    Int32 credId = Utils.FixDbNullInt(dr["CredID"]);
                    db.ExecuteNonQuery(conn, "UPDATE tsyscredentials SET SSHKey=@SSHKey, KeyHash=@KeyHash WHERE CredID=@CredID", 
                        db.NewDBParameter("@SSHKey", sshKey), 
                        db.NewDBParameter("@KeyHash", CredentialEncryptionHash),
                        db.NewDBParameter("@CredID", credId));
                }
            }
            // IP location rows have no single ID, so each update targets the row by its StartIP
            // and EndIP pair.
            using (var dt = db.ExecuteDataset(conn, "SELECT * FROM tsysIPLocations WHERE ShareKeyHash IS NULL AND SharePassword IS NOT NULL")) {
                foreach (DataRow dr in dt.Rows) {
                    try {
                        string password = Utils.FixDbNull<string>(dr["SharePassword"]);
                        if (!string.IsNullOrEmpty(password)) {
                            password = StaticKeyEncryption.DecodePassword(password);
                            password = CredentialEncryption.EncodePassword(password);
                            Decimal startIp = Utils.FixDbNull<Decimal>(dr["StartIP"]);
                            Decimal endIp = Utils.FixDbNull<Decimal>(dr["EndIP"]);
                            db.ExecuteNonQuery(conn, "UPDATE tsysIPLocations SET SharePassword=@SharePassword, ShareKeyHash=@ShareKeyHash WHERE StartIP=@StartIP AND EndIP=@EndIP", 
                                db.NewDBParameter("@SharePassword", password), 
                                db.NewDBParameter("@ShareKeyHash", CredentialEncryptionHash), 
                                db.NewDBParameter("@StartIP", startIp),
                                db.NewDBParameter("@EndIP", endIp));
                        }
                    }
                    catch {

                    }
                }
            }
            // The default share password lives in tsysConfig and is matched back by its Config
            // value.
            using (var dt = db.ExecuteDataset(conn, "SELECT Config, DefaultSharePassword FROM tsysConfig WHERE DefaultShareKeyHash IS NULL AND DefaultSharePassword IS NOT NULL")) {
                foreach (DataRow dr in dt.Rows) {
                    try {
                        string password = Utils.FixDbNull<string>(dr["DefaultSharePassword"]);
                        if (!string.IsNullOrEmpty(password)) {
                            password = StaticKeyEncryption.DecodePassword(password);
                            password = CredentialEncryption.EncodePassword(password);
                            string conf = Utils.FixDbNull<string>(dr["Config"]);
                            db.ExecuteNonQuery(conn, "UPDATE tsysConfig SET DefaultSharePassword=@DefaultSharePassword, DefaultShareKeyHash=@DefaultShareKeyHash WHERE Config=@Config", 
                                db.NewDBParameter("@DefaultSharePassword", password),
                                db.NewDBParameter("@DefaultShareKeyHash", CredentialEncryptionHash),
                                db.NewDBParameter("@Config", conf));
                        }
                    }
                    catch {

                    }
                }
            }
            // Outgoing and incoming mail passwords share the single PasswordKeyHash column of the
            // account.
            using (var dt = db.ExecuteDataset(conn, "SELECT accountid, passwordoutgoing, passwordincoming FROM htblemailaccounts WHERE PasswordKeyHash IS NULL AND passwordoutgoing IS NOT NULL")) {
                foreach (DataRow dr in dt.Rows) {
                    try {
                        string password = Utils.FixDbNull<string>(dr["passwordoutgoing"]);
                        if (!string.IsNullOrEmpty(password)) {
                            password = StaticKeyEncryption.DecodePassword(password);
                            password = CredentialEncryption.EncodePassword(password);
                            int accId = Utils.FixDbNullInt(dr["accountid"]);
                            string incomingPassword = Utils.FixDbNull<string>(dr["passwordincoming"]);
                            if (!string.IsNullOrEmpty(incomingPassword)) {
                                incomingPassword = StaticKeyEncryption.DecodePassword(incomingPassword);
                                incomingPassword = CredentialEncryption.EncodePassword(incomingPassword);
                                db.ExecuteNonQuery(conn, "UPDATE htblemailaccounts SET passwordincoming=@passwordincoming WHERE accountid=@accountid",
                                    db.NewDBParameter("@passwordincoming", incomingPassword),
                                    db.NewDBParameter("@accountid", accId));
                            }
                            db.ExecuteNonQuery(conn, "UPDATE htblemailaccounts SET passwordoutgoing=@passwordoutgoing, PasswordKeyHash=@PasswordKeyHash WHERE accountid=@accountid", 
                                db.NewDBParameter("@passwordoutgoing", password), 
                                db.NewDBParameter("@PasswordKeyHash", CredentialEncryptionHash), 
                                db.NewDBParameter("@accountid", accId));
                        }
                    }
                    catch {

                    }
                }
            }
            // This selects only accounts whose PasswordKeyHash is still null after the outgoing
            // pass above.
            using (var dt = db.ExecuteDataset(conn, "SELECT accountid, passwordincoming FROM htblemailaccounts WHERE PasswordKeyHash IS NULL AND passwordincoming IS NOT NULL")) {
                foreach (DataRow dr in dt.Rows) {
                    try {
                        string password = Utils.FixDbNull<string>(dr["passwordincoming"]);
                        if (!string.IsNullOrEmpty(password)) {
                            password = StaticKeyEncryption.DecodePassword(password);
                            password = CredentialEncryption.EncodePassword(password);
                            int accId = Utils.FixDbNullInt(dr["accountid"]);
                            db.ExecuteNonQuery(conn, "UPDATE htblemailaccounts SET passwordincoming=@passwordincoming, PasswordKeyHash=@PasswordKeyHash WHERE accountid=@accountid", 
                                db.NewDBParameter("@passwordincoming", password),
                                db.NewDBParameter("@PasswordKeyHash", CredentialEncryptionHash),  
                                db.NewDBParameter("@accountid", accId));
                        }
                    }
                    catch {

                    }
                }
            }
            // The SMTP and proxy loops below also have no per-row try block, so a failure here
            // propagates out of the method.
            using (var dt = db.ExecuteDataset(conn, "SELECT ConfigID, SMTPPassword FROM tsysMailConfig WHERE SMTPPasswordKeyHash IS NULL AND SMTPPassword IS NOT NULL")) {
                foreach (DataRow dr in dt.Rows) {
                    string password = Utils.FixDbNull<string>(dr["SMTPPassword"]);
                    if (!string.IsNullOrEmpty(password)) {
                        password = StaticKeyEncryption.DecodePassword(password);
                        password = CredentialEncryption.EncodePassword(password);
                        int configID = Utils.FixDbNullInt(dr["ConfigID"]);
                        db.ExecuteNonQuery(conn, "UPDATE tsysMailConfig SET SMTPPassword=@SMTPPassword, SMTPPasswordKeyHash=@SMTPPasswordKeyHash WHERE ConfigID=@ConfigID", 
                            db.NewDBParameter("@SMTPPassword", password), 
                            db.NewDBParameter("@SMTPPasswordKeyHash", CredentialEncryptionHash), 
                            db.NewDBParameter("@ConfigID", configID));
                    }
                }
            }
            // Proxy passwords are converted for every scan server row that still has a null hash,
            // not only for this server.
            using (var dt = db.ExecuteDataset(conn, "SELECT ServerName, ProxyPassword FROM tsysASServers WHERE ProxyPasswordKeyHash IS NULL AND ProxyPassword IS NOT NULL")) {
                foreach (DataRow dr in dt.Rows) {
                    string password = Utils.FixDbNull<string>(dr["ProxyPassword"]);
                    if (!string.IsNullOrEmpty(password)) {
                        password = StaticKeyEncryption.DecodePassword(password);
                        password = CredentialEncryption.EncodePassword(password);
                        string serverName = Utils.FixDbNull<string>(dr["ServerName"]);
                        db.ExecuteNonQuery(conn, "UPDATE tsysASServers SET ProxyPassword=@ProxyPassword, ProxyPasswordKeyHash=@ProxyPasswordKeyHash WHERE ServerName=@ServerName", 
                            db.NewDBParameter("@ProxyPassword", password), 
                            db.NewDBParameter("@ProxyPasswordKeyHash", CredentialEncryptionHash),
                            db.NewDBParameter("@ServerName", serverName));
                    }
                }
            }
            // Each secret source is listed by a readable name. Non-empty secrets whose hash
            // differs from the current one are reported, and only this server's proxy is included.
            // A null hash compares as unknown in SQL, so rows with a null hash are not listed.
            using (var dt = db.ExecuteDataset(conn, @"SELECT Name FROM (
                                                SELECT CASE Credtype WHEN 1 THEN 'Windows' WHEN 2 THEN 'SNMP' WHEN 3 THEN 'SSH' WHEN 4 THEN 'VMWare' WHEN 5 THEN 'SSNMPv3' ELSE 'Other' END + ' scanning: ' + Credname Name, Password, KeyHash from tsysCredentials
                                                UNION
                                                SELECT 'IP location share: '+ IPLocation Name, SharePassword, ShareKeyHash from tsysIPLocations
                                                UNION
                                                SELECT 'Default share' Name, DefaultSharePassword, DefaultShareKeyHash from tsysConfig
                                                UNION
                                                SELECT 'Email account incoming: '+ address Name, passwordincoming, PasswordKeyHash from htblemailaccounts
                                                UNION
                                                SELECT 'Email account outgoing: '+ address Name, passwordoutgoing, PasswordKeyHash from htblemailaccounts
                                                UNION
                                                SELECT 'Email alerts: '+ SMTPFrom Name, SMTPPassword, SMTPPasswordKeyHash from tsysMailConfig
                                                UNION
                                                SELECT 'Proxy: '+ proxyName Name, proxyPassword, ProxyPasswordKeyHash from tsysASServers where Servername = @s
                                               ) a WHERE Coalesce(Password, '') <> '' AND keyhash <> @h",
                        db.NewDBParameter("@h", CredentialEncryptionHash),
                        db.NewDBParameter("@s", ServiceStarter.ScanConfig.ThisServer))) {
                foreach (DataRow dr in dt.Rows) {
                    string name = Utils.FixDbNull<string>(dr["Name"]);
                    // These secrets are only logged. They stay stored as they are.
                    Logging.Info("Cannot decrypt credential: " + name);
                }
            }
        }

        /// <summary>
        /// Any credential row holding a password, SSH key, API key or JSON key under another hash
        /// is flagged invalid. When currentHash is null, the &lt;&gt; comparison is unknown in SQL
        /// and no rows change.
        /// </summary>
        internal void ClearCredentialKeyHashes(IDbConnection conn, IDB db, int? currentHash) {
            db.ExecuteNonQuery(conn, @"UPDATE tsysCredentials SET KeyHashValid = 0 WHERE 
                            (NULLIF(Password, '') IS NOT NULL 
                             OR NULLIF(Password2, '') IS NOT NULL
                             OR NULLIF(CAST(SSHKey AS NVARCHAR(MAX)), '') IS NOT NULL
                             OR NULLIF(CAST(ApiKey AS NVARCHAR(MAX)), '') IS NOT NULL
                             OR NULLIF(CAST(JsonKey AS NVARCHAR(MAX)), '') IS NOT NULL)
                            AND KeyHash <> @KeyHash", db.NewDBParameter("@KeyHash", currentHash));
        }
        /// <summary>The connection string, holds the username, password and server properties.</summary>
        private string connectionString;
        /// <summary>Gets or sets the connection string, holds the username, password and server properties.</summary>
        /// <value>The connection string.</value>
        public string ConnectionString {
            get {
                return connectionString;
            }
            set {
                connectionString = value;
            }
        }
        #endregion

        #region --- "Database setup"

        /// <summary>Initializes the database.</summary>
        /// <param name="conn">An IDbConnection object with an open connection.</param>
        /// <param name="db">A database compatilibility implementation.</param>
        /// <param name="firstRunManager">The first run manager.</param>
        public void InitDatabase(IDbConnection conn, IDB db, IFirstRunManager firstRunManager){
            // tsysconfig is prepared before the other steps, and tsysupdate is guaranteed to have
            // a row before Refresh reads its first row.
            InitTsysConfig(conn, db, firstRunManager);
            InitTsysUpdate(conn, db);
            InitAsServer(conn, db);
            // The remaining steps clean up or fill in rows for this scan server and shared
            // defaults. Each step runs independently of the others.
            RemoveOldCurrentScans(conn, db);
            UpdatePackageExecutions(conn, db);
            InsertMissingDefaultGroups(conn, db);
            InsertMissingAssetCustom(conn, db);
            DeleteEmptyOUUsers(conn, db);
            AddMissingAsServerColumns(conn, db);
        }

        private void InitTsysConfig(IDbConnection conn, IDB db, IFirstRunManager firstRunManager) {
            Logging.LogSection(LogSection.Databasecheck, LogLevel.Debug, "Updating tsysconfig...");
            bool updatedRowCount = false;
            using (var dt = SqlRepository.GetTsysConfigData(db, conn)) {
                // On a new install the configuration row is initialised. If a license file sits
                // next to the assembly, its key is imported at the same time.
                if (ServiceStarter.ScanConfig.IsNewInstall) {
                    Logging.LogSection(LogSection.Databasecheck, LogLevel.Debug, "New install detected");
                    // The license file is only looked for when the installer left a DisplayVersion
                    // in the registry.
                    if (!string.IsNullOrWhiteSpace(registryManager.GetSmartInstallerInfoFromRegistry("DisplayVersion"))) {
                        try {
                            string filelocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\PrineMex.License.txt";
                            Logging.LogSection(LogSection.Databasecheck, LogLevel.Debug, "Getting license file " + filelocation);
                            if (File.Exists(filelocation))
                            {
                                var licenseKey = File.ReadAllText(filelocation);
                                SqlRepository.UpdateServiceOnlyTsysConfig(db, conn, ThisServer, 295, "8.2.200.1", licenseKey);
                                // A backup copy is written before the original file is deleted, so
                                // the key survives if the delete succeeds but the config later
                                // needs it again.
                                File.WriteAllText(filelocation.Replace(".txt", ".backup.txt"), licenseKey);
                                File.Delete(filelocation);
                                updatedRowCount = true;
                            }
                        }
                        catch (Exception ex) {
                            // A failed import falls through to the plain initialisation below.
                            Logging.Info(ex, "Error during import license");
                        }
                    }
                    // Without an imported license, the same initialisation runs without a key.
                    if (!updatedRowCount) {
                        SqlRepository.UpdateTsysConfig(db, conn, ThisServer, 295, "8.2.200.1");
                        updatedRowCount = true;
                    }
                }
                else
                {
                    try
                    {
                        // This fills in the action path and package share only when they are
                        // empty. Values already set are kept.
                        if (dt.Rows[0]["actionpath"] == DBNull.Value || dt.Rows[0]["actionpath"].ToString() == "")
                        {
                            SqlRepository.UpdateActionPath(db, conn, ThisServer);
                            updatedRowCount = true;
                        }
                        if (dt.Rows[0]["DefaultPackageShare"] == DBNull.Value || dt.Rows[0]["DefaultPackageShare"].ToString() == "")
                        {
                            SqlRepository.UpdateDefaultPackageShare(db, conn, ThisServer);
                            updatedRowCount = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Info(ex, "Error during update tsysconfig");
                    }
                }
            }
            // The asset state is synced on every start. The update date is touched if this step or
            // any step above wrote to tsysconfig.
            bool assetStateUpdated = SyncAssetState(conn, db);
            if (updatedRowCount || assetStateUpdated) {
                SqlRepository.UpdateTsysConfigUpdateDate(db, conn);
            }
        }
        private void InitTsysUpdate(IDbConnection conn, IDB db)
        {
            using (var dt = SqlRepository.GetTsysUpdateData(db, conn)) {
                // Refresh relies on tsysupdate having a row, so an empty table gets one inserted.
                if (dt.Rows.Count == 0) {
                    SqlRepository.InsertTsysUpdate(db, conn);
                }
            }
        }
        /// <summary>Registers this scan server on its first start; every start records its domain, IP range and version.</summary>
        private void InitAsServer(IDbConnection conn, IDB db)
        {
            using (var dt = SqlRepository.GetTsysAsServer(db, conn, ThisServer)) {
                if (dt.Rows.Count == 0) {
                    SqlRepository.InsertAsServer(db, conn, ThisServer, ServiceVersion, ComputerThreads, IpScanThreads, IsDomain, CurrentUser,
                        CurrentDomain, CurrentDnsDomain, StartIpRange, EndIpRange, AssetRadarMode.Disabled, false);
                }
            }
            SqlRepository.UpdateAsServer(db, conn, ThisServer, IsDomain, CurrentUser, CurrentDomain, CurrentDnsDomain, StartIpRange, EndIpRange, ServiceVersion);
        }
        private void InsertMissingDefaultGroups(IDbConnection conn, IDB db)
        {
            SqlRepository.InsertMissingDefaultGroups(db, conn);
        }
        private void InsertMissingAssetCustom(IDbConnection conn, IDB db)
        {
            SqlRepository.InsertMissingTblAssetCustom(db, conn);
        }
        private void DeleteEmptyOUUsers(IDbConnection conn, IDB db)
        {
            SqlRepository.DeleteEmptyOUUsers(db, conn);
        }

        /// <summary>Removes CurrentScanned records for this scan server</summary>
        /// <param name="conn">An IDbConnection object with an open connection.</param>
        /// <param name="db">A database compatibility instance.</param>
        private void RemoveOldCurrentScans(IDbConnection conn, IDB db)
        {
            SqlRepository.RemoveOldCurrentScans(db, conn, ThisServer);
        }
        /// <summary>
        /// This only acts when this server has a tsysASServers row. Any failure is silently
        /// ignored, so startup continues.
        /// </summary>
        private void UpdatePackageExecutions(IDbConnection conn, IDB db)
        {
            //Update packageexecutions;
            try
            {
                using (var dt1 = SqlRepository.GetTsysAsServer(db, conn, ThisServer))
                {
                    if (dt1.Rows.Count > 0)
                    {
                        using (
                            var dt = SqlRepository.GetPackageScheduleIds(db, conn, ThisServer))
                        {
                            foreach (DataRow pexec in dt.Rows)
                            {
                                // Package schedules for this server get execution rows before the
                                // existing executions are updated.
                                SqlRepository.InsertPackageExecutionForPackageSchedule(db, conn, Utils.FixDbNullInt(pexec["PackageScheduleID"]), ThisServer);
                            }
                        }
                        using (
                            var dt = SqlRepository.GetPackageExecutionIds(db, conn, ThisServer))
                        {
                            foreach (DataRow pexec in dt.Rows)
                            {
                                SqlRepository.UpdatePackageExecution(db, conn, Utils.FixDbNullInt(pexec["ExecutionID"]), ThisServer);
                            }
                        }
                    }
                }
                // Old executions are deleted whether or not this server is registered.
                SqlRepository.DeleteOldPackageExecutions(db, conn);
            }
            catch
            {
            }
        }

        private void AddMissingAsServerColumns(IDbConnection conn, IDB db) {
            // A null result means the column is absent, so the disabled-AD columns are added.
            if (SqlRepository.GetSadduserColumn(db, conn) == null) {
                SqlRepository.AddMissingTSysASServersDisabledADColumns(db, conn);
            }
        }

        #region InstallationMode
        /// <summary>
        /// Both the native and the WOW6432Node uninstall keys are checked, because a 32-bit
        /// installer registers under the second path on 64-bit Windows.
        /// </summary>
        private const string UninstallKeyPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\Ralvorix_is1";
        private const string UninstallKeyPathWow64 = "SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\Ralvorix_is1";

        internal void UpdateInstallationMode(IDbConnection conn, IDB db) {
            try {
                var previousInstallationMode = SqlRepository.GetInstallationMode(db, conn);
                var installationMode = previousInstallationMode;
                // The checks are made in order: no cloud configuration rows means Cloud, an
                // uninstall key means Package, and anything else means Setup.
                if (SqlRepository.GetCloudConfigurationCount(db, conn) == 0) {
                    installationMode = InstallationMode.Cloud;
                }
                else if (AnyRegistryKeyExists(new List<string> {UninstallKeyPath, UninstallKeyPathWow64})) {
                    installationMode = InstallationMode.Package;
                }
                else {
                    installationMode = InstallationMode.Setup;
                }

                // Nothing is written or logged when the mode is unchanged.
                if (installationMode != previousInstallationMode) {
                    SqlRepository.UpdateInstallationMode(db, conn, installationMode);

                    // A previous mode of None means this is the first time the mode is set, so a
                    // different message is logged.
                    if (previousInstallationMode != InstallationMode.None) {
                        // Not a new install, so log a message
                        Logging.Info("Changed installation mode from " + previousInstallationMode.GetDescription() + " to " + installationMode.GetDescription());
                    }
                    else {
                        Logging.Info("Set installation mode to " + installationMode.GetDescription());
                    }
                    // The config cache is reloaded so that the in-memory mode matches what was
                    // just written.
                    ServiceStarter.ScanConfig.TsysConfig.Update(conn);
                }
            }
            catch (Exception ex) {
                Logging.Info(ex, "Error setting InstallationMode.");
            }
        }

        private static bool AnyRegistryKeyExists(List<string> regLocations) {
            foreach (string regLocation in regLocations) {
                // The key is opened read-only and disposed straight away. Existence alone is the
                // test.
                using (var uninstallKey = Registry.LocalMachine.OpenSubKey(regLocation, false)) {
                    if (uninstallKey != null) {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Returns true only when the database value was filled in from the registry. When both
        /// have a value, the database wins and the registry is overwritten.
        /// </summary>
        private bool SyncAssetState(IDbConnection conn, IDB db) {
            var returnValue = false;
            var assetStateFromRegistry = registryManager.GetAssetStateFromRegistry();
            // An empty registry value means there is nothing to sync.
            if (string.IsNullOrEmpty(assetStateFromRegistry)) {
                return returnValue;
            }
            using (var dt = db.ExecuteDataset(conn, "select assetstate from tsysconfig")) {
                if (dt.Rows.Count == 0) {
                    return returnValue;
                }

                var assetStateFromDB = dt.Rows[0]["assetstate"];
                if (assetStateFromDB == DBNull.Value || assetStateFromDB.ToString() == string.Empty) {
                    // Only a null or empty assetstate is overwritten, so a value set meanwhile by
                    // someone else is kept.
                    db.ExecuteNonQuery("update tsysconfig set assetstate = @assetstate where assetstate is null or assetstate = ''", db.NewDBParameter("@assetstate", assetStateFromRegistry));
                    returnValue = true;
                    return returnValue;
                }

                // Values differing only in case count as equal and are left alone.
                if (!string.Equals(assetStateFromDB.ToString(), assetStateFromRegistry, StringComparison.InvariantCultureIgnoreCase)) {
                    registryManager.WriteAssetStateToRegistry(assetStateFromDB.ToString());
                }
            }
            return returnValue;
        }
        #endregion

        #region --- "Deployment queues"
        /// <summary>
        /// The lock guards only getting or swapping the list reference. Callers receive the live
        /// list and must synchronise their own changes to it.
        /// </summary>
        public List<KeyValuePair<long,DeploymentPackage>> DeployerWaitQueue
        {
            get
            {
                lock (deployerWaitQueueLock)
                {
                    return this.deployerWaitQueue;
                }
            }
            set
            {
                lock (deployerWaitQueueLock)
                {
                    this.deployerWaitQueue = value;
                }
            }
        }
        public List<DeploymentPackage> PackageScheduleList
        {
            get
            {
                lock (packageScheduleListLock)
                {
                    return this.packageScheduleList;
                }
            }
            set
            {
                lock (packageScheduleListLock)
                {
                    this.packageScheduleList = value;
                }
            }
        }
        public List<DeploymentPackage> PackageProcessList
        {
            get
            {
                lock (packageProcessListLock)
                {
                    return this.packageProcessList;
                }
            }
            set
            {
                lock (packageProcessListLock)
                {
                    this.packageProcessList = value;
                }
            }
        }
        public List<DeploymentPackage> DeploymentScheduleList
        {
            get
            {
                lock (deploymentScheduleListLock)
                {
                    // The schedule, after-scan, run-now, priority queue and after-scan queue
                    // fields are static, so every instance shares them.
                    return ScanConfiguration.deploymentScheduleList;
                }
            }
            set
            {
                lock (deploymentScheduleListLock)
                {
                    ScanConfiguration.deploymentScheduleList = value;
                }
            }
        }
        public List<DeploymentPackage> DeploymentAfterScanList
        {
            get
            {
                lock (deploymentAfterScanListLock)
                {
                    return ScanConfiguration.deploymentAfterScanList;
                }
            }
            set
            {
                lock (deploymentAfterScanListLock)
                {
                    ScanConfiguration.deploymentAfterScanList = value;
                }
            }
        }
        public List<DeploymentPackage> DeploymentRunNowList
        {
            get
            {
                lock (deploymentRunNowListLock)
                {
                    return ScanConfiguration.deploymentRunNowList;
                }
            }
            set
            {
                lock (deploymentRunNowListLock)
                {
                    ScanConfiguration.deploymentRunNowList = value;
                }
            }
        }
        public Heap<long, DeploymentPackage> DeploymentProcessPriorityQueue
        {
            get
            {
                lock (deploymentProcessPriorityQueueLock)
                {
                    return ScanConfiguration.deploymentProcessPriorityQueue;
                }
            }
            set
            {
                lock (deploymentProcessPriorityQueueLock)
                {
                    ScanConfiguration.deploymentProcessPriorityQueue = value;
                }
            }
        }
        /// <summary>AfterScanDeployQueue</summary>
        public ConcurrentQueue<string> AfterScanDeployQueue
        {
            get
            {
                lock (afterScanDeployQueueLock)
                {
                    // The queue itself is concurrent. The lock only covers replacing the queue.
                    return ScanConfiguration.afterScanDeployQueue;
                }
            }
            set
            {
                lock (afterScanDeployQueueLock)
                {
                    ScanConfiguration.afterScanDeployQueue = value;
                }
            }
        }
        #endregion
        #region --- "LastDeployment"

        /// <summary>Last time deployments were changed, to allow servicemanager to pick up changes.</summary>
        public DateTime LastDeployment
        {
            get
            {
                lock (lastDeploymentLock)
                {
                    return this.lastDeployment;
                }
            }
            set
            {
                lock (lastDeploymentLock)
                {
                    this.lastDeployment = value;
                }
            }
        }

        public DateTime LastRelayRequestExecution
        {
            get
            {
                lock (lastRelayRequestExecutionLock)
                {
                    return this.lastRelayRequestExecution;
                }
            }
            set
            {
                lock (lastRelayRequestExecutionLock)
                {
                    this.lastRelayRequestExecution = value;
                }
            }
        }
        #endregion

        #region --- "Last Event"

        /// <summary>Sets the last scanned event in memory. This method is thread safe and will not allow decreases to be set. When an asset was not yet loaded in memory, this method will ignore the event.</summary>
        /// <param name="assetId">The asset id of the asset we want to notify the last scanned event time.</param>
        /// <param name="lastEvent">The time at which the event was created.</param>
        public void SetLastScannedEvent(int assetId, DateTime lastEvent) {
            // The stored time only moves forward. For example, with 10:05 stored, a call with
            // 10:02 is ignored and one with 10:07 replaces it.
            lock (lastScannedEventsLock) {
                if (!lastScannedEvents.ContainsKey(assetId) || lastScannedEvents[assetId] < lastEvent) {
                    lastScannedEvents[assetId] = lastEvent;
                }
            }
        }

        /// <summary>Gets the last scanned event for the specified asset.</summary>
        /// <param name="assetId">The asset id of the asset to load the event for.</param>
        /// <param name="conn">The database connection.</param>
        /// <param name="db">The DB instance.</param>
        /// <returns>The last timestamp that was successfully scanned.</returns>
        public DateTime? GetLastScannedEvent(int assetId, IDbConnection conn, IDB db) {
            // On a miss, the newest event time is read from tblNtlog and cached. An asset with no
            // events returns null and is queried again on each call.
            lock (lastScannedEventsLock) {
                if (lastScannedEvents.ContainsKey(assetId)) {
                    return lastScannedEvents[assetId];
                }
                else {
                    DateTime? dt = Utils.FixDbNullNullableDateTime(db.ExecuteScalar(conn, "SELECT MAX(TimeGenerated) FROM tblNtlog WHERE AssetID=@id", db.NewDBParameter("@id", assetId)));
                    // A default DateTime from the database is treated as no event and is not
                    // cached.
                    if (dt.HasValue && dt.Value != default(DateTime)) {
                        lastScannedEvents[assetId] = dt.Value;
                        return dt;
                    }
                }
            }
            return null;
        }
        /// <summary>This method pre-loads the Dictionaries to go faster.</summary>
        /// <param name="conn">The database connection.</param>
        /// <param name="db">The DB instance.</param>
        public void InitLastScannedEvents(IDbConnection conn, IDB db) {
            // ReSharper disable once InconsistentlySynchronizedField
            using (DataTable dt = db.ExecuteDataset(conn, "SELECT ntl.AssetID, MAX(ntl.TimeGenerated) TimeGenerated FROM tblNtlog ntl INNER JOIN tblAssets a ON ntl.AssetID=a.AssetID WHERE a.Scanserver=@s GROUP BY ntl.AssetID", db.NewDBParameter("@s", ThisServer))) {
                // Preloading covers only assets scanned by this server, and later loads overwrite
                // earlier values without the forward-only check.
                lock (lastScannedEventsLock) {
                    foreach (DataRow dr in dt.Rows) {
                        int assetId = Utils.FixDbNullInt(dr["AssetID"]);
                        // A null TimeGenerated is stored as the default DateTime, which the getter
                        // returns as is.
                        lastScannedEvents[assetId] = ToDateTime(dr["TimeGenerated"]);
                    }
                }
            }
        }

        /// <summary>
        /// This follows the same forward-only rule as SetLastScannedEvent, for uptime events.
        /// </summary>
        public void SetLastScannedUptime(int assetId, DateTime lastEvent) {
            lock (lastScannedUptimesLock) {
                if (!lastScannedUptimes.ContainsKey(assetId) || lastScannedUptimes[assetId] < lastEvent) {
                    lastScannedUptimes[assetId] = lastEvent;
                }
            }
        }

        /// <summary>Gets the last scanned event for the specified asset.</summary>
        /// <param name="assetId">The asset id of the asset to load the event for.</param>
        /// <param name="conn">The database connection.</param>
        /// <param name="db">The DB instance.</param>
        /// <returns>The last timestamp that was successfully scanned.</returns>
        public DateTime? GetLastScannedUptime(int assetId, IDbConnection conn, IDB db) {
            lock (lastScannedUptimesLock) {
                if (lastScannedUptimes.ContainsKey(assetId)) {
                    return lastScannedUptimes[assetId];
                }
                else {
                    // Unlike the event getter, any non-null value is cached here, including a
                    // default DateTime.
                    DateTime? dt = Utils.FixDbNullNullableDateTime(db.ExecuteScalar(conn, "SELECT MAX(EventTime) FROM tblUptime WHERE AssetID=@id", db.NewDBParameter("@id", assetId)));
                    if (dt.HasValue) {
                        lastScannedUptimes[assetId] = dt.Value;
                        return dt;
                    }
                }
            }
            return null;
        }
        /// <summary>This method pre-loads the Dictionaries to go faster.</summary>
        /// <param name="conn">The database connection.</param>
        /// <param name="db">The DB instance.</param>
        public void InitLastScannedUptimes(IDbConnection conn, IDB db) {
            // ReSharper disable once InconsistentlySynchronizedField
            using (DataTable dt = db.ExecuteDataset(conn, "SELECT ut.AssetID, MAX(ut.EventTime) EventTime FROM tblUptime ut INNER JOIN tblAssets a ON ut.AssetID=A.AssetID WHERE a.Scanserver=@s GROUP BY ut.AssetID", db.NewDBParameter("@s", ThisServer))) {
                lock (lastScannedUptimesLock) {
                    foreach (DataRow dr in dt.Rows) {
                        int assetId = Utils.FixDbNullInt(dr["AssetID"]);
                        lastScannedUptimes[assetId] = ToDateTime(dr["EventTime"]);
                    }
                }
            }
        }

        /// <summary>
        /// Null and DBNull become the default DateTime. A string is parsed with the current
        /// culture, and other types go through the shared DbNull helper.
        /// </summary>
        private static DateTime ToDateTime(object a) {
            if (a == null || a == DBNull.Value) {
                return default(DateTime);
            }
            if (a is string s) {
                return Convert.ToDateTime(s);
            }
            return Utils.FixDbNullDateTime(a);

        }
        #endregion
        #region --- "License Information"

        /// <summary>Provides access to the LicenseCache object.</summary>
        public ILicenseCache LicenseCache {
            get {
                return licenseCache;
            }
            set {
                licenseCache = value;
            }
        }
        #endregion
        #region --- "Utility Functions"

        /// <summary>Builds the license cache.</summary>
        /// <returns>The license cache.</returns>
        public ILicenseCache BuildLicenseCache() {
            // The license is decoded with the static key, so the credential encryption manager
            // does not need to exist yet.
            return LicenseCacheBuilder.BuildLicenseCache(StaticKeyEncryption, ThisServer, SqlRepository, dateTimeService);
        }

        /// <summary>Checks if license has been exceeded.</summary>
        /// <param name="connection">The database connection.</param>
        /// <returns>bool if license has been exceeded.</returns>
        public bool IsOverAssetLimit(IDbConnection connection) {
            // With no license loaded, the asset limit counts as not exceeded.
            return LicenseCache?.License?.IsOverAssetLimit(connection) ?? false;
        }

        /// <summary>Returns a zipped file-like stream. Can be used for the FTP.</summary>
        /// <returns>A zipped file-like stream of the TsysFiles, TsysRegistry and TsysSerials caches.</returns>
        public MemoryStream GetMemConfigZippedStream() {
            // The three caches are joined in a fixed order, each followed by a dashed separator
            // line, so a reader can split them apart again.
            return ZippingUtils.GZipStringToMemoryStream(TsysRegistry.CreateString() + "------\r\n" + TsysFiles.CreateString() + "------\r\n" + TsysSerialsCache.CreateString() + "------\r\n");
        }
        #endregion
        #region --- "Static Service variables"

        /// <summary>Indicates whether this Ralvorix installation has a domain controller.</summary>
        public bool IsDomain {
            get {
                return isDomain;
            }
            set {
                isDomain = value;
            }
        }

        /// <summary>Indicates whether this Ralvorix installation is a Windows Vista or later install.</summary>
        public bool ScanServerIsVistaOrLater {
            get {
                return scanServerIsVistaOrLater;
            }
            set {
                scanServerIsVistaOrLater = value;
            }
        }

        /// <summary>Gets or sets the Dns of the current domain.</summary>
        /// <value>The current DNS domain.</value>
        public string CurrentDnsDomain {
            get {
                lock (currentDnsDomainLock) {
                    return currentDnsDomain;
                }
            }
            set {
                lock (currentDnsDomainLock) {
                    currentDnsDomain = value;
                }
            }
        }

        /// <summary>Gets or sets the Netbios Name of the current domain.</summary>
        /// <value>The current domain.</value>
        public string CurrentDomain {
            get {
                lock (currentDomainLock) {
                    return currentDomain;
                }
            }
            set {
                lock (currentDomainLock) {
                    currentDomain = value;
                }
            }
        }

        /// <summary>Gets or sets the name of the domain and user running this sevice.</summary>
        /// <value>The current user.</value>
        public string CurrentUser {
            get {
                lock (currentUserLock) {
                    return currentUser;
                }
            }
            set {
                lock (currentUserLock) {
                    currentUser = value;
                }
            }
        }

        /// <summary>Gets or sets the name of this scanning service.</summary>
        /// <value>The name of this service.</value>
        public string ThisServer {
            get {
                lock (thisServerLock) {
                    return thisServer;
                }
            }
            set {
                lock (thisServerLock) {
                    thisServer = value;
                }
            }
        }

        /// <summary>Gets or sets this service's site.</summary>
        /// <value>The site.</value>
        public string SiteId {
            get {
                lock (siteIdLock) {
                    return siteId;
                }
            }
            set {
                lock (siteIdLock) {
                    siteId = value;
                }
            }
        }

        /// <summary>The lock for read/write operations on the local ip addresses.</summary>
        public object LockLocalIpAddresses {
            get {
                return localIpAddressesLock;
            }
        }

        /// <summary>This computers IP addresses(used for filtering out for deployment packages).</summary>
        public List<IPv4AndMask> LocalIpAddresses {
            get {
                return localIpAddresses;
            }
        }

        /// <summary>The name of the interface on which the scanning request came in, set in the list method of the inputmanager.</summary>
        public string InterfaceName {
            get {
                return interfaceName;
            }
            set {
                interfaceName = value;
            }
        }

        /// <summary>The address pattern of the local network card that is handling the IpRange.</summary>
        public string StartIpRange {
            get {
                return startIpRange;
            }
            set {
                startIpRange = value;
            }
        }

        /// <summary>The address pattern of the local network card that is handling the IpRange.</summary>
        public string EndIpRange {
            get {
                return endIpRange;
            }
            set {
                endIpRange = value;
            }
        }

        /// <summary>True if this computer is in FIPS mode, False otherwise</summary>
        public static bool IsFipsEnabled() {
            // Under a FIPS-only policy, the AesManaged constructor throws
            // InvalidOperationException. Creating it is the whole test, and the instance is never
            // used.
            try {
                // This check will throw an exception if the FIPs algorithm policy is on for AesManaged
                using (var aes = new AesManaged()) {
                    return false;
                }
            }
            catch (InvalidOperationException) {
                // Fips is on
                return true;
            }
            catch (Exception ex) {
                // Any other error is logged and treated as FIPS being off.
                Logging.DBG(ex, "Error during Fips enabled");
                return false;
            }
        }

        /// <summary>Indicates whether the service is in debug mode.</summary>
        public bool ModeDebug {
            get {
                return modeDebug;
            }
            set {
                modeDebug = value;
            }
        }

        /// <summary>Indicates whether the service shows the queue status.</summary>
        public bool ShowQueueStatus {
            get {
                return showQueueStatus;
            }
            set {
                showQueueStatus = value;
            }
        }

        /// <summary>Indicates whether the service is set to disable scan queue.</summary>
        public bool DisableScanQueue {
            get {
                return disableScanQueue;
            }
            set {
                disableScanQueue = value;
            }
        }

        /// <summary>Indicates whether the service is in web header filtering mode.</summary>
        public bool WWWHeaders {
            get {
                return wwwHeaders;
            }
            set {
                wwwHeaders = value;
            }
        }

        /// <summary>Indicates whether the service will no automatically collect garbage.</summary>
        public bool NoGCCollect {
            get {
                return noGCCollect;
            }
            set {
                noGCCollect = value;
            }
        }

        /// <summary>Indicates whether the service port is enabled on the http server.</summary>
        public bool EnableServicePortOnHttp {
            get {
                return enableServicePortOnHttp;
            }
            set {
                enableServicePortOnHttp = value;
            }
        }

        /// <summary>Indicates whether the service uses a user-provided certificate for its secure connection.</summary>
        public bool UseCustomSSLCertificate {
            get {
                return useCustomSslCertificate;
            }
            set {
                useCustomSslCertificate = value;
            }
        }

        /// <summary>Indicates what certificate the service if forcing to use.</summary>
        public string CertificateThumbPrint {
            get {
                return certificateThumbPrint;
            }
            set {
                certificateThumbPrint = value;
            }
        }

        /// <summary>Indicates what hash algorithm the certificate is using.</summary>
        public string CertificateHashAlgorithm {
            get {
                return certificateHashAlgorithm;
            }
            set {
                certificateHashAlgorithm = value;
            }
        }

        /// <summary>The port the service will be using as a listener.</summary>
        public int ListenPort {
            get {
                return listenPort;
            }
            set {
                listenPort = value;
            }
        }

        /// <summary>Indicates whether the service is using SQL Server.</summary>
        public bool IsSqlServer {
            get {
                return isSqlServer;
            }
            set {
                isSqlServer = value;
            }
        }

        /// <summary>Indicates whether this is a new database.</summary>
        public bool IsNewInstall {
            get {
                return isNewInstall;
            }
            set {
                isNewInstall = value;
            }
        }

        /// <summary>Int value representing the current SQL Server version.</summary>
        public int SqlServerVersion
        {
            get
            {
                return sqlServerVersion;
            }
            set
            {
                sqlServerVersion = value;
            }
        }

        /// <summary>String representing the current full SQL Server version number, e.g. '12.0.2000.8'.</summary>
        public string SqlServerVersionFull {
            get {
                return sqlServerVersionFull;
            }
            set {
                sqlServerVersionFull = value;
            }
        }

        /// <summary>Enum holding the current SQL Server edition (e.g. SqlExpress).</summary>
        public SqlServerEngines SqlServerEngine {
            get {
                return sqlServerEngine;
            }
            set {
                sqlServerEngine = value;
            }
        }

        /// <summary>The running version number.</summary>
        public string ServiceVersion {
            get {
                lock (serviceVersionLock) {
                    return this.serviceVersion;
                }
            }
            set {
                lock (serviceVersionLock) {
                    this.serviceVersion = value;
                }
            }
        }
        /// <summary>A tally of the total number of processed assets.</summary>
        public long TotalProcessed {
            get {
                // Interlocked.Read keeps the 64-bit read atomic, which plain reads do not
                // guarantee in a 32-bit process.
                return Interlocked.Read(ref totalProcessed);
            }
        }

        /// <summary>Increments the count by one.</summary>
        public void IncrementTotalProcessed() {
            Interlocked.Increment(ref totalProcessed);
        }

        /// <summary>Resets the total number of processed assets tally.</summary>
        public void ResetTotalProcessed() {
            // The counter is set to zero atomically, so increments happening at the same time are
            // not lost part-way.
            Interlocked.Exchange(ref totalProcessed, 0);
        }

        /// <summary>The number of computer threads in use.</summary>
        public int ComputerThreads {
            get {
                return computerThreads;
            }
            set {
                computerThreads = value;
            }
        }

        /// <summary>The number of ipscan threads in use.</summary>
        public int IpScanThreads {
            get {
                return ipScanThreads;
            }
            set {
                ipScanThreads = value;
            }
        }

        /// <summary>The number of maximum deployment threads in use.</summary>
        public int MaxDeploymentThreads {
            get {
                return maxDeploymentThreads;
            }
            set {
                maxDeploymentThreads = value;
            }
        }

        /// <summary>The number of threads in use by the deployer (effective number).</summary>
        public int DeploymentThreads {
            get {
                return deploymentThreads;
            }
            set {
                deploymentThreads = value;
            }
        }
        #endregion
        #region --- "Service dictionaries"
        /// <summary>Synced table which will be used to track the Processed Software for each computer also holds Relations</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        public Hashtable SoftwareUniTable {
            get {
                return softwareUniTable;
            }
        }

        /// <summary>Synced lock for the software unique hashtable</summary>
        public object LockSoftwareUniTable {
            get {
                return softwareUniTableLock;
            }
        }

        /// <summary>Synced table which will be used to track the Processed Shares for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        public Hashtable ShareUniTable {
            get {
                return shareUniTable;
            }
        }

        /// <summary>Synced lock for the Share unique hashtable</summary>
        public object LockShareUniTable {
            get {
                return shareUniTableLock;
            }
        }

        /// <summary>Synced table which will be used to track the Processed Groups for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        public Hashtable GroupUniTable {
            get {
                return groupUniTable;
            }
        }

        /// <summary>Synced lock for the Group unique hashtable</summary>
        public object LockGroupUniTable {
            get {
                return groupUniTableLock;
            }
        }

        /// <summary>Synced table which will be used to track the Processed BootConfigurations for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        public Hashtable BootConfigurationUniTable {
            get {
                return bootConfigurationUniTable;
            }
        }

        /// <summary>Synced lock for the BootConfiguration unique hashtable</summary>
        public object LockBootConfigurationUniTable {
            get {
                return bootConfigurationUniTableLock;
            }
        }

        /// <summary>Synced table which will be used to track the Processed files for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        public Hashtable AutorunUniTable {
            get {
                return autorunUniTable;
            }
        }

        /// <summary>Synced lock for the File unique hashtable</summary>
        public object LockAutorunUniTable {
            get {
                return autorunUniTableLock;
            }
        }

        /// <summary>Synced table which will be used to track the Processed files with location for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + '][' + location + ']')</remarks>
        public Hashtable AutorunLocTable {
            get {
                return autorunLocTable;
            }
        }

        /// <summary>Synced lock for the File Location unique hashtable table</summary>
        public object LockAutorunLocTable {
            get {
                return autorunLocTableLock;
            }
        }

        /// <summary>Synced table which will be used to track the Processed services for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        public Hashtable ServiceUniTable {
            get {
                return serviceUniTable;
            }
        }

        /// <summary>Synced lock for the Service unique hashtable</summary>
        public object LockServiceUniTable {
            get {
                return serviceUniTableLock;
            }
        }

        /// <summary>Synced table which will be used to track the Processed NT Log File names for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        public Hashtable NTLogFileTable {
            get {
                return ntLogFileTable;
            }
        }

        /// <summary>Synced lock for the NTLog filename unique hashtable</summary>
        public object LockNTLogFileTable {
            get {
                return ntLogFileTableLock;
            }
        }

        /// <summary>Synced table which will be used to track the Processed NT Log Messages for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        public Hashtable NTLogMessageTable {
            get {
                return ntLogMessageTable;
            }
        }

        /// <summary>Synced lock for the NTLog Message unique hashtable</summary>
        public object LockNTLogMessageTable {
            get {
                return ntLogMessageTableLock;
            }
        }

        /// <summary>Synced table which will be used to track the Processed NT Log Sources for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        public Hashtable NTLogSourceTable {
            get {
                return ntLogSourceTable;
            }
        }

        /// <summary>Synced lock for the NTLog Source unique hashtable</summary>
        public object LockNTLogSourceTable {
            get {
                return ntLogSourceTableLock;
            }
        }

        /// <summary>Synced table which will be used to track the Processed NT Log Users for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        public Hashtable NTLogUserTable {
            get {
                return ntLogUserTable;
            }
        }

        /// <summary>Synced lock for the NTLog User unique hashtable</summary>
        public object LockNTLogUserTable {
            get {
                return ntLogUserTableLock;
            }
        }

        /// <summary>Synced table which will be used to track the Processed QFE installed by for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        public Hashtable QFEinstalledByTable {
            get {
                return qfeInstalledByTable;
            }
        }

        /// <summary>Synced lock for the QFE installed by unique hashtable</summary>
        public object LockQFEinstalledByTable {
            get {
                return qfeInstalledByTableLock;
            }
        }

        /// <summary>Synced table which will be used to track the Processed QFE's for each computer</summary>
        /// <remarks>The hash value used in this hashtable is created as follows:<br/>Concat('[' + assetid + '][' + name + ']')</remarks>
        public Hashtable QFEtable {
            get {
                return qfeTable;
            }
        }

        /// <summary>Synced lock for the QFE unique hashtable</summary>
        public object LockQFEtable {
            get {
                return qfeTableLock;
            }
        }

        /// <summary>Synced table which will be used to track the processed windows features for each computer</summary>
        /// <remarks>The hash key used in this hashtable is created as follows:<br/> assetid + '*' + name</remarks>
        public Hashtable FeatureUniTable {
            get {
                return featureUniTable;
            }
        }

        /// <summary>Synced lock for the Feature unique hashtable</summary>
        public object LockFeatureUniTable {
            get {
                return featureUniTableLock;
            }
        }

        /// <summary>Stores the SSDP location responses keyed by their USN. A Dictionary is used to minimize usage of the Hashtable type.</summary>
        public Dictionary<string, SsdpDevice> SsdpDevices { get; set; } = new Dictionary<string, SsdpDevice>();

        /// <summary>The synchronization lock for accessing the <see cref="SsdpDevices" /> dictionary.</summary>
        public object LockSsdpDevices { get; } = new object();
        #endregion
        #region --- "Asset Inventory"

        /// <summary>Translates manufacturer names to the proper names if it finds a match in the database (using regex).</summary>
        /// <param name="manufacturer">The manufacturer to translate.</param>
        /// <returns>string with the translated name.</returns>
        public string TranslateManufacturer(string manufacturer) {
            // A blank input returns an empty string rather than null. Rules are tried in cache
            // order, and the first case-insensitive regex match decides the name.
            if (string.IsNullOrWhiteSpace(manufacturer)) {
                return string.Empty;
            }
            foreach (var translation in TsysManufacturerTranslation.GetData()) {
                if (Regex.IsMatch(manufacturer, translation.Regex, RegexOptions.IgnoreCase)) {
                    return translation.Name;
                }
            }
            // When no rule matches, the input is returned unchanged.
            return manufacturer;
        }

        /// <summary>Translates model names to the proper names if it finds a match in the database (using regex).</summary>
        /// <param name="model">The model.</param>
        /// <returns>The translated string if found, otherwise the original string.</returns>
        public string TranslateModel(string model)
        {
            // Same rules as for manufacturers: blank gives an empty string, the first match wins,
            // and otherwise the model is unchanged.
            if (string.IsNullOrWhiteSpace(model)) {
                return string.Empty;
            }
            foreach (var translation in TsysModelTranslation.GetData())
            {
                if (Regex.IsMatch(model, translation.Regex, RegexOptions.IgnoreCase))
                {
                    return translation.Name;
                }
            }
            return model;
        }

        /// <summary>Translates serial names to the proper names if it finds a match in the database (using regex).</summary>
        /// <param name="serial">The serial.</param>
        /// <returns>The translated string if found, otherwise the original string.</returns>
        public string TranslateSerial(string serial) {
            // Same rules for serials: blank gives an empty string, the first match wins, and
            // otherwise the input is unchanged.
            if (string.IsNullOrWhiteSpace(serial))
            {
                return string.Empty;
            }
            foreach (var translation in TsysSerialTranslation.GetData())
            {
                if (Regex.IsMatch(serial, translation.Regex, RegexOptions.IgnoreCase))
                {
                    return translation.Name;
                }
            }
            return serial;
        }

        /// <summary>Translates SystemSKU names to the proper names if it finds a match in the database (using regex).</summary>
        /// <param name="systemSku">The SystemSKU.</param>
        /// <returns>The translated string if found, otherwise the original string.</returns>
        public string TranslateSystemSku(string systemSku) {
            // Same rules for SystemSKU values: blank gives an empty string, the first match wins,
            // and otherwise the input is unchanged.
            if (string.IsNullOrWhiteSpace(systemSku))
            {
                return string.Empty;
            }
            foreach (var translation in TsysSystemSkuTranslation.GetData()) {
                if (Regex.IsMatch(systemSku, translation.Regex, RegexOptions.IgnoreCase))
                {
                    return translation.Name;
                }
            }
            return systemSku;
        }
        #endregion
        #region --- Static init methods
        /// <summary>Initializes the operating system list.</summary>
        public void InitTsysOsList(IDbConnection conn, IDB db) {
            using (DataTable dt = db.ExecuteDataset(conn, "select oscode from tsysos")) {
                foreach (DataRow dr in dt.Rows) {
                    // TryAdd skips OS codes that are already present, so running this again adds
                    // no duplicates.
                    ServiceStarter.CaseInsensitiveValues.TryAdd(dr["oscode"].ToString(), string.Empty);
                }
            }
        }
        /// <summary>
        /// Contains the functions for retrieving data from the database in a shared commands/conn implementation.
        /// </summary>
        public ISqlRepository SqlRepository => sqlRepository;
        #endregion
        #region --- Cache Helpers
        /// <summary>Creates the list of all concerned sites for a certain domain.</summary>
        /// <returns>List of strings with the Sites for a certain domain.</returns>
        public List<string> GetAllowedSites(string netBiosDomainName)
        {
            try {
                // A domain without site filters yields an empty list, not null.
                CachedRelation<string, string> mySites = TsysAsSites.GetData(netBiosDomainName);

                if (mySites == null)
                {
                    Logging.LogSection(LogSection.Devices, LogLevel.Debug, "No site filters for domain " + netBiosDomainName);
                    return new List<string>();
                }
                Logging.LogSection(LogSection.Devices, LogLevel.Debug, "Site filters for domain " + netBiosDomainName + ": " + string.Join(", ", mySites.Relations));

                // Create a list of strings
                var siteList = new List<string>(mySites.Relations);

                return siteList;
            }
            catch (Exception ex) {
                Logging.Info(ex, "Error getting allowed sites during scan config");
                // Any error gives an empty list, the same as having no site filters.
                return new List<string>();
            }
        }
        #endregion
    }
}
