/*
 * Keeps one process-wide table configuration in a static dictionary that is built once, before the
 * type is first used. For each table name it records whether the table is left out of change
 * tracking and which columns to strip from its serialized data. The instance methods are lookups
 * over that shared dictionary, plus a small fixed set of names reported for the first full upload,
 * so every instance gives the same answers. RemoveBlackListedColumnsFromTableData gets a table's
 * column set through GetBlackListedColumns and deletes each column's text with a regular
 * expression. BlackListToJson and OverwriteBlacklist export the dictionary as JSON and replace it,
 * and a replacement changes the answers of every lookup for the rest of the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Properties;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.JSON;
using Newtonsoft.Json;

namespace PrineMex.LECServiceAgent.DL.Infrastructure
{
	/// <summary>
	/// The class has no instance fields. Every member reads or writes the static AllTables or
	/// TablesButInitialPushOnly, so separate instances are not isolated from one another. A new
	/// instance never starts from a fresh copy of the list; it sees whatever the last
	/// OverwriteBlacklist call left behind.
	/// </summary>
	public class AssetJournalTrackerBlackList : IAssetJournalTrackerBlackList
	{
		/// <summary>
		/// Every known table, keyed case-insensitively by name. ToDictionary throws on a duplicate
		/// name, including one that differs only in case, and because this runs during static
		/// initialisation the whole type then becomes unusable. So each name must appear once. The
		/// second argument says whether the table is kept out of change tracking. The optional list
		/// names columns to strip from serialized data, and it applies whether or not the table
		/// itself is excluded. Table553 and Table586 reuse column names from other entries; each
		/// entry keeps its own copy, so editing one does not affect the other.
		/// </summary>
		public static readonly Dictionary<string, TableConfiguration> AllTables = (new[] {
		    new TableConfiguration(Resources.Scanu, true),
		    new TableConfiguration(Resources.AgentMonitors, true),
		    new TableConfiguration(Resources.AuditMerge, true),
		    new TableConfiguration(Resources.AuditTask, true),
		    new TableConfiguration(Resources.AutoNumbers, true),
		    new TableConfiguration(Resources.Authentication, true),
		    new TableConfiguration(Resources.ADConnections, true),
		    new TableConfiguration(Resources.ADDomainControllers, true),
		    new TableConfiguration(Resources.ADUsers, true),
		    new TableConfiguration(Resources.AsyncCalls, true),
		    new TableConfiguration(Resources.ComputerCentral, true),
		    new TableConfiguration(Resources.Config, true),
		    new TableConfiguration(Resources.Connections, true),
		    new TableConfiguration(Resources.ConnectionsNetapp, true),
		    new TableConfiguration(Resources.ErrorItems, true),
		    new TableConfiguration(Resources.ErrorLog, true),
		    new TableConfiguration(Resources.FrameworkTask, true),
		    new TableConfiguration(Resources.Inventory, true),
		    new TableConfiguration(Resources.Logins, true),
		    new TableConfiguration(Resources.LogSummary, true),
		    new TableConfiguration(Resources.Scanned_id, true, new List<String> { Resources.PerformersName, Resources.ViewerError }),
		    new TableConfiguration(Resources.Schedule, true),
		    new TableConfiguration(Resources.ScanPerformers, true),
		    new TableConfiguration(Resources.ScanPerformersData, true),
		    new TableConfiguration(Resources.StatusData, true),
		    new TableConfiguration(Resources.SyncedAssets, true),
		    new TableConfiguration(Resources.SYS_Message, true),
		    new TableConfiguration(Resources.TBC_AntivirusDefinitions, true),
		    new TableConfiguration(Resources.TBC_ComputersDomain, true),
		    new TableConfiguration(Resources.TBC_ComputersUser, true),
		    new TableConfiguration(Resources.TBC_Disks, true),
		    new TableConfiguration(Resources.TBC_DomainControllers, true),
		    new TableConfiguration(Resources.TBC_Drivers, true),
		    new TableConfiguration(Resources.TBC_Fingerprint, true),
		    new TableConfiguration(Resources.TBC_Firewalls, true),
		    new TableConfiguration(Resources.TBC_Ipranges, true),
		    new TableConfiguration(Resources.TBC_Mediaserver, true),
		    new TableConfiguration(Resources.TBC_Monitors, true),
		    new TableConfiguration(Resources.TBC_MonitorsDetailed, true),
		    new TableConfiguration(Resources.TBC_MonLog, true),
		    new TableConfiguration(Resources.TBC_MonLog_MSTables, true),
		    new TableConfiguration(Resources.TBC_Mouses, true),
		    new TableConfiguration(Resources.TBC_Networks, true),
		    new TableConfiguration(Resources.TBC_Networkspeed, true),
		    new TableConfiguration(Resources.TBC_OperatingSystem, true),
		    new TableConfiguration(Resources.TBC_PCInformation, true),
		    new TableConfiguration(Resources.TBC_Printers, true),
		    new TableConfiguration(Resources.TBC_RAM, true),
		    new TableConfiguration(Resources.TBC_Scannedusers, true),
		    new TableConfiguration(Resources.TBC_Services, true),
		    new TableConfiguration(Resources.TBC_Software, true),
		    new TableConfiguration(Resources.TBC_SoftwareCategories, true),
		    new TableConfiguration(Resources.TBC_SoftwareLicenseData, true),
		    new TableConfiguration(Resources.TBC_SoftwareProductkeys, true),
		    new TableConfiguration(Resources.TBC_SoftwareUpdate, true),
		    new TableConfiguration(Resources.TBC_SQLConfig, true),
		    new TableConfiguration(Resources.TBC_SQLDatabaseFiles, true),
		    new TableConfiguration(Resources.TBC_SQLDatabases, true),
		    new TableConfiguration(Resources.TBC_SQLInstances, true),
		    new TableConfiguration(Resources.TBC_SQLLogins, true),
		    new TableConfiguration(Resources.TBC_Storage, true),
		    new TableConfiguration(Resources.TBC_USB, true),
		    new TableConfiguration(Resources.TBC_UserAccounts, true),
		    new TableConfiguration(Resources.TBC_VMDevices, true),
		    new TableConfiguration(Resources.TBC_VMInfo, true, new List<String> { Resources.Column65 }),
		    new TableConfiguration(Resources.TBC_WindowsFeatures, true),
		    new TableConfiguration(Resources.TBC_WindowsProfile, true),
		    new TableConfiguration(Resources.TBC_Adinfo, true),
		    new TableConfiguration(Resources.AssetType, true),
		    new TableConfiguration(Resources.AutoScanGroups, true),
		    new TableConfiguration(Resources.AWSFlowLogs, true),
		    new TableConfiguration(Resources.AWS_Security_Agents, true),
		    new TableConfiguration(Resources.Backup, true),
		    new TableConfiguration(Resources.Connectiontypes, true),
		    new TableConfiguration(Resources.CredentialScan, true),
		    new TableConfiguration(Resources.CustomCategory, true),
		    new TableConfiguration(Resources.DBInformation, true),
		    new TableConfiguration(Resources.DevicesCustomField, true),
		    new TableConfiguration(Resources.Domain, true),
		    new TableConfiguration(Resources.Groups, true),
		    new TableConfiguration(Resources.GroupUsers, true),
		    new TableConfiguration(Resources.Helpdesk, true),
		    new TableConfiguration(Resources.ImportActions, true),
		    new TableConfiguration(Resources.ImportedFiles, true),
		    new TableConfiguration(Resources.ImportMapping, true),
		    new TableConfiguration(Resources.ImportSQLConnections, true),
		    new TableConfiguration(Resources.InventoryFilter, true),
		    new TableConfiguration(Resources.InventoryFilterAssets, true),
		    new TableConfiguration(Resources.InventoryFilterCustomTab, true),
		    new TableConfiguration(Resources.InventoryFilterFieldsLeft, true),
		    new TableConfiguration(Resources.InventoryFilterFieldsMiddle, true),
		    new TableConfiguration(Resources.InventoryFilterFieldsRight, true),
		    new TableConfiguration(Resources.InventoryFilterGroupBy, true),
		    new TableConfiguration(Resources.InventoryFilterGroups, true),
		    new TableConfiguration(Resources.InventoryFilterGroupUsers, true),
		    new TableConfiguration(Resources.InventoryFilterUserViews, true),
		    new TableConfiguration(Resources.InvlinksView, true),
		    new TableConfiguration(Resources.Machines, true),
		    new TableConfiguration(Resources.Organisations, true),
		    new TableConfiguration(Resources.PrinterMaintainer, true),
		    new TableConfiguration(Resources.Processing, true),
		    new TableConfiguration(Resources.Products, true),
		    new TableConfiguration(Resources.ProductType, true),
		    new TableConfiguration(Resources.QueryBuilder, true),
		    new TableConfiguration(Resources.Repositories, true),
		    new TableConfiguration(Resources.SAM, true),
		    new TableConfiguration(Resources.SearchLog, true),
		    new TableConfiguration(Resources.SideMenu, false),
		    new TableConfiguration(Resources.SideMenuCategory, false),
		    new TableConfiguration(Resources.SideMenuSetting, false),
		    new TableConfiguration(Resources.Spaces, false),
		    new TableConfiguration(Resources.SpotlightOffline, false),
		    new TableConfiguration(Resources.SpotlightOnDemand, false),
		    new TableConfiguration(Resources.SpotlightOnDemandHistory, false),
		    new TableConfiguration(Resources.SpotlightSoftwareFamilies, false),
		    new TableConfiguration(Resources.SpotlightSoftwareFamiliesDetected, false),
		    new TableConfiguration(Resources.SpotlightSoftwareFamiliesDetectedData, false),
		    new TableConfiguration(Resources.SpotlightSoftwareFamiliesToScan, false),
		    new TableConfiguration(Resources.SpotlightVersion, false),
		    new TableConfiguration(Resources.SpotlightVersionDetectedData, false),
		    new TableConfiguration(Resources.StorageGroups, true),
		    new TableConfiguration(Resources.StorageGroupUsers, false),
		    new TableConfiguration(Resources.StorageGroupViews, false),
		    new TableConfiguration(Resources.Storageviews, false),
		    new TableConfiguration(Resources.Tags, true),
		    new TableConfiguration(Resources.TBC_ARP, false),
		    new TableConfiguration(Resources.TBC_AssignedLicenses, true),
		    new TableConfiguration(Resources.TBC_ComputersADFS, true),
		    new TableConfiguration(Resources.TBC_CveComputers, false),
		    new TableConfiguration(Resources.TBC_CveComputersData, false),
		    new TableConfiguration(Resources.TBC_CveComputersDismissed, false),
		    new TableConfiguration(Resources.TBC_CveHistory, false),
		    new TableConfiguration(Resources.TBC_CveLicenseStats, true),
		    new TableConfiguration(Resources.TBC_DiskSmart, false),
		    new TableConfiguration(Resources.TBC_GPO, false),
		    new TableConfiguration(Resources.TBC_GPOUser, false),
		    new TableConfiguration(Resources.TBC_GraphicsCard, false),
		    new TableConfiguration(Resources.Table138, false),
		    new TableConfiguration(Resources.TBC_LogFiles, false),
		    new TableConfiguration(Resources.TBC_M365Licensing, false),
		    new TableConfiguration(Resources.TBC_Mobiles, false),
		    new TableConfiguration(Resources.TBC_ModemInformation, false),
		    new TableConfiguration(Resources.TBC_NetAdapters, false),
		    new TableConfiguration(Resources.TBC_Organisation, false),
		    new TableConfiguration(Resources.TBC_PaFBackupConnection, false),
		    new TableConfiguration(Resources.TBC_PaFBackupConnectionNotSupported, false),
		    new TableConfiguration(Resources.TBC_PaFBackupSoftware, false),
		    new TableConfiguration(Resources.TBC_PaFServices, false),
		    new TableConfiguration(Resources.TBC_PatchManagement, false),
		    new TableConfiguration(Resources.TBC_PowerSupplyData, false),
		    new TableConfiguration(Resources.TBC_PrintAccounting, false),
		    new TableConfiguration(Resources.TBC_ProcessorInformation, false),
		    new TableConfiguration(Resources.TBC_Programs, false),
		    new TableConfiguration(Resources.TBC_ProgramsARPEntry, false),
		    new TableConfiguration(Resources.TBC_ReadOnlyLog, false),
		    new TableConfiguration(Resources.TBC_Routers, false),
		    new TableConfiguration(Resources.TBC_RoutingTable, false),
		    new TableConfiguration(Resources.TBC_SaaSApps, false),
		    new TableConfiguration(Resources.TBC_Scannedprints, false),
		    new TableConfiguration(Resources.TBC_ScheduledTasks, false),
		    new TableConfiguration(Resources.TBC_Soundcards, false),
		    new TableConfiguration(Resources.TBC_SoundcardsDetailed, false),
		    new TableConfiguration(Resources.TBC_SoundcardsExt, false),
		    new TableConfiguration(Resources.TBC_Systems, false),
		    new TableConfiguration(Resources.TBC_SysInfo, true),
		    new TableConfiguration(Resources.TBC_UAC, false),
		    new TableConfiguration(Resources.TBC_User_GPO, true),
		    new TableConfiguration(Resources.UnidentifiedProgramSoftware, false),
		    new TableConfiguration(Resources.UptimeStat, true),
		    new TableConfiguration(Resources.Usergroups, false),
		    new TableConfiguration(Resources.VerifyTypes, false),
		    new TableConfiguration(Resources.VulnerabilityInfo, true),
		    new TableConfiguration(Resources.VulnerabilitySoftware, false),
		    new TableConfiguration(Resources.VulnerabilityUniqueFingerprint, false),
		    new TableConfiguration(Resources.Workgroups, true),
		    new TableConfiguration(Resources.AD, false),
		    new TableConfiguration(Resources.ADFS, true),
		    new TableConfiguration(Resources.AgentCollection, false),
		    new TableConfiguration(Resources.AgentConfig, false),
		    new TableConfiguration(Resources.AgentSettings, false),
		    new TableConfiguration(Resources.ArtificialIntelligenceStatus, false),
		    new TableConfiguration(Resources.Capability, false),
		    new TableConfiguration(Resources.CemPackage, false),
		    new TableConfiguration(Resources.CemPackageLine, false),
		    new TableConfiguration(Resources.Config_ESET, false),
		    new TableConfiguration(Resources.Cred, false),
		    new TableConfiguration(Resources.Custauditmap, false),
		    new TableConfiguration(Resources.CustomField, false),
		    new TableConfiguration(Resources.CVEHistory, false),
		    new TableConfiguration(Resources.CveSummary, false),
		    new TableConfiguration(Resources.CveSyncedAssets, false),
		    new TableConfiguration(Resources.CveSyncedSoftware, false),
		    new TableConfiguration(Resources.CveVerificationCheck, false),
		    new TableConfiguration(Resources.DiagnosticToolLogs, false),
		    new TableConfiguration(Resources.DigitalAgentVersion, false),
		    new TableConfiguration(Resources.DigitalInventoryDB, false),
		    new TableConfiguration(Resources.DigitalLastVersion, false),
		    new TableConfiguration(Resources.DigitalPermissions, false),
		    new TableConfiguration(Resources.DigitalUsersOrPermissions, false),
		    new TableConfiguration(Resources.DirectCVE, false),
		    new TableConfiguration(Resources.DirectCVESetup, false),
		    new TableConfiguration(Resources.DiscoveryNotModification, false),
		    new TableConfiguration(Resources.Empty_ActiveDirectory, false),
		    new TableConfiguration(Resources.EolCriteria, false),
		    new TableConfiguration(Resources.EolCriteriaSoftware, false),
		    new TableConfiguration(Resources.EolMatchedAssetAudit, false),
		    new TableConfiguration(Resources.EolMatchedAssets, false),
		    new TableConfiguration(Resources.EolProductCatalogue, false),
		    new TableConfiguration(Resources.EolProductMatchedSoftware, false),
		    new TableConfiguration(Resources.EolSummary, false),
		    new TableConfiguration(Resources.EOLSyncedCriteria, false),
		    new TableConfiguration(Resources.EolSyncedSoftware, false),
		    new TableConfiguration(Resources.AssetJournalTrackerBlackListStorage, true),
		    new TableConfiguration(Resources.LSCloudImports, false),
		    new TableConfiguration(Resources.Table215, true),
		    new TableConfiguration(Resources.LSCloudSecret, false),
		    new TableConfiguration(Resources.LSCloudWorkerAgent, true),
		    new TableConfiguration(Resources.LSCloudWorkerLog, false),
		    new TableConfiguration(Resources.Lshelp, true),
		    new TableConfiguration(Resources.ManagedDevices, false),
		    new TableConfiguration(Resources.MigrateTool, true),
		    new TableConfiguration(Resources.Msts_Settings, false),
		    new TableConfiguration(Resources.MsLicensingCredentials, false),
		    new TableConfiguration(Resources.NamedUser, false),
		    new TableConfiguration(Resources.NetworkGroup, false),
		    new TableConfiguration(Resources.NmapSetup, true),
		    new TableConfiguration(Resources.Noticeboard, false),
		    new TableConfiguration(Resources.OpenAIGeneratedCves, false),
		    new TableConfiguration(Resources.OpenAIPromptHistory, true),
		    new TableConfiguration(Resources.OutputOptions, false),
		    new TableConfiguration(Resources.PackageReleases, false),
		    new TableConfiguration(Resources.Packages, true),
		    new TableConfiguration(Resources.PackageStats, false),
		    new TableConfiguration(Resources.ProductsCatalogue, true),
		    new TableConfiguration(Resources.Radaircapkey, false),
		    new TableConfiguration(Resources.Radgroupidx, true),
		    new TableConfiguration(Resources.RelationTracker, false),
		    new TableConfiguration(Resources.S_Ipranges, false),
		    new TableConfiguration(Resources.S_IprangesSaved, false),
		    new TableConfiguration(Resources.ScanColLog, false),
		    new TableConfiguration(Resources.Scanlog, false),
		    new TableConfiguration(Resources.Scantypes, false),
		    new TableConfiguration(Resources.Sccmjobsteps, false),
		    new TableConfiguration(Resources.SccmSyncSetup, false),
		    new TableConfiguration(Resources.SccmSyncTemp, false),
		    new TableConfiguration(Resources.SearchHelperLog, false),
		    new TableConfiguration(Resources.SearchHelperPredefinedApp, false),
		    new TableConfiguration(Resources.SearchHelperUserAppLink, false),
		    new TableConfiguration(Resources.SettingZabbix, false),
		    new TableConfiguration(Resources.SoftwareInformation, false),
		    new TableConfiguration(Resources.SoftwarePoints, false),
		    new TableConfiguration(Resources.SpotlightOnDemandCollector, false),
		    new TableConfiguration(Resources.SpotlightOnDemandCondition, false),
		    new TableConfiguration(Resources.SpotlightOnDemandConfig, false),
		    new TableConfiguration(Resources.SpotlightOnDemandConfigLog, true),
		    new TableConfiguration(Resources.SpotlightOnDemandConnection, false),
		    new TableConfiguration(Resources.SpotlightOnDemandEvent, true),
		    new TableConfiguration(Resources.SpotlightOnDemandEventType, false),
		    new TableConfiguration(Resources.SpotlightOnDemandFag, false),
		    new TableConfiguration(Resources.SpotlightOnDemandFile, false),
		    new TableConfiguration(Resources.SpotlightOnDemandLicense, true),
		    new TableConfiguration(Resources.SpotlightOnDemandRegistry, false),
		    new TableConfiguration(Resources.SpotlightOnDemandSql, true),
		    new TableConfiguration(Resources.SpotlightSoftwareFamiliesAction, false),
		    new TableConfiguration(Resources.SpotlightSoftwareFamiliesActionFinding, true),
		    new TableConfiguration(Resources.SpotlightSoftwareFamiliesByCriteria, false),
		    new TableConfiguration(Resources.SpotlightSoftwareFamiliesCollecting, true),
		    new TableConfiguration(Resources.SpotlightSoftwareFamiliesCriteriaLink, false),
		    new TableConfiguration(Resources.SpotlightSoftwareFamiliesExpected, true),
		    new TableConfiguration(Resources.SpotlightSoftwareFamiliesFileType, false),
		    new TableConfiguration(Resources.SpotlightSoftwareFamiliesSign, true),
		    new TableConfiguration(Resources.SpotlightVerifyDormantSoftware, false),
		    new TableConfiguration(Resources.SpotlightVerifyFileActivity, true),
		    new TableConfiguration(Resources.SpotlightVersionCategoryLink, false),
		    new TableConfiguration(Resources.SpotlightVersionCriteriaLink, false),
		    new TableConfiguration(Resources.Spotlightwebmap, false),
		    new TableConfiguration(Resources.Tb_Dotnetconfig, false),
		    new TableConfiguration(Resources.TBAssetAliases, false),
		    new TableConfiguration(Resources.TB_AgentCapability, false),
		    new TableConfiguration(Resources.TB_AgentCapabilityData, true),
		    new TableConfiguration(Resources.TB_Apernt, true),
		    new TableConfiguration(Resources.TB_CertAssignedSecurityPolicies, true),
		    new TableConfiguration(Resources.TB_CertCertificate, false),
		    new TableConfiguration(Resources.TB_CertKnownCriticalExtensions, false),
		    new TableConfiguration(Resources.TB_CertParsedCertificate, false),
		    new TableConfiguration(Resources.TB_CertRootCertificateStore, false),
		    new TableConfiguration(Resources.TB_CertSecurityPolicy, false),
		    new TableConfiguration(Resources.TB_CertWindowsRootCertificateUpdate, false),
		    new TableConfiguration(Resources.TB_ComputersCentralADFS, false),
		    new TableConfiguration(Resources.TB_ContainerADUsers, false),
		    new TableConfiguration(Resources.TB_CSVQueue, false),
		    new TableConfiguration(Resources.TB_ErrorReport, false),
		    new TableConfiguration(Resources.TB_FWLogs, false),
		    new TableConfiguration(Resources.TB_GPOCentral, false),
		    new TableConfiguration(Resources.TB_GPOCentral_User, false, new List<String> { Resources.Column295 }),
		    new TableConfiguration(Resources.TB_GPOUser, false),
		    new TableConfiguration(Resources.TB_GroupsADUsers, false),
		    new TableConfiguration(Resources.TB_InventoryFlaggedAssets, false),
		    new TableConfiguration(Resources.TB_InventoryFlaggedAssetsData, false),
		    new TableConfiguration(Resources.TB_InventoryFlaggedFilterAssets, false),
		    new TableConfiguration(Resources.TB_InventoryLastExportTime, false),
		    new TableConfiguration(Resources.TB_LicenseAllocation, false),
		    new TableConfiguration(Resources.TB_LicensingComputersIndentifier, false),
		    new TableConfiguration(Resources.TB_LicensingCostPerSoftware, true),
		    new TableConfiguration(Resources.TB_LicensingReportingCheckPoint, true),
		    new TableConfiguration(Resources.TB_LicensingSoftware, false),
		    new TableConfiguration(Resources.TB_LicensingUsersIndentifier, false),
		    new TableConfiguration(Resources.TB_MediaFiles, false),
		    new TableConfiguration(Resources.TB_MigratedOSToWin11, false),
		    new TableConfiguration(Resources.TB_NetScan, false),
		    new TableConfiguration(Resources.TB_PowerShellVersionsOutdated, false),
		    new TableConfiguration(Resources.TB_Printers, false),
		    new TableConfiguration(Resources.TB_PurgedAudit, false),
		    new TableConfiguration(Resources.TB_QR_Identification, false),
		    new TableConfiguration(Resources.TB_RemoteScanLogFile, false),
		    new TableConfiguration(Resources.TB_RemoteScanLogFileDetail, false),
		    new TableConfiguration(Resources.TB_S_IPRanges, false),
		    new TableConfiguration(Resources.TB_S_IPRangesSaved, true),
		    new TableConfiguration(Resources.TB_SamManagement, false),
		    new TableConfiguration(Resources.TB_SAMUsersSccm, true),
		    new TableConfiguration(Resources.TB_SCCM, false),
		    new TableConfiguration(Resources.TB_SchemaUpdate, false),
		    new TableConfiguration(Resources.TB_SecurityVulnerability, false),
		    new TableConfiguration(Resources.TB_SecurityVulnerabilityCriteria, true),
		    new TableConfiguration(Resources.TB_StaleData, true),
		    new TableConfiguration(Resources.TB_SupportBundleLogDetail, true),
		    new TableConfiguration(Resources.TB_SupportBundleLogFileSummary, true),
		    new TableConfiguration(Resources.TB_SyncedAssetsDatabase, true),
		    new TableConfiguration(Resources.TB_TEST_Drivers, true),
		    new TableConfiguration(Resources.TB_Upgrade, true),
		    new TableConfiguration(Resources.TB_UpgradeTable, true),
		    new TableConfiguration(Resources.TBC_Agents, true),
		    new TableConfiguration(Resources.TBC_ComputersADUsers, true),
		    new TableConfiguration(Resources.TBC_ForestADUsers, false),
		    new TableConfiguration(Resources.TBC_LaFSoftwareMonitored, false),
		    new TableConfiguration(Resources.TBC_Licenseagreements, false),
		    new TableConfiguration(Resources.TBC_Licenses, false),
		    new TableConfiguration(Resources.TBC_LicenseToAgreement, false),
		    new TableConfiguration(Resources.TBC_LicenseToSoftware, false),
		    new TableConfiguration(Resources.TBC_MobilesApps, false),
		    new TableConfiguration(Resources.TBC_MobilesDetails, false),
		    new TableConfiguration(Resources.TBC_PrinterStatus, false),
		    new TableConfiguration(Resources.TBC_ProxyDetectionResults, false),
		    new TableConfiguration(Resources.TBC_ProxyServers, false),
		    new TableConfiguration(Resources.TBC_RegInformation, false),
		    new TableConfiguration(Resources.TBC_SCAN_EXECUTE_SQL, false),
		    new TableConfiguration(Resources.TBC_SCAN_EXEINFO, false),
		    new TableConfiguration(Resources.TBC_SCAN_EXEINFO_UnknownModules, true),
		    new TableConfiguration(Resources.TBC_SCAN_FILESYSTEM, true),
		    new TableConfiguration(Resources.TBC_SCAN_HCLGROUP, true),
		    new TableConfiguration(Resources.TBC_SCAN_HCLLIST_CVE, false),
		    new TableConfiguration(Resources.TBC_SCAN_HCLLIST_EXEINFO, true),
		    new TableConfiguration(Resources.TBC_SCAN_HCLMATCH, false),
		    new TableConfiguration(Resources.TBC_SCAN_IIS, true),
		    new TableConfiguration(Resources.TBC_SCAN_SCANLOG, true),
		    new TableConfiguration(Resources.TBC_SCAN_TASK, false),
		    new TableConfiguration(Resources.TBC_SCANNER, true),
		    new TableConfiguration(Resources.TBC_ServicesADSettings, true),
		    new TableConfiguration(Resources.TBC_SettingsADUsers, true),
		    new TableConfiguration(Resources.TBC_SiteADUsers, true),
		    new TableConfiguration(Resources.TBC_VMEvents, false),
		    new TableConfiguration(Resources.TBC_VMLicense, true),
		    new TableConfiguration(Resources.TBC_WindowsFeaturesBlackListCVE, false),
		    new TableConfiguration(Resources.TEST_TBC_LCCMonitors, true),
		    new TableConfiguration(Resources.TeulticPotentialDuplicate, false),
		    new TableConfiguration(Resources.TM_Networks, true),
		    new TableConfiguration(Resources.TM_Systems, true),
		    new TableConfiguration(Resources.TM_SysInfo, true),
		    new TableConfiguration(Resources.TM_Users, true),
		    new TableConfiguration(Resources.TM_VMDevices, false),
		    new TableConfiguration(Resources.TM_VMInfo, false),
		    new TableConfiguration(Resources.TMP_ScannedPrints_SCCM, true),
		    new TableConfiguration(Resources.TMP_SCCMdata, true),
		    new TableConfiguration(Resources.TMP_SCCMdata_CI, false),
		    new TableConfiguration(Resources.UptimeHistory, true),
		    new TableConfiguration(Resources.Usercontrol, false),
		    new TableConfiguration(Resources.View_PrinterStatus, true),
		    new TableConfiguration(Resources.Vulnerabilities, false),
		    new TableConfiguration(Resources.VulnerabilitiesFingerprint, true),
		    new TableConfiguration(Resources.VulnerabilityData, false),
		    new TableConfiguration(Resources.VulnerabilitiesUniqueFingerprintAssetHistory, true),
		    new TableConfiguration(Resources.ZabbixProxyConfig, true),
		    new TableConfiguration(Resources.TBC_PaFSecondaryBackupConnection, true),
		    new TableConfiguration(Resources.Table384, true),
		    new TableConfiguration(Resources.Table385, true),
		    new TableConfiguration(Resources.Table386, true),
		    new TableConfiguration(Resources.Table387, false),
		    new TableConfiguration(Resources.Table388, true),
		    new TableConfiguration(Resources.Table389, false),
		    new TableConfiguration(Resources.Table390, false),
		    new TableConfiguration(Resources.Table391, true),
		    new TableConfiguration(Resources.Table392, false),
		    new TableConfiguration(Resources.Table393, false),
		    new TableConfiguration(Resources.Table394, true),
		    new TableConfiguration(Resources.Table395, false),
		    new TableConfiguration(Resources.Table396, false),
		    new TableConfiguration(Resources.Table397, false),
		    new TableConfiguration(Resources.Table398, false),
		    new TableConfiguration(Resources.Table399, true),
		    new TableConfiguration(Resources.Table400, false),
		    new TableConfiguration(Resources.Table401, false),
		    new TableConfiguration(Resources.Table402, false),
		    new TableConfiguration(Resources.Table403, false),
		    new TableConfiguration(Resources.Table404, false),
		    new TableConfiguration(Resources.Table405, false),
		    new TableConfiguration(Resources.Table406, true),
		    new TableConfiguration(Resources.Table407, false),
		    new TableConfiguration(Resources.Table408, false),
		    new TableConfiguration(Resources.Table409, true),
		    new TableConfiguration(Resources.Table410, false),
		    new TableConfiguration(Resources.Table411, false),
		    new TableConfiguration(Resources.Table412, false),
		    new TableConfiguration(Resources.Table413, false),
		    new TableConfiguration(Resources.Table414, false),
		    new TableConfiguration(Resources.Table415, false),
		    new TableConfiguration(Resources.Table416, true),
		    new TableConfiguration(Resources.Table417, false),
		    new TableConfiguration(Resources.Table418, false),
		    new TableConfiguration(Resources.Table419, false),
		    new TableConfiguration(Resources.Table420, false),
		    new TableConfiguration(Resources.Table421, false),
		    new TableConfiguration(Resources.Table422, true),
		    new TableConfiguration(Resources.Table423, false),
		    new TableConfiguration(Resources.Table424, false),
		    new TableConfiguration(Resources.Table425, true),
		    new TableConfiguration(Resources.Table426, false),
		    new TableConfiguration(Resources.Table427, true),
		    new TableConfiguration(Resources.Table428, true),
		    new TableConfiguration(Resources.Table429, true),
		    new TableConfiguration(Resources.Table430, true),
		    new TableConfiguration(Resources.Table431, false),
		    new TableConfiguration(Resources.Table432, false),
		    new TableConfiguration(Resources.Table433, false),
		    new TableConfiguration(Resources.Table434, false),
		    new TableConfiguration(Resources.Table435, true),
		    new TableConfiguration(Resources.Table436, false),
		    new TableConfiguration(Resources.Table437, true),
		    new TableConfiguration(Resources.Table438, true),
		    new TableConfiguration(Resources.Table439, true),
		    new TableConfiguration(Resources.Table440, false),
		    new TableConfiguration(Resources.Table441, true),
		    new TableConfiguration(Resources.Table442, false),
		    new TableConfiguration(Resources.Table443, true),
		    new TableConfiguration(Resources.Table444, false),
		    new TableConfiguration(Resources.Table445, false),
		    new TableConfiguration(Resources.Table446, true),
		    new TableConfiguration(Resources.Table447, false),
		    new TableConfiguration(Resources.Table448, true),
		    new TableConfiguration(Resources.Table449, false),
		    new TableConfiguration(Resources.Table450, false),
		    new TableConfiguration(Resources.Table451, true),
		    new TableConfiguration(Resources.Table452, false),
		    new TableConfiguration(Resources.Table453, true),
		    new TableConfiguration(Resources.Table454, false),
		    new TableConfiguration(Resources.Table455, true),
		    new TableConfiguration(Resources.Table456, false),
		    new TableConfiguration(Resources.Table457, false),
		    new TableConfiguration(Resources.Table458, false),
		    new TableConfiguration(Resources.Table459, false),
		    new TableConfiguration(Resources.Table460, false),
		    new TableConfiguration(Resources.Table461, false),
		    new TableConfiguration(Resources.Table462, false),
		    new TableConfiguration(Resources.Table463, false),
		    new TableConfiguration(Resources.Table464, false),
		    new TableConfiguration(Resources.Table465, false),
		    new TableConfiguration(Resources.Table466, false),
		    new TableConfiguration(Resources.Table467, false),
		    new TableConfiguration(Resources.Table468, true),
		    new TableConfiguration(Resources.Table469, false),
		    new TableConfiguration(Resources.Table470, false),
		    new TableConfiguration(Resources.Table471, false),
		    new TableConfiguration(Resources.Table472, false),
		    new TableConfiguration(Resources.Table473, false),
		    new TableConfiguration(Resources.Table474, false),
		    new TableConfiguration(Resources.Table475, false),
		    new TableConfiguration(Resources.Table476, true),
		    new TableConfiguration(Resources.Table477, false),
		    new TableConfiguration(Resources.Table478, false),
		    new TableConfiguration(Resources.Table479, true),
		    new TableConfiguration(Resources.Table480, true),
		    new TableConfiguration(Resources.Table481, false),
		    new TableConfiguration(Resources.Table482, false),
		    new TableConfiguration(Resources.Table483, false),
		    new TableConfiguration(Resources.Table484, false),
		    new TableConfiguration(Resources.Table485, false),
		    new TableConfiguration(Resources.Table486, true),
		    new TableConfiguration(Resources.Table487, true),
		    new TableConfiguration(Resources.Table488, false),
		    new TableConfiguration(Resources.Table489, true),
		    new TableConfiguration(Resources.Table490, false),
		    new TableConfiguration(Resources.Table491, false),
		    new TableConfiguration(Resources.Table492, false, new List<String> { Resources.Column492A, Resources.Column492B, Resources.Column492C }),
		    new TableConfiguration(Resources.Table493, true),
		    new TableConfiguration(Resources.Table494, false),
		    new TableConfiguration(Resources.Table495, false),
		    new TableConfiguration(Resources.Table496, false),
		    new TableConfiguration(Resources.Table497, true),
		    new TableConfiguration(Resources.Table498, false),
		    new TableConfiguration(Resources.Table499, false),
		    new TableConfiguration(Resources.Table500, false),
		    new TableConfiguration(Resources.Table501, false),
		    new TableConfiguration(Resources.Table502, false),
		    new TableConfiguration(Resources.Table503, true),
		    new TableConfiguration(Resources.Table504, true),
		    new TableConfiguration(Resources.Table505, false),
		    new TableConfiguration(Resources.Table506, false),
		    new TableConfiguration(Resources.Table507, false),
		    new TableConfiguration(Resources.Table508, false),
		    new TableConfiguration(Resources.Table509, false),
		    new TableConfiguration(Resources.Table510, false),
		    new TableConfiguration(Resources.Table511, false),
		    new TableConfiguration(Resources.Table512, true),
		    new TableConfiguration(Resources.Table513, false),
		    new TableConfiguration(Resources.Table514, false),
		    new TableConfiguration(Resources.Table515, true),
		    new TableConfiguration(Resources.Table516, true),
		    new TableConfiguration(Resources.Table517, false, new List<String> { Resources.Column517 }),
		    new TableConfiguration(Resources.Table518, false, new List<String> { Resources.Column518A, Resources.Column518B, Resources.Column518C, Resources.Column518D, Resources.Column518E, Resources.Column518F }),
		    new TableConfiguration(Resources.LSCloudImportsHistory, true),
		    new TableConfiguration(Resources.Table520, true),
		    new TableConfiguration(Resources.Table521, true),
		    new TableConfiguration(Resources.Table522, false),
		    new TableConfiguration(Resources.Table523, true),
		    new TableConfiguration(Resources.Table524, false),
		    new TableConfiguration(Resources.Table525, false),
		    new TableConfiguration(Resources.Table526, false),
		    new TableConfiguration(Resources.Table527, false),
		    new TableConfiguration(Resources.Table528, false),
		    new TableConfiguration(Resources.Table529, false),
		    new TableConfiguration(Resources.Table530, true),
		    new TableConfiguration(Resources.Table531, true),
		    new TableConfiguration(Resources.Table532, true),
		    new TableConfiguration(Resources.Table533, false),
		    new TableConfiguration(Resources.Table534, true),
		    new TableConfiguration(Resources.Table535, false),
		    new TableConfiguration(Resources.Table536, true),
		    new TableConfiguration(Resources.Table537, true),
		    new TableConfiguration(Resources.Table538, false),
		    new TableConfiguration(Resources.Table539, false),
		    new TableConfiguration(Resources.Table540, false),
		    new TableConfiguration(Resources.Table541, false),
		    new TableConfiguration(Resources.Table542, false, new List<String> { Resources.Column542 }),
		    new TableConfiguration(Resources.Table543, false),
		    new TableConfiguration(Resources.Table544, false),
		    new TableConfiguration(Resources.Table545, true),
		    new TableConfiguration(Resources.Table546, true),
		    new TableConfiguration(Resources.Table547, false),
		    new TableConfiguration(Resources.Table548, true),
		    new TableConfiguration(Resources.Table549, true),
		    new TableConfiguration(Resources.Table550, true),
		    new TableConfiguration(Resources.Table551, false),
		    new TableConfiguration(Resources.Table552, true),
		    new TableConfiguration(Resources.Table553, true, new List<String> { Resources.Column492A, Resources.Column553B }),
		    new TableConfiguration(Resources.Table554, true),
		    new TableConfiguration(Resources.Table555, true),
		    new TableConfiguration(Resources.Table556, true),
		    new TableConfiguration(Resources.Table557, true),
		    new TableConfiguration(Resources.Table558, false),
		    new TableConfiguration(Resources.Table559, false),
		    new TableConfiguration(Resources.Table560, true),
		    new TableConfiguration(Resources.Table561, false),
		    new TableConfiguration(Resources.Table562, true),
		    new TableConfiguration(Resources.Table563, true),
		    new TableConfiguration(Resources.Table564, true),
		    new TableConfiguration(Resources.Table565, true),
		    new TableConfiguration(Resources.Table566, true),
		    new TableConfiguration(Resources.Table567, true),
		    new TableConfiguration(Resources.Table568, true),
		    new TableConfiguration(Resources.Table569, true),
		    new TableConfiguration(Resources.Table570, true),
		    new TableConfiguration(Resources.Table571, true),
		    new TableConfiguration(Resources.Table572, true),
		    new TableConfiguration(Resources.Table573, true),
		    new TableConfiguration(Resources.Table574, true),
		    new TableConfiguration(Resources.Table575, true),
		    new TableConfiguration(Resources.Table576, true),
		    new TableConfiguration(Resources.Table577, true),
		    new TableConfiguration(Resources.Table578, true),
		    new TableConfiguration(Resources.Table579, true),
		    new TableConfiguration(Resources.Table580, true),
		    new TableConfiguration(Resources.Table581, true),
		    new TableConfiguration(Resources.Table582, false),
		    new TableConfiguration(Resources.Table583, true),
		    new TableConfiguration(Resources.Table584, true),
		    new TableConfiguration(Resources.Table585, true),
		    new TableConfiguration(Resources.Table586, true, new List<String> { Resources.Column518A }),
		    new TableConfiguration(Resources.Table587, true),
		    new TableConfiguration(Resources.Table588, true),
		    new TableConfiguration(Resources.Table589, true),
		    new TableConfiguration(Resources.Table590, true),
		    new TableConfiguration(Resources.Table591, true),
		    new TableConfiguration(Resources.Table592, true),
		    new TableConfiguration(Resources.Table593, true),
		    new TableConfiguration(Resources.TBC_LicenseAllocationEx, true),
		    new TableConfiguration(Resources.Table595, false),
		    new TableConfiguration(Resources.Table596, false),
		    new TableConfiguration(Resources.Table597, false),
		    new TableConfiguration(Resources.Table598, false),
		    new TableConfiguration(Resources.Table599, true),
		    new TableConfiguration(Resources.Table600, true),
		    new TableConfiguration(Resources.Table601, true),
		    new TableConfiguration(Resources.Table602, true),
		    new TableConfiguration(Resources.Table603, false),
		    new TableConfiguration(Resources.Table604, false),
		    new TableConfiguration(Resources.Table605, true),
		    new TableConfiguration(Resources.Table606, true),
		    new TableConfiguration(Resources.Table607, false),
		    new TableConfiguration(Resources.Table608, true),
		    new TableConfiguration(Resources.Table609, true),
		    new TableConfiguration(Resources.Table610, true),
		    new TableConfiguration(Resources.Table611, false),
		    new TableConfiguration(Resources.Table612, true),
		    new TableConfiguration(Resources.Table613, true),
		    new TableConfiguration(Resources.Table614, true),
		    new TableConfiguration(Resources.Table615, true),
		    new TableConfiguration(Resources.Table616, true),
		    new TableConfiguration(Resources.Table617, true),
		    new TableConfiguration(Resources.Table618, true),
		    new TableConfiguration(Resources.Table619, true),
		    new TableConfiguration(Resources.Table620, true),
		    new TableConfiguration(Resources.Table621, true),
		    new TableConfiguration(Resources.Table622, true),
		    new TableConfiguration(Resources.Table623, true),
		    new TableConfiguration(Resources.Table624, true),
		    new TableConfiguration(Resources.Table625, false),
		    new TableConfiguration(Resources.Table626, false),
		    new TableConfiguration(Resources.Table627, false),
		    new TableConfiguration(Resources.Table628, true)
		}).ToDictionary(x => x.Name, x => x, StringComparer.InvariantCultureIgnoreCase);

		/// <summary>
		/// Tables in this set are reported as sent in the first full upload. The check is separate
		/// from the main list, so IsTableBlackListed still returns true for them unless their entry
		/// in AllTables is false; both answers can be true at once. Names are matched
		/// case-insensitively, as in AllTables. This set is not part of the JSON export, and
		/// OverwriteBlacklist leaves it unchanged.
		/// </summary>
		private static readonly HashSet<String> TablesButInitialPushOnly = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase)
		{
			Resources.TBC_LicenseAllocationEx,
			Resources.LSCloudImportsHistory
		};

		/// <summary>
		/// A null name returns false, which means "not excluded". Any other name that is not in the
		/// list returns true.
		/// </summary>
		public bool IsTableBlackListed(String tableName)
		{
			// Dictionary.ContainsKey throws ArgumentNullException for a null key, so this check
			// has to run before the lookup. Worked cases for the return below: the entry built
			// from Resources.SideMenu has false, so it returns false. The entry from
			// Resources.Scanu has true, so it returns true. A name with no entry returns true from
			// the first operand and never reaches the indexer.
			if (tableName == null)
				return false;

			// A name missing from the list counts as excluded, so a new table is never tracked
			// until an entry with false is added here. A name that is present follows its own
			// flag.
			return !AllTables.ContainsKey(tableName) || AllTables[tableName].IsBlackListed;
		}

		/// <summary>
		/// True only for the names in TablesButInitialPushOnly. A null name returns false.
		/// </summary>
		public bool IsTableBlackListedButIncludedInInitialPush(String tableName)
		{
		    // Returning here gives a null name the same false answer as the other lookups, before
		    // the set is consulted.
		    if (tableName == null) return false;
		    // This is checked only against the fixed set, not against AllTables. It ignores case,
		    // so the name from Resources.LSCloudImportsHistory written entirely in upper case
		    // still returns true. Both names in the set also have true entries in the initial
		    // AllTables, so for them IsTableBlackListed and this method both return true until an
		    // overwrite changes those entries.
		    return TablesButInitialPushOnly.Contains(tableName);
        }

		/// <summary>
		/// True only when the table is in the list and has at least one column to strip. A null or
		/// unknown name returns false, even though IsTableBlackListed treats an unknown name as
		/// excluded.
		/// </summary>
		public bool TableHasBlackListedColumns(String tableName)
		{
			// Dictionary.TryGetValue throws ArgumentNullException for a null key, so the null case
			// is answered before the lookup is reached.
			if (tableName == null)
				return false;

			// No initializer is needed, because an out argument is always assigned by the called
			// method. After the call the variable holds either the found entry or the default,
			// null.
			TableConfiguration tableConfig;
			// TryGetValue leaves tableConfig null when the name is not found, and the next check
			// relies on that.
			AllTables.TryGetValue(tableName, out tableConfig);
			// An unknown name ends here with false, so the answer does not agree with
			// IsTableBlackListed, which reports the same name as excluded.
			if (tableConfig == null)
				return false;

			// Entries made by the constructor always have a set, so for them the answer comes down
			// to whether the set has any members. The entry for Table492 holds three columns and
			// gives true. The entry for Scanu holds none and gives false. This is decided apart
			// from the excluded flag: Table492 is not excluded but has columns, while Scanned_id
			// is excluded and has columns too.
			return !tableConfig.BlackListedColumns.IsNullOrEmpty();
		}

		/// <summary>
		/// Returns an empty new set for a null or unknown name. For a known table it returns that
		/// entry's own set, so changes a caller makes to it persist in the shared configuration.
		/// </summary>
		public HashSet<String> GetBlackListedColumns(String tableName)
		{
		    // The empty set returned for a null or unknown name is new on every call. It uses the
		    // default, case-sensitive comparer, unlike the per-entry sets, and anything a caller
		    // adds to it is lost because no entry refers to it.
		    if (tableName == null) return new HashSet<String>();
            // For a known name, the dictionary is searched twice, once by ContainsKey and once by
            // the indexer. The null-conditional operator means an entry stored as null would make
            // this return null instead of a set. Entries made by the constructor always have a
            // set, so for them the caller gets that entry's live set.
            return !AllTables.ContainsKey(tableName) ? new HashSet<String>() : AllTables[tableName]?.BlackListedColumns;
        }

		/// <summary>
		/// Removes each excluded column's text from the serialized table data. A null table name,
		/// or a table with no excluded columns, returns the data unchanged. The column names are
		/// inserted into the regex pattern without escaping, so any regex metacharacters in a name
		/// are read as pattern syntax.
		/// </summary>
		public String RemoveBlackListedColumnsFromTableData(String tableName, String tableData)
		{
			// GetBlackListedColumns would also return an empty set for a null name, and the loop
			// would then not run. This early return gives the same result without that call.
			if (tableName == null)
				return tableData;

			// An unknown table gets an empty set here, so its data comes back unchanged, even
			// though IsTableBlackListed reports that table as excluded. For a known table this is
			// the entry's own set, which the loop only reads.
			var blackListedColumns = GetBlackListedColumns(tableName);

			// When the set is empty, the loop body never runs, so even null data is returned as it
			// came in. When there is at least one column, Regex.Replace throws
			// ArgumentNullException for null data. Example: with a column named Abc and data "x
			// abc 1: y", the match runs from "abc" to the first colon after it, so the result is
			// "x  y". The name is matched wherever it occurs, including inside a longer word.
			// Without RegexOptions.Singleline the dot does not match a newline, so a name with no
			// colon later on the same line is left in place.
			foreach (var column in blackListedColumns)
			{
				// The pattern is the column name followed by any run of characters up to a colon,
				// and every match is deleted, ignoring case. Each column is applied to the output
				// of the previous one, so the order of the set can affect the result when matches
				// overlap.
				tableData = Regex.Replace(tableData, column + @"(.*?):", String.Empty, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
			}

			// Strings are immutable, so the stripped text exists only in this return value, and
			// the caller has to use it instead of the argument.
			return tableData;
		}

		/// <summary>
		/// Serializes the whole dictionary in compact form, keyed by table name. The result is the
		/// input format that OverwriteBlacklist expects. Only the list of tables and columns is
		/// included.
		/// </summary>
		public String BlackListToJson()
		{
			// Only the keys and values are written, not the dictionary's comparer.
			// Case-insensitive lookup is restored on import only because OverwriteBlacklist
			// refills the existing instance instead of replacing it with the deserialized one.
			return JsonConvert.SerializeObject(AllTables, Formatting.None, SerializerSettings.Aws);
		}

		/// <summary>
		/// Replaces every entry of the shared static dictionary, so the change is seen by all
		/// instances and by every later lookup in the process.
		/// </summary>
		public void OverwriteBlacklist(String json)
		{
			// Deserialization runs before Clear, so JSON that cannot be parsed throws here and
			// leaves the current list in place.
			var tables = JsonConvert.DeserializeObject<Dictionary<String, TableConfiguration>>(json, SerializerSettings.Aws);

			// Clear keeps the same dictionary instance, so its case-insensitive comparer still
			// applies to the names added next, whatever comparer the deserialized dictionary uses.
			// Tables left out of the new JSON are afterwards treated as excluded, because an
			// unknown name counts as excluded.
			AllTables.Clear();
			// From the Clear call above until this call returns, the dictionary is empty, so a
			// lookup made from another thread in that span would treat every table as excluded and
			// strip no columns.
			AllTables.AddRange(tables, true);
		}

		/// <summary>
		/// One table entry, holding its name, whether it is excluded, and the columns to strip. The
		/// fields are readonly, so a rebuilt list replaces whole entries rather than changing them
		/// in place. The constructor parameter names match the property names, which lets
		/// Newtonsoft.Json build instances through the constructor when reading the JSON produced
		/// by BlackListToJson.
		/// </summary>
		public class TableConfiguration
		{
			/// <summary>
			/// The table's name, kept exactly as given: not trimmed and not checked for null. In
			/// the static list it becomes the dictionary key, so a null here would make
			/// ToDictionary throw.
			/// </summary>
			readonly String _name;
			/// <summary>
			/// True means the table is left out of change tracking. IsTableBlackListed returns this
			/// flag for names that are in the list, and the column-stripping methods do not read
			/// it.
			/// </summary>
			readonly Boolean _isBlackListed;
			/// <summary>
			/// The constructor always assigns a set, so this field is never null for an entry built
			/// through it. The set ignores case and is shared with any caller of
			/// BlackListedColumns.
			/// </summary>
			readonly HashSet<String> _blackListedColumns;

			/// <summary>
			/// The column list is optional. Omitting it or passing null gives an entry with an
			/// empty set. Duplicates in the list that differ only in case collapse into one member,
			/// so a list holding "A" and "a" yields a set with one entry.
			/// </summary>
			public TableConfiguration(string name, bool isBlackListed, List<String> blackListedColumns = null)
			{
				// The name is stored without validation. The only uniqueness rule is the one
				// ToDictionary enforces when the static list is built.
				_name = name;
				// The flag is copied as given. False makes a listed table tracked, while a table
				// with no entry at all is always treated as excluded.
				_isBlackListed = isBlackListed;
				// The column set always exists, even when it is empty, and it compares names
				// case-insensitively, so callers can enumerate it without a null check. The given
				// list is copied into a new set, so later changes to that list do not reach this
				// entry.
				_blackListedColumns = blackListedColumns.IsNullOrEmpty() ? new HashSet<String>(StringComparer.InvariantCultureIgnoreCase) : new HashSet<String>(blackListedColumns, StringComparer.InvariantCultureIgnoreCase);
			}

			/// <summary>
			/// Getter only, with no setter, so an entry's name stays as the constructor set it.
			/// That keeps it matching the dictionary key it was filed under when the static list
			/// was built.
			/// </summary>
			public String Name
			{
				get { return _name; }
			}

			/// <summary>
			/// Like Name, this is fixed at construction. Changing whether a table is excluded means
			/// putting a whole new entry in the dictionary, for example through OverwriteBlacklist.
			/// </summary>
			public Boolean IsBlackListed
			{
				get { return _isBlackListed; }
			}

			/// <summary>
			/// This returns the live set rather than a copy, so adding to or removing from it
			/// changes what is stripped for this table everywhere.
			/// </summary>
			public HashSet<String> BlackListedColumns
			{
				// GetBlackListedColumns hands out this same instance for a known table, and
				// RemoveBlackListedColumnsFromTableData and TableHasBlackListedColumns read it. A
				// caller that adds a column through either path changes what later calls strip,
				// across all instances.
				get { return _blackListedColumns; }
			}
		}
	}
}
