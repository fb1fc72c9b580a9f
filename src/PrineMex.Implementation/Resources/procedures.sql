-- Functions that the code calls (resource "procedures", run by SchemaUpgrader on an empty database).

-- The database's current date and time; SqlRepository's GetCurrentDate* SQL and the cleanup
-- conditions compare columns with it and add days to it.
CREATE FUNCTION [dbo].[fn_getCurrentDate]()
RETURNS datetime
AS
BEGIN
    RETURN GETDATE()
END
GO

-- The asset list of the assets page (040_ASP/src/AssetActions.2.aspx.cs), with the columns that
-- page selects from it: Lassetid joins back to tblAssets, AssetTypeLW holds the asset type as text.
-- OU, Marked, Decommissioned and Links have no column in the tables the code writes, so they are
-- typed NULLs.
CREATE FUNCTION [dbo].[fnGetAssetDataForAccess](@AccessGroupID int)
RETURNS TABLE
AS
RETURN
    SELECT a.[AssetID] AS [Assetid],
           a.[AssetID] AS [Lassetid],
           a.[AssetName] AS [Assetname],
           a.[Domain],
           a.[Username] AS [Lastknownuser],
           c.[Serialnumber],
           c.[Serialnumber] AS [Serialnumberlw],
           a.[mac] AS [Macaddress],
           a.[mac] AS [Mac],
           a.[IPAddress] AS [Lastip],
           a.[IPAddress] AS [LastIpaddress],
           c.[Model],
           c.[Manufacturer],
           c.[State],
           a.[OScode] AS [OS],
           CAST(NULL AS nvarchar(max)) AS [OU],
           CAST(NULL AS bit) AS [Marked],
           CAST(NULL AS bit) AS [Decommissioned],
           CAST(NULL AS nvarchar(max)) AS [Links],
           CAST(a.[Assettype] AS nvarchar(20)) AS [AssetTypeLW]
    FROM [dbo].[tblAssets] a
    LEFT OUTER JOIN [dbo].[tblAssetCustom] c ON c.[AssetID] = a.[AssetID]
GO

-- Procedures that the service's configuration caches (093_PrineMexBL/src/DatabaseCache) call by name, with the
-- columns their rows read.
CREATE PROCEDURE [dbo].[cgetTsysMacBlacklist]
AS
SELECT [ID], [Regex] FROM [dbo].[tsysMacBlacklist]
GO

-- Credential (first column) per SCCM scanning target (second column), in the order they are tried.
CREATE PROCEDURE [dbo].[cgetTsysSccmScanningTargetCredential]
AS
SELECT [Credid], [ScanningTargetId] FROM [dbo].[SccmCredential] ORDER BY [Priority]
GO

CREATE PROCEDURE [dbo].[cgetTsysO365ScanningTargetCredential]
AS
SELECT [Credid], [ScanningTargetId] FROM [dbo].[Office365Credential] ORDER BY [Priority]
GO

CREATE PROCEDURE [dbo].[cgetTsysOidLookup]
AS
SELECT [OID], [ItemType], [Name] FROM [dbo].[tsysOidLookup]
GO

CREATE PROCEDURE [dbo].[cGetTsysSerialTranslation]
AS
SELECT [ID], [Regex], [Name] FROM [dbo].[tsysSerialTranslation]
GO

-- The registry values to scan: those the web console's custom scanning page has enabled.
CREATE PROCEDURE [dbo].[cGetTsysRegistry]
AS
SELECT [ID], [Rootkey], [Regpath] AS [Path], [Regvalue] AS [Value] FROM [dbo].[tsysRegistry] WHERE [Enabled] = 1
GO

CREATE PROCEDURE [dbo].[cGetTsysModelTranslation]
AS
SELECT [ID], [Regex], [Name] FROM [dbo].[tsysModelTranslation]
GO

-- Read by position: ID, regex, name.
CREATE PROCEDURE [dbo].[cGetTsysManufacturerTranslation]
AS
SELECT [ID], [Regex], [Name] FROM [dbo].[tsysManufacturerTranslation]
GO

-- The mail settings of one scanning server.
CREATE PROCEDURE [dbo].[cGetTsysMailConfig]
    @thisserver nvarchar(150)
AS
SELECT [ConfigID] AS [ID], [SMTPserver], [SMTPport], [SMTPFrom], [SMTPFromDisplay], [SMTPAuthenticate], [SMTPUsername],
       [SMTPPassword], [SMTPPasswordKeyHash], CAST([SMTPUseSSL] AS tinyint) AS [SMTPSSL], [mailnow], [SendAlertReports],
       [SendEventAlerts], [LastMailed], [Error], [LastTried], [Protocol]
FROM [dbo].[tsysMailConfig]
WHERE [ServerName] = @thisserver
GO

CREATE PROCEDURE [dbo].[services_sel_tblassetgroups]
AS
SELECT [AssetGroupID] AS [ID], [AssetGroup] AS [Name], [Dynamic] FROM [dbo].[tblAssetGroups]
GO

CREATE PROCEDURE [dbo].[services_GetRemoteConfigurationData]
AS
SELECT [Id], [Category], [Environment], [ConfigurationKey], [ConfigurationValue], [LastChanged] FROM [dbo].[RemoteConfiguration]
GO

CREATE PROCEDURE [dbo].[usp_HtblFooterAttachments_SelectCached]
AS
SELECT [FilePath] FROM [dbo].[htblfooterattachements]
GO

CREATE PROCEDURE [dbo].[usp_HtblEmailFilters_SelectCached]
AS
SELECT [idHtblEmailFilters], [type], [expression] FROM [dbo].[htblemailfilters]
GO

CREATE PROCEDURE [dbo].[usp_HtblEmailAlertTempl_elect_Cached]
AS
SELECT [idHtblSupportTTypesCustom], [idHtblSupportTStatesCustom], [idHtblEmailAlertTypesCustom], [Priority], [Language],
       [Template], [TranslatedTemplate], [AddNoteHistory]
FROM [dbo].[htblEmailAlertTempl]
GO

CREATE PROCEDURE [dbo].[usp_HtblEmailAlertTemplCustom_selectCached]
AS
SELECT [idHtblSupportTTypesCustom], [idHtblSupportTStatesCustom], [idHtblEmailAlertTypesCustom], [Priority], [Language],
       [Template], [TranslatedTemplate], [AddNoteHistory]
FROM [dbo].[htblEmailAlertTemplCustom]
GO

-- The enabled e-mail accounts (the service disables one whose passwords it cannot decrypt); the cache trims the
-- address and passwords, so they come as empty text when not set.
CREATE PROCEDURE [dbo].[usp_HtblEmailAccputWc_electCached]
AS
SELECT [ID], ISNULL([address], '') AS [address], [displayname] AS [DisplayName], [Protocol], [ServerIncoming],
       [ServerPortIncoming], [SSLIncoming], [AuthenticationIncoming], [UsernameIncoming],
       ISNULL([passwordincoming], '') AS [PasswordIncoming], [InboxFolder], [ArchiveFolder], [TrashFolder],
       [ProtocolOutgoing], [ServerOutgoing], [ServerPortOutgoing], [SSLOutgoing], [AuthenticationOutgoing],
       [UsernameOutgoing], ISNULL([passwordoutgoing], '') AS [PasswordOutgoing], [PasswordKeyHash], [Default],
       [NoIncoming], [NoOutgoing]
FROM [dbo].[htblemailaccounts]
WHERE [Enabled] = 1
GO

-- The aliases of one e-mail account.
CREATE PROCEDURE [dbo].[usp_HtblEmailAccountAliases_SelectByID]
    @idHtblEmailAccounts int
AS
SELECT [ID], [email] AS [Alias], [accountid] AS [idHtblEmailAccounts] FROM [dbo].[htblemailaccountaliases] WHERE [accountid] = @idHtblEmailAccounts
GO

-- The scanning servers with their options and mail settings (TsysASServersCache, whose ThisServer is the first
-- row): the one the service names. lastscan and scannow, which no table holds, are typed constants.
CREATE PROCEDURE [dbo].[services_GetAssetServiceList] @serviceType nvarchar(60)
AS
SELECT s.[Servername] AS [ID], s.*,
       s.[SaddUser] AS [saddusers], s.[DelAssetRadarDays] AS [delassetraderdays],
       s.[WorkgroupScanning] AS [workgrouopscanning], s.[is64BitOs] AS [is64BitServer],
       s.[ProxyPasswordKeyHash] AS [proxyPasswordEncryptionKeyHash],
       CAST(NULL AS datetime) AS [lastscan], CAST(0 AS bit) AS [scannow],
       m.[SMTPserver], m.[SMTPport], m.[SMTPFrom], m.[SMTPFromDisplay],
       m.[SMTPUsername], m.[SMTPPassword], m.[SMTPAuthenticate]
FROM [dbo].[tsysASServers] s
LEFT JOIN [dbo].[tsysMailConfig] m ON m.[ServerName] = s.[Servername]
WHERE s.[Servername] = @serviceType
GO
