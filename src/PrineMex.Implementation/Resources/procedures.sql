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

-- The asset list of the assets page (src/Web/AssetActions.FormHelpers.cs), with the columns that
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

-- Procedures that the service's configuration caches (src/PrineMex.BL/DatabaseCache) call by name, with the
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

-- The standard templates are the console's e-mail templates (htblemailtemplates, saved on configuration/HelpdeskSetup/),
-- the enabled ones, a row for each ticket type, state and priority the template is set for; they have no translation.
-- The tags the console's template dialog offers ([username], ...) become the placeholders Mailing.Replace fills in.
CREATE PROCEDURE [dbo].[usp_HtblEmailAlertTempl_elect_Cached]
AS
SELECT y.[tickettypeid] AS [idHtblSupportTTypesCustom], s.[ticketstateid] AS [idHtblSupportTStatesCustom],
       t.[replytype] AS [idHtblEmailAlertTypesCustom], p.[priority] AS [Priority], 0 AS [Language],
       REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(t.[text],
           '[useremail]', '%uke%'), '[userid]', '%ukd%'), '[username]', '%ukn%'), '[ticketid]', '%tid%'), '[subject]', '%sbj%'),
           '[state]', '%tst%'), '[tickettype]', '%ttn%'), '[agentemail]', '%age%'), '[agentid]', '%agd%'), '[agentname]', '%agn%'),
           '[updateremail]', '%une%'), '[updaterid]', '%und%'), '[updatername]', '%unn%') AS [Template],
       CAST(NULL AS nvarchar(max)) AS [TranslatedTemplate], t.[addnotehistory] AS [AddNoteHistory]
FROM [dbo].[htblemailtemplates] t
INNER JOIN [dbo].[htblemailtemplatestickettypes] y ON y.[templateid] = t.[templateid]
INNER JOIN [dbo].[htblemailtemplatesticketstates] s ON s.[templateid] = t.[templateid]
INNER JOIN [dbo].[htblemailtemplatespriorities] p ON p.[templateid] = t.[templateid]
WHERE t.[enabled] = 1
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

-- Procedures of the helpdesk's ticket mails (src/PrineMex.BL/Mailing/MailSender.cs), over the tables the console
-- and the service's mail receiver write, with the columns MailSender reads.

-- The history rows whose e-mails are still to be sent (their status neither sent nor failed; "type" is that status),
-- with their ticket: the updater (Fk_Users), the ticket's user (fs_Clients), agent, team, type, state and priority,
-- the agent a subscription names (fsubscribedorexecutedid), spam (unauthorized: no mail to the user), and the
-- subject tagged with the ticket number as the mail receiver reads it in replies ([#1]).
CREATE PROCEDURE [dbo].[usp_getTicketsToMail]
    @resolvedStatus int,
    @errorStatus int
AS
SELECT h.[HistoryID] AS [Hid], h.[NoteID] AS [nid], h.[TicketID] AS [fs_Tickets], h.[UserID] AS [Fk_Users],
       h.[TypeID] AS [fk_tickethistorytype], h.[Date] AS [date_changed], ISNULL(h.[Status], 0) AS [type],
       CASE WHEN h.[TypeID] = 32 THEN CAST(h.[OldValue] AS int) END AS [fsubscribedorexecutedid],
       t.[fromuserid] AS [fs_Clients], t.[agentid] AS [Pk_Agents], t.[teamid] AS [Pk_Teams],
       t.[tickettypeid] AS [fk_ticketstypes], t.[ticketstateid] AS [fk_ticketsstates], t.[priority] AS [ftpriority],
       t.[spam] AS [unauthorized], t.[agentinitiated], t.[IsPersonal] AS [fpersonal], t.[subject] AS [Subject],
       '[#' + CAST(t.[ticketid] AS nvarchar(10)) + '] ' + t.[subject] AS [AdditionalTicketDetails],
       t.[AccountId] AS [fs_emailaccounts], t.[AliasEmail] AS [StoredAlias]
FROM [dbo].[Histories] h
INNER JOIN [dbo].[htblticket] t ON t.[ticketid] = h.[TicketID]
WHERE ISNULL(h.[Status], 0) NOT IN (@resolvedStatus, @errorStatus)
ORDER BY h.[HistoryID]
GO

-- The ticket's user.
CREATE PROCEDURE [dbo].[usp_getTicketsRelationData]
    @fs_Tickets int
AS
SELECT [fromuserid] AS [fs_Clients] FROM [dbo].[htblticket] WHERE [ticketid] = @fs_Tickets
GO

-- The ticket's CC users (the console's "Add CC user").
CREATE PROCEDURE [dbo].[usp_getTicketsCCData]
    @fs_Tickets int
AS
SELECT [userid] AS [fs_Clients] FROM [dbo].[htblticketuserrelation] WHERE [ticketid] = @fs_Tickets
GO

-- The agents of the ticket, its agent and its subscribers, except the built-in admin's agent.
CREATE PROCEDURE [dbo].[usp_getTicketsRelatedAgentsData]
    @fs_Tickets int,
    @systemsUserId int
AS
SELECT [agentid] AS [Pk_Agents] FROM [dbo].[htblticket] WHERE [ticketid] = @fs_Tickets AND [agentid] <> @systemsUserId
UNION
SELECT [agentid] FROM [dbo].[htblticketsubscribers] WHERE [ticketid] = @fs_Tickets AND [agentid] <> @systemsUserId
GO

-- The name an agent's mails show for a user.
CREATE PROCEDURE [dbo].[usp_getAliasIdByUserId]
    @Fk_Users int
AS
SELECT [name] AS [Displayname] FROM [dbo].[htblusers] WHERE [userid] = @Fk_Users
GO

-- The users of a team's agents.
CREATE PROCEDURE [dbo].[usp_teamsSelectTeamTechs]
    @teamId int
AS
SELECT a.[userid] AS [fs_Users]
FROM [dbo].[htblagentteam] at
INNER JOIN [dbo].[htblagents] a ON a.[agentid] = at.[agentid]
WHERE at.[teamid] = @teamId
GO

-- The users of a team's active agents, except the built-in admin's agent; no agent's e-mails are switched off here,
-- so @disableEmailAutoSwitchOff changes nothing.
CREATE PROCEDURE [dbo].[usp_ticketsSelectTeamTechs]
    @teamId int,
    @systemsUserId int,
    @disableEmailAutoSwitchOff bit
AS
SELECT a.[userid] AS [fs_Users]
FROM [dbo].[htblagentteam] at
INNER JOIN [dbo].[htblagents] a ON a.[agentid] = at.[agentid]
WHERE at.[teamid] = @teamId AND a.[active] = 1 AND a.[agentid] <> @systemsUserId
GO

-- The files attached to a note (htblattachements), as Mailing.AddAttachments reads them: the file's uid names it in
-- the attachments folder, its name is the attachment's.
CREATE PROCEDURE [dbo].[usp_getAttachmentsByNoteIDPublic]
    @nid int
AS
SELECT f.[uid] AS [GUID], f.[uid] AS [SavedName], a.[filename] AS [OrgPath], a.[contentid] AS [ReferenceId]
FROM [dbo].[htblattachements] a
INNER JOIN [dbo].[htblfiles] f ON f.[fileid] = a.[fileid]
WHERE a.[noteid] = @nid
GO

-- The images of the templates of a reply type (their content ids), which the mail shows inline.
CREATE PROCEDURE [dbo].[usp_getAttachmentsByReplyTypeTemplateAgent]
    @replyType int
AS
SELECT f.[uid] AS [GUID], f.[uid] AS [SavedName], f.[uid] AS [OrgPath], a.[contentid] AS [ReferenceId]
FROM [dbo].[htblemailtemplatesattachements] a
INNER JOIN [dbo].[htblemailtemplates] t ON t.[templateid] = a.[templateid]
INNER JOIN [dbo].[htblfiles] f ON f.[fileid] = a.[fileid]
WHERE t.[replytype] = @replyType AND ISNULL(a.[contentid], '') <> ''
GO

-- The other files of the templates of a reply type, which the mail carries as attachments.
CREATE PROCEDURE [dbo].[usp_getAttachmentsByReplyTypeTemplatePublic]
    @replyType int
AS
SELECT f.[uid] AS [GUID], f.[uid] AS [SavedName], f.[uid] AS [OrgPath], a.[contentid] AS [ReferenceId]
FROM [dbo].[htblemailtemplatesattachements] a
INNER JOIN [dbo].[htblemailtemplates] t ON t.[templateid] = a.[templateid]
INNER JOIN [dbo].[htblfiles] f ON f.[fileid] = a.[fileid]
WHERE t.[replytype] = @replyType AND ISNULL(a.[contentid], '') = ''
GO

-- The notes a mail quotes (MailSender.BuildHistory), oldest first, from htblnotesmail. mailnoteidentify: the ticket's
-- notes up to the change (@Hid) except the internal ones (@NoteType); ncnotetemplate: the one note @nid.
CREATE PROCEDURE [dbo].[mailnoteidentify]
    @Hid datetime,
    @fsTickets int,
    @NoteType int,
    @nid int
AS
SELECT * FROM [dbo].[htblnotesmail]
WHERE [ticketid] = @fsTickets AND [date_changed] <= @Hid AND [notetype] <> @NoteType
ORDER BY [date_changed], [nid]
GO

CREATE PROCEDURE [dbo].[ncnotetemplate]
    @Hid datetime,
    @fsTickets int,
    @NoteType int,
    @nid int
AS
SELECT * FROM [dbo].[htblnotesmail]
WHERE [ticketid] = @fsTickets AND [nid] = @nid
GO
