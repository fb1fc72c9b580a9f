-- Views that the code reads by name (resource "views", run by SchemaUpgrader on an empty database).

-- PrineMex.DL's AsServerMap and the web's server options: a scanning server's options (table tsysASServers).
CREATE VIEW [dbo].[AsServers]
AS
SELECT
    [Servername], [ActiveScanning], [Listenport], [ConcurrentThreads], [IpScanThreads], [RmadComp], [NaadComp],
    [RmadUser], [Makeactive], [DelHist], [DelHistDays], [DelComp], [DelCompDays], [NaComp], [NaCompDays],
    [DelEventDays], [DelSysLogDays], [RefRadComp], [RefRadUsers], [SendAlertreports], [SendEventAlerts], [Mailnow],
    [IpScannow], [Day1rep], [Day2rep], [Day3rep], [Day4rep], [Day5rep], [Day6rep], [Day7rep], [Day1timerep],
    [Day2timerep], [Day3timerep], [Day4timerep], [Day5timerep], [Day6timerep], [Day7timerep], [RmdiUser],
    [RmdiComp], [NadiComp], [EvInfo], [EvSuccess], [EvUptime], [DelUptimeDays], [EvWarning], [EvFailure],
    [DelLogonInfo], [IsDomain], [DNSName], [SmtpUseSsl], [EnableProxy], [ProxyName], [ProxyPort],
    [EnableProxyAuth], [EnableWarrantyScanning], [ProxyLogin], [ProxyPassword], [ProxyDomain],
    [ProxyPasswordKeyHash], [CurrentUser], [RenamedComputerDetection], [LastActiveScan], [DelDeploymentLogDays],
    [ScanHistoryDays], [DelWindowsClusterLogsDays], [DelHyperVLogsDays], [ActiveScanningMaxRescanTime],
    [ActiveScanningMinRescanTime], [ActiveScanningInterval], [ClearQueue], [Mailserver], [Delconfigurationlogdays],
    [Delloginlogdays], [ProxyTimeout], [DoFallbackScanning], [IsPerformanceCounterTargetCreated],
    [IsAssetRadarCompatible], [IsAssetRadarEnabled], [AssetRadarCompatibleLastScanned],
    [InstallAssetRadarDriverNow], [CheckAssetRadarCompatibilityNow], [DelAssetRadarComp],
    [DelAssetRadarCompUnknownOnly], [DelAssetRadarLogDays], [DelAssetRadarDays], [EnableAssetRecognition],
    [SaddComp], [SaddUser], [ScanLastLogon], [DelSccmComp], [DelSccmDataDays], [DelPerformanceCounterDays],
    [MaxDeploymentThreads], [CloudId], [Version], [AvailableUpdateInstallationTimeFrameStart],
    [AvailableUpdateInstallationTimeFrameEnd], [IsAutoUpdateFetcher], [AutoUpdateType],
    [IsAutoUpdateTriggeredByUser], [IsCheckForUpdatesTriggeredByUser], [IsAutoUpdateInstalling],
    [LastTimeCheckedForUpdates], [TriggerAutoUpdateJobs], [IsFetcherCheckingForUpdates], [AutoUpdateFeedbackMessage],
    [NonActiveAssetRadarCompDays], [NonActiveAssetRadarCompUnknownOnlyDays], [DelAssetRadarCompUnknownOnlyDays],
    [KeepScanLogs_AssetScanLog], [KeepScanLogs_DeleteOldRecords], [AutoUpdateCriticalUpdates], [AutoUpdateNonCriticalUpdates]
FROM [dbo].[tsysASServers]
GO

-- The service's registration of a scanning server (SqlRepository: InsertAsServer, UpdateAsServer, WriteServiceStatus):
-- its heartbeat lastResponse is the web's Servicelastpolled, serviceVersion its Version.
CREATE VIEW [dbo].[TsysasServer]
AS
SELECT
    [Servername] AS [server], [id], [Mailserver] AS [isMailServer], [serviceRunning], [lastStart],
    [Servicelastpolled] AS [lastResponse], [IsDomain], [IPstart], [IPend], [CurrentUser], [currentDomain],
    [currentDnsDomain], [Version] AS [serviceVersion], [maxInstance], [scheduledAdUsername], [is64BitOs],
    [enabled], [ConcurrentThreads], [IpScanThreads], [MaxDeploymentThreads], [assetRadarMode],
    [EnableAssetRecognition], [totalScans],
    [adWarningSent], [adWarningSentDate], [appUpTimeWarningSent], [appUpTimeWarningSentDate]
FROM [dbo].[tsysASServers]
GO

-- The schedules (table System_Schedule) under the name the report alerts read them by (tsysAlertSchedule.ScheduleId).
CREATE VIEW [dbo].[tsysSchedule]
AS
SELECT [ScheduleID] AS [ScheduleId], [ScheduleName], [StartTime], [Interval], [WeekDays], [MonthDays], [ExecutionMode]
FROM [dbo].[System_Schedule]
GO

-- PrineMex.DL's SystemPackageScheduleMap: the deployment configurations (table TsysPackageSchedule).
CREATE VIEW [dbo].[SystemPackageSchedule]
AS
SELECT [PackageScheduleID] AS [PackageScheduleId], [LinkType], [ScheduleID] AS [ScheduleId], [CreationDate], [ModificationDate],
    [Executor], [Creator], [Modifier], [RunNow], [FK_PackageID], [Reportquery], [FK_AssetGroupID], [Enabled], [Visible], [Wol],
    [WolTime], [ReportParams], [RetryDate], [RetryTime], [DeployAfterScan], [RunMode], [PackageScheduleReference], [Filters], [HasChanged]
FROM [dbo].[TsysPackageSchedule]
GO

-- The IP ranges to scan (tblScanningTargets, which the cloud sync writes through IpRangeScanningTargetMap), under the
-- names the service's range cache (TsysIPScanRangesCachedRow: the schedule of each day as any<day> and
-- any<day>Scan), IpScanMaster and the web console read them by.
CREATE VIEW [dbo].[tsysIPScanRanges]
AS
SELECT
    [IPTargetId] AS [IprangeID], [IPTargetId] AS [id], [ServerName] AS [Servername], [ServerName] AS [includeServer],
    [IPStart] AS [Ipstart], [IPStart] AS [startIP], [IPEnd] AS [Ipend], [IPEnd] AS [endIP], [Description],
    [Enabled], [Enabled] AS [scanEnabled], [ScanNow], [LastIPScan], [LastIPScan] AS [scanTime],
    [PingTimeout], [PingTimeout] AS [zenPingTimeout], [DontPingTarget] AS [DontPing],
    [IPiWindows] AS [IPIgnoreWindows], [IPiWindows] AS [ignoreWindows], [IPIgnoreKnownWindows],
    [IPIgnoreKnownWindows] AS [ignoreKnownWindows], [NoSsh], [SSHPort], [SipPort], [SavePingedIP],
    [SavePingedIP] AS [savePingedIps], [Recurring], [Minutes], [Minutes] AS [recurringMinutes], [WaitTime],
    [WaitTime] AS [recurringSeconds], [CloudAgentId] AS [cloudId],
    [Day1], [Day1] AS [any1], [Time1] AS [Day1Time], [Time1] AS [any1Scan],
    [Day2], [Day2] AS [any2], [Time2] AS [Day2Time], [Time2] AS [any2Scan],
    [Day3], [Day3] AS [any3], [Time3] AS [Day3Time], [Time3] AS [any3Scan],
    [Day4], [Day4] AS [any4], [Time4] AS [Day4Time], [Time4] AS [any4Scan],
    [Day5], [Day5] AS [any5], [Time5] AS [Day5Time], [Time5] AS [any5Scan],
    [Day6], [Day6] AS [any6], [Time6] AS [Day6Time], [Time6] AS [any6Scan],
    [Day7], [Day7] AS [any7], [Time7] AS [Day7Time], [Time7] AS [any7Scan]
FROM [dbo].[tblScanningTargets]
GO

-- The network interfaces of the scan servers (SystemInitialNetworkInterface, which the EF map, the service's cache, the
-- cloud sync and the console read) under the names SqlRepository.InsertInitialNetworkInterface writes them by.
CREATE VIEW [dbo].[TsysInitialNetworkInterfaces]
AS
SELECT
    [Name] AS [subnetName], [Description] AS [description], [IpFrom] AS [IPstart], [IpTo] AS [IPend],
    [Subnet] AS [subnetMask], [Machine] AS [machineIP], [SystemInterfaceId] AS [systemInterfaceId],
    [Mac] AS [macAddress], [enabledForAssetRadar] AS [enabled], [ScanServer] AS [scanServer]
FROM [dbo].[SystemInitialNetworkInterface]
GO

-- The Active Directory domains to scan (passive.adDomains, which the cloud sync and the web console keep) under the
-- names the service's active scanning reads and updates them by.
CREATE VIEW [dbo].[tsysASDomains]
AS
SELECT
    [adDomainId] AS [ASDomainID], [domainname] AS [ID], [domainname] AS [DomainName], [netbiosName] AS [netBIOSName],
    [serverName] AS [server], [serverName] AS [Servername], [enabled], [scanNow], [dateLastScanned],
    [dateLastScanned] AS [LastScanned], [errorText], [cloudId]
FROM [passive].[adDomains]
GO

-- The Windows computers and AD computer paths to scan on schedule (AssetsComputer/WindowsComputer, which the cloud sync
-- keeps): their schedule under the names AdsiScheduleScanner updates and its cache reads (the day's flag as
-- sched<day>, its time as sched<day>json), their target as tsysADSI (enabled ones only).
CREATE VIEW [dbo].[tsysAdsischedule]
AS
SELECT
    [AssetID] AS [ADSIID], [AssetID] AS [scheduleid], [scantype], [ServerName] AS [Servername], [scannow],
    [lastscanned], [lastscanned] AS [dateLastScanned], [errorText],
    [snday1] AS [sched1], [sntime1] AS [sched1json],
    [snday2] AS [sched2], [sntime2] AS [sched2json],
    [snday3] AS [sched3], [sntime3] AS [sched3json],
    [snday4] AS [sched4], [sntime4] AS [sched4json],
    [snday5] AS [sched5], [sntime5] AS [sched5json],
    [snday6] AS [sched6], [sntime6] AS [sched6json],
    [snday7] AS [sched7], [sntime7] AS [sched7json]
FROM [dbo].[AssetsComputer/WindowsComputer]
GO

CREATE VIEW [dbo].[tsysADSI]
AS
SELECT [AssetID] AS [ID], [scantarget], [netbiosdomain], [CloudId] AS [cloudID]
FROM [dbo].[AssetsComputer/WindowsComputer]
WHERE [enabled] = 1
GO

-- The computers whose event logs are scanned (BaseEventLogScanningTarget, which the cloud sync keeps) under the names
-- the service's event log schedule cache reads and EventLogScanning updates (enabled ones only).
CREATE VIEW [dbo].[tsyslogschedule]
AS
SELECT
    [ID] AS [id], [ID] AS [ScheduleID], [Scantype] AS [scanType], [Scantarget] AS [scanTarget],
    [Netbiosdomain] AS [netBIOSDomain], [Schedule] AS [interval_Value], [Every] AS [interval_Combo],
    [Lastscanned] AS [lastScanned], [ScanNow], [ServerName] AS [includeServer], [ServerName] AS [Servername],
    [Errortext] AS [ErrorText]
FROM [dbo].[BaseEventLogScanningTarget]
WHERE [Enabled] = 1
GO

-- Read by the report page (src/Web/reporttest.WithoutFields.cs): the name of a deployment package by its id.
CREATE VIEW [dbo].[web4_commands]
AS
SELECT [PackageID], [PackageName]
FROM [dbo].[tsysPackages]
GO

-- Tables of the service's EF maps that the web library LS reads under dbo although the maps
-- place them in another schema (AzureRepository, IntuneRepository, AutoUpdateRepository,
-- AwsRepository, SccmRepository, WindowsClusterNodeRepository). LS only reads them.
CREATE VIEW [dbo].[AzureVirtualMachine]
AS
SELECT * FROM [Azure].[AzureVirtualMachine]
GO

CREATE VIEW [dbo].[SecurityRule]
AS
SELECT * FROM [Azure].[SecurityRule]
GO

CREATE VIEW [dbo].[IntuneApplications]
AS
SELECT * FROM [Ralvorix].[IntuneApplications]
GO

CREATE VIEW [dbo].[IntuneDeviceActionResults]
AS
SELECT * FROM [Ralvorix].[IntuneDeviceActionResults]
GO

CREATE VIEW [dbo].[AutoUpdate]
AS
SELECT * FROM [Rest].[AutoUpdate]
GO

CREATE VIEW [dbo].[AutoUpdateHistory]
AS
SELECT * FROM [Rest].[AutoUpdateHistory]
GO

CREATE VIEW [dbo].[core_securitygroup]
AS
SELECT * FROM [ec2].[core_securitygroup]
GO

CREATE VIEW [dbo].[core_securitygrouppermissionipranges]
AS
SELECT * FROM [ec2].[core_securitygrouppermissionipranges]
GO

CREATE VIEW [dbo].[EntAwsNetworkInterfaces]
AS
SELECT * FROM [ec2].[EntAwsNetworkInterfaces]
GO

CREATE VIEW [dbo].[EntAwsIpAddresses]
AS
SELECT * FROM [ec2].[EntAwsIpAddresses]
GO

CREATE VIEW [dbo].[SccmSoftware]
AS
SELECT * FROM [web].[SccmSoftware]
GO

CREATE VIEW [dbo].[SccmSite]
AS
SELECT * FROM [web].[SccmSite]
GO

CREATE VIEW [dbo].[tblWindowsCluster]
AS
SELECT * FROM [DataHub].[tblWindowsCluster]
GO

-- The scanning servers the licence counts (ScanServerCounter): one row per scan server.
CREATE VIEW [dbo].[Tblscanservers]
AS
SELECT Servername FROM [dbo].[tsysASServers]
GO

-- The credentials of a domain or workgroup (TsysDomainCredentialsCache: credential first, domain second): the
-- domain and workgroup credential mappings that the web console and the cloud sync keep.
CREATE VIEW [dbo].[tsysDomainCredentials]
AS
SELECT [CredentialId] AS [CredID], [DomainName] AS [Domain]
FROM [dbo].[DomainCredentialsView]
GO

-- The service's mail receiver (MailReceiver) names the helpdesk tickets, notes and users so.
CREATE VIEW [dbo].[nt_tickets]
AS
SELECT
    [teamid], [ticketstateid] AS [statusid], [tickettypeid], [priority] AS [Priority], [agentid], [ticketid], [IsPiggyBacker],
    [lastmodified], [userid_modified], [subject], [Body], [fromuserid] AS [fromUserId], [sourceid] AS [SourceId], [Flagged],
    [AccountId], [ReplyAddress], [ServiceChange], [WebsiteChange], [FlaggedDate], [IsPersonal], [date] AS [DateSubmitted],
    [IpAddress], [AliasEmail]
FROM [dbo].[htblticket]
GO

CREATE VIEW [dbo].[nt_notes]
AS
SELECT [ticketid], [userid], [messageid], [note], [notetype] AS [type], [date] AS [datemodified], [noteid]
FROM [dbo].[htblnotes]
GO

CREATE VIEW [dbo].[nt_users]
AS
SELECT
    [name] AS [FullName], [UserState], [userid] AS [UserId], [email] AS [email1], [email2], [ClientUserId], [ContactName], [created],
    -- The user's agent (htblagents), which htblusers does not hold: the console's queries name agentid unqualified beside it.
    (SELECT MAX([agentid]) FROM [dbo].[htblagents] WHERE [htblagents].[userid] = [htblusers].[userid]) AS [agentid], [usergroupid]
FROM [dbo].[htblusers]
GO

-- The e-mail history of the service's mail sender (MailSender): the ticket history rows with their e-mail status.
CREATE VIEW [dbo].[htblHistory]
AS
SELECT [HistoryID] AS [pk_history], [HistoryID] AS [histid], [Status] AS [emailstatus], [UserID] AS [fk_Users],
    [TicketID] AS [fk_Tickets], [AgentID] AS [fk_Agents], [Date] AS [date]
FROM [dbo].[Histories]
GO

-- A helpdesk ticket with the names its mails fill in (SqlRepository.GetDataForTicket for Mailing.GetRc): its user,
-- agent and last updater with their e-mail addresses, its type and state, its description. No type or state has
-- a user template (TypeOnwer, StateOnwer).
CREATE VIEW [dbo].[Ttickets]
AS
SELECT t.[ticketid] AS [id], t.[date] AS [startDate], d.[note] AS [longDescr], t.[subject] AS [SUBJECT],
    t.[fromuserid] AS [TicketUserId], u.[name] AS [ukn], u.[email] AS [ukemail],
    t.[agentid] AS [TicketAgentId], au.[name] AS [agn], au.[email] AS [agnemail],
    t.[userid_modified] AS [PersonID], m.[name] AS [unn], m.[email] AS [unemail],
    t.[tickettypeid] AS [TypeIdFromAgent], ty.[typename] AS [TYPENAME], CAST(NULL AS int) AS [TypeOnwer],
    CAST(NULL AS nvarchar(max)) AS [TicketTypeFromUserTemplate],
    t.[ticketstateid] AS [StateIDFromAgent], st.[statename] AS [STATENAME], CAST(NULL AS int) AS [StateOnwer],
    CAST(NULL AS nvarchar(max)) AS [TicketStateFromUserTemplate]
FROM [dbo].[htblticket] t
LEFT JOIN [dbo].[htblnotes] d ON d.[ticketid] = t.[ticketid] AND d.[notetype] = 3
LEFT JOIN [dbo].[htblusers] u ON u.[userid] = t.[fromuserid]
LEFT JOIN [dbo].[htblagents] a ON a.[agentid] = t.[agentid]
LEFT JOIN [dbo].[htblusers] au ON au.[userid] = a.[userid]
LEFT JOIN [dbo].[htblusers] m ON m.[userid] = t.[userid_modified]
LEFT JOIN [dbo].[htbltickettypes] ty ON ty.[tickettypeid] = t.[tickettypeid]
LEFT JOIN [dbo].[htblticketstates] st ON st.[ticketstateid] = t.[ticketstateid]
GO

-- PrineMex.Status's StatusDbContext reads the installation's keys from dbo.TsysCloudConfiguration; the link itself is
-- the cloud agent's row in extranet.tsysCloudConfiguration.
CREATE VIEW [dbo].[TsysCloudConfiguration]
AS
SELECT [CloudConfigurationId], [InstallKey], [ClientKey] FROM [extranet].[tsysCloudConfiguration]
GO

-- The OU and site filters of the Active Directory domains (AdDomainOu, AdDomainSite, which the cloud sync and the web
-- console keep) as the service's active scanning reads them: the domain (its id, its NetBIOS name) in the second
-- column, the filter in the third.
CREATE VIEW [dbo].[tsysASOU]
AS
SELECT o.[Id], o.[AdDomainId] AS [ASDomainID], o.[Ou] AS [OU], d.[serverName] AS [server]
FROM [dbo].[AdDomainOu] o INNER JOIN [passive].[adDomains] d ON d.[adDomainId] = o.[AdDomainId]
GO

CREATE VIEW [dbo].[tsysASSites]
AS
SELECT s.[AdDomainSiteId] AS [Id], d.[netbiosName] AS [Netbiosname], s.[SiteName] AS [Sitename], d.[serverName] AS [server]
FROM [dbo].[AdDomainSite] s INNER JOIN [passive].[adDomains] d ON d.[adDomainId] = s.[AdDomainId]
GO

-- The workgroups to scan (WorkgroupScanningTarget, which the cloud sync and the web console keep; its table and column
-- names are hidden strings) under the names the service's workgroup cache and the status page read them by.
CREATE VIEW [dbo].[tsysASWorkgroups]
AS
SELECT
    [_544638143] AS [ASWorkgroupID], [_544638162] AS [workgroup], [_544610357] AS [server], [_544610357] AS [Servername],
    [_544610551] AS [enabled], [_544610327] AS [scanNow], [_544616933] AS [dateLastScanned], [_544616933] AS [LastScanned],
    [_544606211] AS [description], [_544610341] AS [errorText], [_544610391] AS [cloudId]
FROM [_544606364].[_544638118]
GO

-- The asset group, asset type and report targets (T_SCANNINGTARGET, which the cloud sync and the web console keep;
-- Type 1 asset group, 2 asset type, 3 report) under the names the service's asset group scan cache reads (the day's
-- flag as sched<day>, its time as sched<day>json; cmdtype 2 scans an asset group) and IpScanMaster updates (enabled
-- ones only).
CREATE VIEW [dbo].[tsysAssetGroupScan]
AS
SELECT
    [T_SCANNINGTARGET_ID] AS [AssetGroupScanID], [ServerName] AS [server], [ServerName] AS [Servername],
    [T_SCANNINGTARGET_TYPE_ID] AS [Type], CASE [T_SCANNINGTARGET_TYPE_ID] WHEN 1 THEN 2 END AS [cmdtype],
    [AssetGroupId] AS [assetgroupID], [T_SCANNINGTARGET_TYPEOFASSET] AS [AssetType], [Report] AS [report],
    [T_SCANNINGTARGET_LASTRAN] AS [LastAssetTypescan], [T_SCANNINGTARGET_LASTRAN] AS [dateLastScan],
    [T_SCANNINGTARGET_SCANOVERRIDE] AS [ScanNow], [T_SCANNINGTARGET_DNS] AS [usedns],
    [T_SCANNINGTARGET_IS_RECURRING] AS [recurring], [T_SCANNINGTARGET_RECURRING_MINUTES] AS [recurrenceIsSeconds],
    [T_SCANNINGTARGET_RECURRING_WAITTIME] AS [recurrence], [T_SCANNINGTARGET_CLOUDID] AS [cloudID],
    [T_SCANNINGTARGET_ISDAY1] AS [sched1], [T_SCANNINGTARGET_TIME1] AS [sched1json],
    [T_SCANNINGTARGET_ISDAY2] AS [sched2], [T_SCANNINGTARGET_TIME2] AS [sched2json],
    [T_SCANNINGTARGET_ISDAY3] AS [sched3], [T_SCANNINGTARGET_TIME3] AS [sched3json],
    [T_SCANNINGTARGET_ISDAY4] AS [sched4], [T_SCANNINGTARGET_TIME4] AS [sched4json],
    [T_SCANNINGTARGET_ISDAY5] AS [sched5], [T_SCANNINGTARGET_TIME5] AS [sched5json],
    [T_SCANNINGTARGET_ISDAY6] AS [sched6], [T_SCANNINGTARGET_TIME6] AS [sched6json],
    [T_SCANNINGTARGET_ISDAY7] AS [sched7], [T_SCANNINGTARGET_TIME7] AS [sched7json]
FROM [dbo].[T_SCANNINGTARGET]
WHERE [T_SCANNINGTARGET_ISENABLED] = 1
GO

-- The Active Directory user paths to scan (AdUserPathScanningTarget, which the cloud sync and the web console keep)
-- under the names the user schedule cache and the status page read them by.
CREATE VIEW [dbo].[tsysUserSchedule]
AS
SELECT
    [id] AS [scheduleid], [servername] AS [Servername], [run] AS [scannow], [lastscanned] AS [LastScanned],
    [errortext] AS [ErrorText], [scantarget] AS [ScanTarget], [netbiosdomain] AS [NetbiosDomain]
FROM [Scanning].[AdUserPathScanningTarget]
WHERE [enabled] = 1
GO

-- The cloud and MDM targets (which the cloud sync and the web console keep through their EF maps) and their credential
-- mappings under the names the service's credential caches and the status page read them by.
CREATE VIEW [dbo].[tsysAwsScanningRegion]
AS
SELECT [Id] AS [ID], [LastScan] AS [Lastscanned], [ServerName] AS [Servername] FROM [dbo].[AWSScanningRegions]
GO

CREATE VIEW [dbo].[tsysAwsScanningRegionCredential]
AS
SELECT [ComputerRegionID] AS [awsScannigRegionID], [CredID] AS [credentialID], [Priority] FROM [dbo].[CredentialXAwsScanningSources]
GO

CREATE VIEW [dbo].[tsysAzureScanningTarget]
AS
SELECT [Id] AS [ID], [LastScan] AS [Lastscanned], [ServerName] AS [Servername] FROM [dbo].[AzureScanningTargets]
GO

CREATE VIEW [dbo].[tsysAzureScanningTargetCredential]
AS
SELECT [ScanningTargetId] AS [azureScanningTargetID], [Credid] AS [credentialID], [Priority] FROM [dbo].[CustomCredentialXAzure]
GO

CREATE VIEW [dbo].[tsysChromeOSScanningTarget]
AS
SELECT [Id] AS [ID], [LastScanned], [ServerName] FROM [qtpluginLc_d].[Yk]
GO

CREATE VIEW [dbo].[tsysChromeOSScanningTargetCredential]
AS
SELECT [ScanningTargetId] AS [chromeOsScanningTargetID], [Credid] AS [credentialID], [Priority] FROM [dbo].[ChromeOsCredential]
GO

CREATE VIEW [dbo].[tsysAirWatch]
AS
SELECT [ID_32164e6d] AS [ID] FROM [EZC3].[lscs_ScanningTargetAirWatch]
GO

CREATE VIEW [dbo].[tsysAirWatchScanningTarget]
AS
SELECT [ID_32164e6d] AS [ID], [DTE_3a44a0aa] AS [Lastscanned], [PTR_342afb8c] AS [Servername] FROM [EZC3].[lscs_ScanningTargetAirWatch]
GO

-- Read with SELECT * beside tsysAirWatch: the target in the second column, the credential in the third.
CREATE VIEW [dbo].[tsysAirWatchScanningTargetCredential]
AS
SELECT [CredentialScanningTargetId], [ScanningTargetId] AS [scanningTargetID], [Credid] AS [credentialID], [Priority] FROM [dbo].[CustomCredentialXAirWatch]
GO

CREATE VIEW [dbo].[tsysO365ScanningTarget]
AS
SELECT [Id] AS [ID], [LastScanned] AS [Lastscanned], [ServerName] AS [Servername] FROM [tecit].[tblSSOffice365]
GO

CREATE VIEW [dbo].[tsysIntuneScanningTarget]
AS
SELECT [ID], [Lastscanned], [ServerName] AS [Servername] FROM [dbo].[IntuneScanningTarget]
GO

CREATE VIEW [dbo].[tsysSccmScanningTarget]
AS
SELECT [ScanningTargetId] AS [ID], [LastScanned], [ServerName] FROM [Sccm].[ScanningTargets]
GO

-- The credentials of the IP ranges (IpRangeScanningTargetCredential) and of the Intune targets (IntuneCredential), which
-- the cloud sync and the web console keep, as the service's range and Intune credential caches read them.
CREATE VIEW [dbo].[tsysCredentialSettings]
AS
SELECT [CredId] AS [CredentialID], [ScanningTargetId] AS [IPRangeID], NULL AS [ScanningTargetID], [Priority] FROM [dbo].[IpRangeScanningTargetCredential]
UNION ALL
SELECT [Credid], NULL, [ScanningTargetId], [Priority] FROM [dbo].[IntuneCredential]
GO

-- The cloud sync's SystemUpdateMap: the row of tsysupdate, each area under the name of the map and, where the service
-- reloads a cache by it, on the mark the service reads (tsysupdate's own Config mark is the map's TsysConfig).
CREATE VIEW [dbo].[tblSystemUpdate]
AS
SELECT
    [SystemUpdateId] AS [Config], [Credentials], [License], [Wait] AS [WaitTime], [Files], [Registry], [ProductKeys],
    [EventIgnore] AS [EventsIgnore], [EventScanTime] AS [EventAlert], [mail] AS [Mail], [EventScan], [proxy] AS [Proxy],
    [MacBlacklist], [ManufacturerTranslation], [IpExclusions], [RenamedComputerDetection], [Deployment], [AssetTypeExclusions],
    [DomainExclude] AS [DomainExclusions], [ScanHistory], [DomainUserScanning], [ScheduledComputerScanning], [AssetGroups],
    [AsDomains], [AsOU] AS [AsOu], [AssetGroupScan], [AsWorkgroups], [AssetNamesExclude] AS [DoNotScan], [IpScanRanges],
    [LogSchedule], [MacVendor], [OidLookup], [VendorOid], [AsServers], [Config] AS [TsysConfig], [DomainControllers],
    [SiteFilter] AS [AsSites], [ModelTranslation], [SerialTranslation], [SystemSkuTranslation], [HelpDeskMailConfig],
    [IPAddrLocations] AS [IpLocations], [EmailTemplates] AS [OutgoingEmailTemplates], [AgentOptions], [HelpdeskConfig],
    [HelpDeskMailFilterConfig], [HelpDeskFooterAttachmentsConfig], [LsAgentAsset], [LsAgentGroup], [LsAgentUrl],
    [LsAgentScanOption], [LsAgentServerConfig], [LsAgentConfiguration], [OidTargets], [PowerShellDefinition],
    [AwsScanningRegion] AS [AwsScanningRegions], [O365ScanningTarget] AS [Office365ScanningTargets],
    [AzureScanningTarget] AS [AzureScanningTargets], [IntuneScanningTarget] AS [IntuneScanningTargets],
    [PerformanceCounterTarget] AS [PerformanceCounterScanningTargets], [CloudConfig],
    [ChromeOsScanningTarget] AS [ChromeOsScanningTargets], [AirWatchScanningTarget] AS [AirWatchScanningTargets],
    [SccmScanningTarget] AS [SccmScanningTargets], [AssetRadarInterfaces]
FROM [dbo].[tsysupdate]
GO

-- A ticket's note as the mails quote it (mailnoteidentify, ncnotetemplate), with its writer: fk_Alias is the writer's
-- agent (0 for a user), fs_Emailtype 2 for an agent's note.
CREATE VIEW [dbo].[htblnotesmail]
AS
SELECT n.[noteid] AS [nid], n.[ticketid], n.[notetype], n.[note], n.[date] AS [date_changed], n.[messageid], n.[userid] AS [fk_Users],
       u.[email] AS [Address], u.[name] AS [Displayname], ISNULL(a.[agentid], 0) AS [fk_Alias],
       CASE WHEN a.[agentid] IS NULL THEN 1 ELSE 2 END AS [fs_Emailtype]
FROM [dbo].[htblnotes] n
LEFT JOIN [dbo].[htblusers] u ON u.[userid] = n.[userid]
LEFT JOIN [dbo].[htblagents] a ON a.[userid] = n.[userid]
GO

-- The special e-mail rules as the service's mail configuration reads them (MailConfig.UpdateConfig), from the tables the
-- console's rule dialogs store them in: the rule, its actions (type, target), its event actions and its conditions.
CREATE VIEW [dbo].[mailfilter_action]
AS
SELECT [ruleid] AS [rule_id], [stopdispatching] AS [stop_dispatching] FROM [dbo].[htblspecialrules]
GO

CREATE VIEW [dbo].[mailfilter_action_restrictedtotarget]
AS
SELECT [ruleid] AS [rule_id], [type] AS [action_type_id], [typeid] AS [action_target_id] FROM [dbo].[htblspecialrulesactions]
GO

CREATE VIEW [dbo].[mailfilter_action_task]
AS
SELECT [ruleid] AS [rule_id], [typeid] AS [config_tasktype_id] FROM [dbo].[htblspecialrulestasks]
GO

CREATE VIEW [dbo].[mailfilter_conditions]
AS
SELECT [ruleid] AS [rule_id], [type] AS [condition_type_id], [condition], [text] AS [pattern], CAST(0 AS bit) AS [is_regex]
FROM [dbo].[htblspecialrulesconditions]
GO

-- The enabled automatic closing rules, one row a ticket type (ticket_id) and state (user_id) of the rule, with its three
-- steps' times (x_days, in days when the 2_days flag is set) and whether the first two mail (user_or_company, user_or_client).
CREATE VIEW [dbo].[mailfilter_ticket_closing]
AS
SELECT a.[autocloseid] AS [email_template_id], CAST(NULL AS nvarchar(max)) AS [subject], t.[tickettypeid] AS [ticket_id],
       s.[ticketstateid] AS [user_id], a.[mail1] AS [user_or_company], a.[mail2] AS [user_or_client],
       a.[time1] AS [ticket_needs_follow_up_x_days], a.[unit1] AS [ticket_needs_follow_up_2_days],
       a.[time2] AS [ticket_waiting_for_client_x_days_till_close], a.[unit2] AS [ticket_waiting_for_client_x_days_2_days],
       a.[time3] AS [ticket_waiting_for_agent_to_resolve_sending_follow_up_x_days],
       a.[unit3] AS [ticket_waiting_for_agent_to_resolve_sending_follow_up_x_days_2_days],
       CAST(NULL AS nvarchar(max)) AS [email_from_sign]
FROM [dbo].[htblautomaticclose] a
INNER JOIN [dbo].[htblautomaticclosetickettypes] t ON t.[autocloseid] = a.[autocloseid]
INNER JOIN [dbo].[htblautomaticcloseticketstates] s ON s.[autocloseid] = a.[autocloseid]
WHERE a.[enabled] = 1
GO

-- The cloud sync's credentials (SystemCredentialMap) are the credentials the console lists and the service's credential
-- cache reads (tsysCredentials), under the map's names; so a credential the cloud adds or maps has the id the service
-- looks its mappings up by.
CREATE VIEW [dbo].[tSystemCredential]
AS
SELECT
    [CredID] AS [uSysCredId], [Credname] AS [cKeyname], [Username] AS [cUsername], [Password] AS [cPassword],
    [AzureApplicationId] AS [uAzureApplicationId], [IntuneApplicationId] AS [uIntuneApplicationId], [Credtype] AS [iCredtype],
    [Blank] AS [bBlank], [Flags] AS [iFlags], [Password2] AS [cPassword2], [IsGlobal] AS [bIsGlobalKey], [SSHKey] AS [textSshKey],
    [KeyHash] AS [iKeyHash], [ApiURL] AS [cApiURL], [ApiKey] AS [cApiKey], [JsonKey] AS [textJsonKey], [SccmServer] AS [cSccmServer],
    [Context] AS [cContext], [CloudID] AS [cCloudId], [KeyHashValid] AS [bKeyHashValid]
FROM [dbo].[tsysCredentials]
GO

-- The asset type exclusions as the console's scanning server dialogs and exclusions list read them; the console, the cloud
-- sync (AssetTypeExcludeMap) and the service's cache keep them in tsysAssetTypesExclude.
CREATE VIEW [dbo].[tsysAssetTypeExclude]
AS
SELECT [Id] AS [IgnoreID], [AssetTypeId] AS [AssetType], [ServerName], [Comment], [AssetExclusionReasonId]
FROM [dbo].[tsysAssetTypesExclude]
GO

-- The IP locations as the service's location cache and share password re-encoding, the asset pages and the asset
-- groups page read them (LocationID, startIP, endIP as numbers, Realstart, Realend as text), over the table the
-- cloud sync (IpLocationMap) and the package shares page keep them in.
CREATE VIEW [dbo].[tsysIPLocations]
AS
SELECT [Id] AS [LocationID], [IPLocation], [StartIP] AS [startIP], [EndIP] AS [endIP], [realstart] AS [Realstart],
       [realend] AS [Realend], [PackageShare], [ShareUsername], [SharePassword], [ShareKeyHash]
FROM [dbo].[IPLocations]
GO

-- The asset states as the asset pages configuration and the asset groups filters read them, over the states the
-- asset pages and lists show (tblState).
CREATE VIEW [dbo].[Tstates]
AS
SELECT [State], [Statename] FROM [dbo].[tblState]
GO

-- The helpdesk's files: the service's mail receiver stores a mail's attachments once a content (nt_attachments, the file
-- attachid named storedfile in its attachments folder) and links them to the ticket (nt_tickets_attachment), the
-- console's pages and the service's mail sender read them as files (htblfiles) attached to notes (htblattachements).
-- An attachment the mail receiver stored names no note: it belongs to the ticket's newest note at its date, the note
-- of its mail.
CREATE VIEW [dbo].[htblfiles]
AS
SELECT [attachid] AS [fileid], [storedfile] AS [uid], [HASH] AS [bithash]
FROM [dbo].[nt_attachments]
GO

CREATE VIEW [dbo].[htblattachements]
AS
SELECT ISNULL(a.[noteid], (SELECT MAX(n.[noteid]) FROM [dbo].[htblnotes] n WHERE n.[ticketid] = a.[TicketID] AND n.[date] <= a.[date])) AS [noteid],
       a.[AttachID] AS [fileid], a.[MIME] AS [contentid], a.[FileName] AS [filename], a.[attachmentid], a.[TicketID] AS [ticketid]
FROM [dbo].[nt_tickets_attachment] a
GO

-- The helpdesk settings the service's mail receiver reads (MailConfig): those of the console's helpdesk setup
-- (htblSystemSettings: mailed attachments are kept when it allows attachments, mailed tickets take its default priority);
-- no automatic assignment, no attachments folder of its own (the service's folder "webconfigdns"), no default ticket
-- type, no reply state.
CREATE VIEW [dbo].[adminSettings]
AS
SELECT CAST(0 AS bit) AS [ServerNameChanged], [allowattachments] AS [optionsAllowAttachments], [defaultpriority] AS [DefaultPriority],
       CAST(NULL AS int) AS [DefaultTicketType], CAST(0 AS bit) AS [AutoAssignEnabled], 0 AS [AutoAssignType],
       CAST(0 AS bit) AS [optionsLogin], CAST(0 AS bit) AS [use_custom_path], CAST(0 AS bit) AS [DisableNoteEmails],
       CAST(NULL AS nvarchar(max)) AS [AttachmentsFolder], CAST(NULL AS nvarchar(max)) AS [FolderEncryption_Login],
       CAST(NULL AS int) AS [FolderEncryptionKey], CAST(NULL AS nvarchar(max)) AS [FolderEncryption_Pass],
       CAST(NULL AS int) AS [optionsClientRepliesId], CAST(NULL AS int) AS [optionsCurrentAgent], CAST(NULL AS int) AS [optionsCurrentUser],
       CAST(NULL AS int) AS [id]
FROM [dbo].[htblSystemSettings]
GO
