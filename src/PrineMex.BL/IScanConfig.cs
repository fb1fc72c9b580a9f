/*
 * Describes the shared configuration and cache state of the scanning service. This covers the
 * scanning server and domain identity, web listener settings, SQL Server details, credential
 * encryption, licensing, and one cache per configuration table. Refresh reloads that state from
 * the database, with or without an already open connection. The interface also holds lookup
 * tables, deployment queues and per-asset timestamps shared by scanning threads. For that reason,
 * most mutable collections are exposed together with a separate lock object.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CERTENROLLLib;
using Ralvorix.Scanning;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Deployment;
using PrineMex.BL.Echo;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Collections;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.License;
using PrineMex.Utilities.Sql;
using RestSharp;

namespace PrineMex.BL
{
    public interface IScanConfig
    {
        string ThisServer { get; set; }

        bool IsDomain { get; set; }

        bool ScanServerIsVistaOrLater { get; set; }

        string CurrentDnsDomain { get; set; }

        string CurrentDomain { get; set; }

        string CurrentUser { get; set; }

        string SiteId { get; set; }

        /// <summary>
        /// Exposed beside LocalIpAddresses as a monitor object. A List is not thread-safe, so code
        /// that reads or changes the addresses while others may write should lock on this object.
        /// </summary>
        object LockLocalIpAddresses { get; }

        List<IPv4AndMask> LocalIpAddresses { get; }

        string InterfaceName { get; set; }

        string StartIpRange { get; set; }

        string EndIpRange { get; set; }

        /// <summary>
        /// Read-only here; the counter changes only through IncrementTotalProcessed and
        /// ResetTotalProcessed.
        /// </summary>
        long TotalProcessed { get; }

        void IncrementTotalProcessed();

        void ResetTotalProcessed();

        bool ModeDebug { get; set; }

        bool ShowQueueStatus { get; set; }

        bool DisableScanQueue { get; set; }

        bool WWWHeaders { get; set; }

        bool NoGCCollect { get; set; }

        bool EnableServicePortOnHttp { get; set; }

        bool UseCustomSSLCertificate { get; set; }

        string CertificateThumbPrint { get; set; }

        string CertificateHashAlgorithm { get; set; }

        int ListenPort { get; set; }

        bool IsSqlServer { get; set; }

        int SqlServerVersion { get; set; }

        string SqlServerVersionFull { get; set; }

        string ServiceVersion { get; set; }

        SqlServerEngines SqlServerEngine { get; set; }

        ISqlRepository SqlRepository { get; }

        bool AssetIsExcluded(Asset myAsset);

        /// <summary>
        /// assetName is optional and defaults to null, so a check can be made by asset type alone.
        /// </summary>
        bool AssetIsExcludedOnAssetType(AssetTypes assetType, string assetName = null);

        ICredentialManager CredentialManager { get; }

        IPasswordEncoder StaticKeyEncryption { get; }

        IPasswordEncoder CredentialEncryption { get; }

        int? CredentialEncryptionHash { get; }

        /// <summary>
        /// CredentialEncryption and CredentialEncryptionHash are getters only. This method, fed a
        /// caller-supplied connection and IDB, is the way the interface offers to set them up.
        /// </summary>
        void InitCredentialEncryption(IDbConnection conn, IDB db);

        ILicenseCache LicenseCache { get; set; }

        /// <summary>
        /// Takes a live connection, so the limit check can consult the database and not only
        /// LicenseCache.
        /// </summary>
        bool IsOverAssetLimit(IDbConnection connection);

        ILicenseCache BuildLicenseCache();

        string ConnectionString { get; set; }

        DateTime LastDeployment { get; set; }

        DateTime LastRelayRequestExecution { get; set; }

        /// <summary>
        /// Event and uptime timestamps share one pattern. Set takes only the asset id and time,
        /// while Get and Init also take a connection and IDB, so a lookup can reach the database.
        /// Get returns a nullable DateTime, so callers must handle the case of no value.
        /// </summary>
        void SetLastScannedEvent(int assetId, DateTime lastEvent);

        DateTime? GetLastScannedEvent(int assetId, IDbConnection conn, IDB db);

        void InitLastScannedEvents(IDbConnection conn, IDB db);

        void SetLastScannedUptime(int assetId, DateTime lastEvent);

        DateTime? GetLastScannedUptime(int assetId, IDbConnection conn, IDB db);

        void InitLastScannedUptimes(IDbConnection conn, IDB db);

        /// <summary>
        /// Hands back a MemoryStream the caller owns and should dispose.
        /// </summary>
        MemoryStream GetMemConfigZippedStream();

        TblAssetGroupsCache TblAssetGroups { get; }

        TsysAdsiScheduleCache TsysAdsiSchedule { get; }

        TsysAsDomainsCache TsysAsDomains { get; }

        TsysAsOUCache TsysAsOU { get; }

        ITsysASServersCache TsysAsServersCache { get; }

        TsysAssetGroupScanCache TsysAssetGroupScan { get; }

        TsysAssetTypeExcludeCache TsysAssetTypeExclude { get; }

        TsysAsSitesCache TsysAsSites { get; }

        TsysAsWorkgroupsCache TsysAsWorkgroups { get; }

        TsysConfigCache TsysConfig { get; }

        TsysCredentialsCache TsysCredentials { get; }

        TsysDomainControllersCache TsysDomainControllers { get; }

        TsysDomainCredentialsCache TsysDomainCredentials { get; }

        TsysDomainExcludeCache TsysDomainExclude { get; }

        TsysDoNotScanCache TsysDoNotScan { get; }

        TsysEventAlertsCache TsysEventAlerts { get; }

        TsysEventfilterCache TsysEventfilter { get; }

        TsysEventIgnoreCache TsysEventIgnore { get; }

        TsysFilesCache TsysFiles { get; }

        TsysIPExcludeCache TsysIPExclude { get; }

        TsysIPLocationsCache TsysIPLocations { get; }

        TsysIPRangeCredentialsCache TsysIPRangeCredentials { get; }

        TsysIPScanRangesCache TsysIpScanRanges { get; }

        TsysLogScheduleCache TsysLogSchedule { get; }

        TsysMacBlacklistCache TsysMacBlacklist { get; }

        MacAddressBlackListFilter MacAddressBlackListFilter { get; }

        TsysMailConfigCache TsysMailConfig { get; }

        HtblEmailAccountsCache HtblEmailAccounts { get; }

        HtblEmailFiltersCache HtblEmailFilters { get; }

        HtblEmailTemplateCache HtblEmailTemplates { get; }

        HtblAgentOptionsCache HtblAgentOptions { get; }

        TsysManufacturerTranslationCache TsysManufacturerTranslation { get; }

        TsysModelTranslationCache TsysModelTranslation { get; }

        TsysOidLookupCache TsysOidLookup { get; }

        TsysRegistryCache TsysRegistry { get; }

        TsysSerialsCache TsysSerialsCache { get; }

        TsysSerialTranslationCache TsysSerialTranslation { get; }

        TsysSystemSkuTranslationCache TsysSystemSkuTranslation { get; }

        TsysUniqueIPCredentialsCache TsysUniqueIpCredentials { get; }

        TsysUniqueWindowsCredentialsCache TsysUniqueWindowsCredentials { get; }

        TsysUserScheduleCache TsysUserSchedule { get; }

        TsysWaitTimeCache TsysWaitTime { get; }

        HtblFooterAttachmentsCache HtblFooterAttachements { get; }

        Office365ScanningTargetCache Office365ScanningTargetCache { get; }

        TsysO365ScanningTargetCredentialCache TsysO365ScanningTargetCredentials { get; }

        AwsScanningRegionCache AwsScanningRegions { get; }

        TsysAwsScanningRegionCredentialCache TsysAwsScanningRegionCredentials { get; }

        IScanningTargetCache<AzureScanningTarget> AzureScanningTargetCache { get; }

        IScanningTargetCache<PerformanceCounterTarget> PerformanceCounterTargetsCache { get; }

        TsysAzureScanningTargetCredentialCache TsysAzureScanningTargetCredentials { get; }

        IScanningTargetCache<IntuneScanningTarget> IntuneScanningTargetCache { get; }

        TsysIntuneScanningTargetCredentialCache TsysIntuneScanningTargetCredentials { get; }

        IScanningTargetCache<ChromeOsScanningTarget> ChromeOsScanningTargetCache { get; }

        TsysChromeOsScanningTargetCredentialCache TsysChromeOsScanningTargetCredentials { get; }

        IScanningTargetCache<SccmScanningTarget> SccmScanningTargetCache { get; }

        TsysSccmScanningTargetCredentialCache TsysSccmScanningTargetCredentials { get; }

        AirWatchScanningTargetCache AirWatchScanningTargetCache { get; }

        TsysAirWatchScanningTargetCredentialCache TsysAirWatchScanningTargetCredentials { get; }

        /// <summary>
        /// Two overloads: one receives an open IDbConnection from the caller, and the other has
        /// only IDB to reach the database.
        /// </summary>
        void Refresh(IDB db, IDateTimeService dateTimeService);

        void Refresh(IDbConnection sqlConn, IDB db, IDateTimeService dateTimeService);

        IEnumerable<EventAlertDefinition> EventAlerts { get; }

        InitialNetworkInterfacesCache InitialNetworkInterfacesCache { get; }

        RemoteConfigurationCache RemoteConfigurationCache { get; }

        List<string> GetAllowedSites(string netBiosDomainName);

        int ComputerThreads { get; set; }

        int IpScanThreads { get; set; }

        int MaxDeploymentThreads { get; set; }

        int DeploymentThreads { get; set; }

        string TranslateManufacturer(string manufacturer);

        string TranslateModel(string model);

        string TranslateSerial(string serial);

        string TranslateSystemSku(string systemSku);

        void InitTsysOsList(IDbConnection conn, IDB db);

        /// <summary>
        /// Each Hashtable below comes with its own lock object. A Hashtable allows many readers but
        /// only one writer at a time. Concurrent changes from scan threads must therefore hold the
        /// matching lock, for example lock (config.LockSoftwareUniTable) around adds to
        /// SoftwareUniTable.
        /// </summary>
        Hashtable SoftwareUniTable { get; }

        object LockSoftwareUniTable { get; }

        Hashtable ShareUniTable { get; }

        object LockShareUniTable { get; }

        Hashtable GroupUniTable { get; }

        object LockGroupUniTable { get; }

        Hashtable BootConfigurationUniTable { get; }

        object LockBootConfigurationUniTable { get; }

        Hashtable AutorunUniTable { get; }

        object LockAutorunUniTable { get; }

        Hashtable AutorunLocTable { get; }

        object LockAutorunLocTable { get; }

        Hashtable ServiceUniTable { get; }

        object LockServiceUniTable { get; }

        Hashtable NTLogFileTable { get; }

        object LockNTLogFileTable { get; }

        Hashtable NTLogMessageTable { get; }

        object LockNTLogMessageTable { get; }

        Hashtable NTLogSourceTable { get; }

        object LockNTLogSourceTable { get; }

        Hashtable NTLogUserTable { get; }

        object LockNTLogUserTable { get; }

        Hashtable QFEinstalledByTable { get; }

        object LockQFEinstalledByTable { get; }

        Hashtable QFEtable { get; }

        object LockQFEtable { get; }

        Hashtable FeatureUniTable { get; }

        object LockFeatureUniTable { get; }

        /// <summary>
        /// Dictionary is not thread-safe, so reads and writes should hold LockSsdpDevices. The
        /// setter also lets the whole instance be swapped.
        /// </summary>
        Dictionary<string, SsdpDevice> SsdpDevices { get; set; }

        object LockSsdpDevices { get; }

        /// <summary>
        /// Pairs each waiting package with a long key; a List gives no ordering or thread safety by
        /// itself.
        /// </summary>
        List<KeyValuePair<long, DeploymentPackage>> DeployerWaitQueue { get; set; }

        List<DeploymentPackage> PackageScheduleList { get; set; }

        List<DeploymentPackage> PackageProcessList { get; set; }

        List<DeploymentPackage> DeploymentScheduleList { get; set; }

        List<DeploymentPackage> DeploymentAfterScanList { get; set; }

        List<DeploymentPackage> DeploymentRunNowList { get; set; }

        /// <summary>
        /// A heap keyed by long, so packages come out in key order, not insertion order.
        /// </summary>
        Heap<long, DeploymentPackage> DeploymentProcessPriorityQueue { get; set; }

        /// <summary>
        /// ConcurrentQueue is thread-safe, so producers and consumers can enqueue and dequeue
        /// strings without an extra lock, unlike the Lists above.
        /// </summary>
        ConcurrentQueue<string> AfterScanDeployQueue { get; set; }

        /// <summary>
        /// Pairs a DateTime with the IRestResponse that carried the warranty access token; both are
        /// replaced together through the setter.
        /// </summary>
        KeyValuePair<DateTime, IRestResponse> WarrantyDellAccessToken { get; set; }
    }
}
