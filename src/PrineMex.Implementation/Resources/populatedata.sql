-- Rows the service reads at start (resource "populatedata", run by SchemaUpgrader on an empty
-- database). The schema version is the one this service's upgrader stops at, so no upgrade
-- script runs after the database is created. firstrun is set so that the service runs its
-- first-run actions once (ServiceStart.InitFirstRunActions); updatecheck and showrolechanges
-- take the values the web console assumes when they are not set (LS.WS.MainMaster).

INSERT INTO [dbo].[TsysConfig] ([Config], [Schemaversion], [LastUpdateCheck], [reportrefresh], [wolport], [default_language],
    [firstrun], [assetdashboard], [updatecheck], [mass_edit_info], [rename_workgroup_credential], [do_not_shrink_log_files],
    [showrolechanges], [use_file_encryption])
VALUES (N'', 295, GETDATE(), 0, 0, 0, 1, 0, 1, 0, 0, 0, 0, 0)
GO

-- The service's scan configuration row (TscanConfig, read as Rows[0] and by TOP 1 at start): the
-- installation mode is not set yet and a new database has no cloud configuration.
INSERT INTO [dbo].[TscanConfig] ([installationMode], [cloudConfigurationCount])
VALUES (0, N'0')
GO

-- The asset types (tsysAssetTypes): the codes of PrineMex.Utilities.BaseClasses.AssetTypes up to
-- AZURE_APP (the values above it are subtypes, kept in subtypecode) and the codes of the web's
-- LS.Enums.AssetType that the first list has not. The pages join assets to this table by code.
INSERT INTO [dbo].[tsysAssetTypes] ([AssetType], [AssetTypename], [LastChanged])
VALUES (-1, N'Windows', GETDATE()),
       (0, N'Unknown', GETDATE()),
       (1, N'UnknownNetworkDevice', GETDATE()),
       (2, N'Server', GETDATE()),
       (4, N'Computer', GETDATE()),
       (5, N'Laptop', GETDATE()),
       (6, N'Mobile', GETDATE()),
       (8, N'Printer', GETDATE()),
       (9, N'Router', GETDATE()),
       (10, N'Switch', GETDATE()),
       (11, N'Linux', GETDATE()),
       (12, N'SAN', GETDATE()),
       (13, N'Camera', GETDATE()),
       (14, N'VirtualMachine', GETDATE()),
       (16, N'VMwareVM', GETDATE()),
       (66, N'Location', GETDATE()),
       (71, N'CitrixServer', GETDATE()),
       (100, N'COMPUTER', GETDATE()),
       (101, N'WindowsComputers', GETDATE()),
       (102, N'WindowsDevice', GETDATE()),
       (103, N'LINUX COMPUTER', GETDATE()),
       (104, N'Linux', GETDATE()),
       (105, N'MACINTOSH', GETDATE()),
       (106, N'OsX', GETDATE()),
       (107, N'Other', GETDATE()),
       (108, N'ESXI', GETDATE()),
       (109, N'VMWAREHOST', GETDATE()),
       (110, N'XenServer', GETDATE()),
       (111, N'XenGuest', GETDATE()),
       (112, N'HypervGuest', GETDATE()),
       (113, N'Citrix', GETDATE()),
       (114, N'ChromeOS', GETDATE()),
       (115, N'ChromeBook', GETDATE()),
       (116, N'AppleDevice', GETDATE()),
       (117, N'Tablet iPad', GETDATE()),
       (118, N'AndriodDevice', GETDATE()),
       (119, N'AndroidDeviceSlate', GETDATE()),
       (120, N'AndroidDeviceSmartPhone', GETDATE()),
       (121, N'AndroidDeviceTablet', GETDATE()),
       (122, N'Mobile AndroidTablet', GETDATE()),
       (123, N'Mobile WindowsPhone', GETDATE()),
       (124, N'Mobile WindowsRT', GETDATE()),
       (125, N'WindowsPhones', GETDATE()),
       (129, N'AzureVirtualMachine', GETDATE()),
       (130, N'AzureResourceGroup', GETDATE()),
       (131, N'AZURE APP', GETDATE()),
       (201, N'CiscoSwitch', GETDATE()),
       (202, N'VMwareVCenter', GETDATE()),
       (203, N'VoIPGateway', GETDATE()),
       (207, N'PhoneSystem', GETDATE()),
       (208, N'ExchangeMailbox', GETDATE())
GO

-- The web console's permissions (tsyspermissions): LS.Enums.Permission, whose values are the
-- permission ids that roles get through tsysrolepermissions. No role is made: the built-in admin
-- has every permission without one.
INSERT INTO [dbo].[tsyspermissions] ([PermissionID], [name])
VALUES (1, N'Access'),
       (2, N'AccessAllTickets'),
       (3, N'ActiveDirectoryInfo'),
       (4, N'AddEditAssets'),
       (5, N'AddRemovePermittedAssets'),
       (6, N'AddSubscribersTicket'),
       (7, N'AddUsers'),
       (8, N'Admin'),
       (9, N'Administrator'),
       (10, N'Adminpage'),
       (11, N'AdvancedFilters'),
       (12, N'AgentAccess'),
       (13, N'AllowAccessKnowledgebaseAdmin'),
       (14, N'AllowCreateArticle'),
       (16, N'AllowScanningTopologyView'),
       (18, N'AllowUpdateDashboardComputer'),
       (19, N'AlterSubscribers'),
       (20, N'AssetAdvanced'),
       (21, N'AssetBasic'),
       (22, N'AssetComment'),
       (23, N'AssetCreate'),
       (24, N'AssetDetailsEdit'),
       (25, N'AssetDocuments'),
       (26, N'AssetGroups'),
       (27, N'AssetInformationViewer'),
       (28, N'AssetInventory'),
       (29, N'AssetList'),
       (30, N'AssetManagement'),
       (31, N'Assets'),
       (32, N'AssetScan'),
       (33, N'AssetsList'),
       (34, N'AssetView'),
       (35, N'AssetWakeonlan'),
       (36, N'AssignTicket'),
       (37, N'AssignTicketSelf'),
       (38, N'AssignTicketsOther'),
       (39, N'AssignTicketstoanActiveAgent'),
       (40, N'AssignTicketSubscriber'),
       (41, N'AssignTicketToTeam'),
       (42, N'AssignToAssets'),
       (43, N'BasicAccess'),
       (44, N'Calendar'),
       (45, N'CalendarEdit'),
       (46, N'CanAccessReport'),
       (47, N'CanUseFollowUpOnTickets'),
       (48, N'ChangeReportingAgentOnTicket'),
       (49, N'ChangeStatusOnTicket'),
       (50, N'ChangeTicketType'),
       (51, N'ChangeTrackerConfigPlugin'),
       (52, N'ChangeTrackerPlugin'),
       (53, N'ChartSaver'),
       (54, N'Commenting'),
       (55, N'Companystats'),
       (56, N'Config'),
       (57, N'ConfigAssets'),
       (58, N'Configuration'),
       (59, N'CONFIGURATION_VIEW'),
       (60, N'ConfigurationCenter'),
       (61, N'ConfigurationEditGroups'),
       (62, N'ConfigurationMenu'),
       (63, N'Configure'),
       (64, N'Configure_Server_Options'),
       (65, N'Configure_SNMP'),
       (66, N'Configure_web_users'),
       (67, N'ConfigureAdvancedScanning'),
       (68, N'Configwizard'),
       (69, N'CreateTemplates'),
       (70, N'CustomReportPlugin'),
       (71, N'Dashboard'),
       (72, N'DatabaseOptions'),
       (73, N'Deployment'),
       (74, N'Detail_Viewer'),
       (75, N'Echo_SCC_View'),
       (76, N'EDIT_SETTINGS'),
       (77, N'EditADUsers'),
       (78, N'EditAssets'),
       (79, N'EditCompanyInformation'),
       (80, N'EditConfiguration'),
       (81, N'EditCreateKnowledge'),
       (82, N'EditReport'),
       (83, N'EditReports'),
       (84, N'EditSelf'),
       (85, N'EditsettingsServers'),
       (86, N'EditTickets'),
       (87, N'EventReminders'),
       (88, N'ForceChangeTeam'),
       (89, N'Full'),
       (90, N'GlobalTabs'),
       (91, N'GroupsFilterView'),
       (92, N'Helpdesk'),
       (93, N'Helpdesk_CalendarOpen'),
       (94, N'Helpdesk_Tabs'),
       (95, N'HelpdeskDeleteAttachment'),
       (96, N'HelpdeskEditNote'),
       (97, N'HelpdeskEditOtherUsersNotes'),
       (98, N'HelpdeskSetup'),
       (99, N'HelpdeskShowAllTeams'),
       (100, N'HelpdeskViewUserDetails'),
       (101, N'LicenseAccess'),
       (102, N'LicenseCompliance'),
       (103, N'LicenseKeys'),
       (104, N'LicenseKeySettings'),
       (105, N'LicenseManagement'),
       (106, N'Licensemanagementconfig'),
       (107, N'Licenses'),
       (108, N'LicenseUsage'),
       (109, N'LocationEdit'),
       (110, N'LoginAccess'),
       (111, N'LSAdmin'),
       (112, N'LsAgent'),
       (113, N'LsAgent_Configuration'),
       (114, N'Mainconsoleview'),
       (115, N'Maintenance_UpdateCheck'),
       (116, N'ManageAssets'),
       (117, N'ManageCredentials'),
       (118, N'ManageHelpdeskAgents'),
       (119, N'ManageReports'),
       (120, N'ManageSoftware'),
       (121, N'Manipulate'),
       (122, N'ModConfigAssetgroups'),
       (123, N'ModifyTicketAgent'),
       (124, N'ModPackagesDeploy'),
       (125, N'Neverscanedrules'),
       (126, N'OpenAssetDetails'),
       (127, N'OperationsHelpdeskWrite'),
       (128, N'PackageDeploy'),
       (17, N'PerformActions'),
       (129, N'Permissions'),
       (130, N'PermissionWrite'),
       (131, N'Possession'),
       (132, N'PriorityOnTicket'),
       (133, N'ProductKeysView'),
       (134, N'Read'),
       (135, N'ReadAccess'),
       (136, N'RecalculateSLA'),
       (15, N'ReportExport'),
       (137, N'Reporting'),
       (138, N'Reports'),
       (139, N'Rescan'),
       (140, N'RolesEditAllTickets'),
       (141, N'Scan_Server_Products'),
       (142, N'Scanning'),
       (143, N'ScanningConfig'),
       (144, N'ScanningCredentials'),
       (145, N'ScanningSetup'),
       (146, N'ScanSettings'),
       (147, N'Scansourcescanning'),
       (148, N'ScanspecialcredentialstaskTrigger'),
       (149, N'ScanspecialcredentialsViewecho'),
       (150, N'ServiceDesk'),
       (151, N'SetPersonal'),
       (152, N'Settings'),
       (153, N'SettingsScanning'),
       (154, N'Sites'),
       (155, N'SiteStructure'),
       (156, N'SoftwareLicenses'),
       (157, N'SoftwareManagementconfig'),
       (158, N'Superadmin'),
       (159, N'System'),
       (160, N'SystemConfiguration'),
       (161, N'SystemSettings'),
       (162, N'SystemSettingsEdit'),
       (163, N'TicketAdministrator'),
       (164, N'TicketManageSubscribers'),
       (165, N'UpdateCache'),
       (166, N'UpdateHelpdeskTypeAndTeam'),
       (167, N'UpdateStatisticsReport'),
       (168, N'User_Editor'),
       (169, N'ViewAllTickets'),
       (170, N'ViewAsset'),
       (171, N'ViewAssets'),
       (172, N'ViewDashboard'),
       (173, N'ViewHelpdeskNew'),
       (174, N'ViewInventory'),
       (175, N'ViewOtherAgentTickets'),
       (176, N'ViewReports'),
       (177, N'ViewSCEchoAssets'),
       (178, N'viewsoftware'),
       (179, N'WakeOnLan'),
       (180, N'WebConsoleAccess'),
       (181, N'WorkWithSLA'),
       (182, N'Write')
GO

-- Stored queries that the asset's software tab runs by name (LS.WS.Softcomp through
-- DB.ExecuteObject, parameter @assetid), selecting the columns that softcomp.aspx shows: the
-- software of the asset (the Software and SoftwareUni tables of the EF maps), its antivirus
-- products (tblAntivirus) and its Windows features (tblFeature with tblfeatureUni).
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'web50softwarescreen', N'SELECT u.SoftwareName AS Software, u.SoftwarePublisher AS Publisher, s.SoftwareVersion AS Version, s.Installdate AS [install date], s.MSI AS msi, s.CurrentUser, u.Approved AS approved FROM jlo.Software s INNER JOIN Asset.SoftwareUni u ON u.SoftID = s.SoftID WHERE s.AssetID = @assetid ORDER BY u.SoftwareName'),
       (N'web50hwantivirus', N'SELECT displayname AS DisplayName, lastchanged AS LastChanged FROM tblAntivirus WHERE AssetID = @assetid ORDER BY displayname'),
       (N'web50hwfeatures', N'SELECT u.featureName, u.featureCaption FROM tblFeature f INNER JOIN tblfeatureUni u ON u.featuniid = f.featuniid WHERE f.AssetID = @assetid ORDER BY u.featureCaption')
GO

-- Stored queries of the asset pages and the dashboard widgets (DB.ExecuteObject): the last scan
-- of each kind of scan of an asset (web50lastscancomp, @comp; web50getScantime, @comp and
-- @CFGNAME, as LastScanRow.aspx's own cluster query reads them), the computers by manufacturer
-- and their models (web50computervendortotal; web50Getmodels, @manufacturer) and the reports
-- placed on the report dashboards (web50GetReportpages).
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'web50getScantime', N'SELECT TsysWaittime.Waitdays, TsysLastscan.Lasttime, TsysLastscan.Scantime FROM TsysWaittime INNER JOIN TsysLastscan ON TsysWaittime.CFGCode = TsysLastscan.CFGcode WHERE TsysWaittime.CFGname = @CFGNAME AND TsysLastscan.AssetID = @comp'),
       (N'web50lastscancomp', N'SELECT TsysWaittime.CFGname, TsysWaittime.Waitdays, TsysLastscan.Lasttime, TsysLastscan.Scantime FROM TsysWaittime LEFT OUTER JOIN TsysLastscan ON TsysLastscan.CFGcode = TsysWaittime.CFGCode AND TsysLastscan.AssetID = @comp ORDER BY TsysWaittime.CFGname'),
       (N'web50computervendortotal', N'SELECT ISNULL(tblAssetCustom.Manufacturer, N'''') AS Vendor, COUNT(tblAssets.AssetID) AS Total FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssets.Assettype = -1 GROUP BY ISNULL(tblAssetCustom.Manufacturer, N'''') ORDER BY Total DESC'),
       (N'web50Getmodels', N'SELECT ISNULL(tblAssetCustom.Model, N'''') AS themodel, COUNT(tblAssets.AssetID) AS total FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssets.Assettype = -1 AND ISNULL(tblAssetCustom.Manufacturer, N'''') = @manufacturer GROUP BY ISNULL(tblAssetCustom.Model, N'''') ORDER BY total DESC'),
       (N'web50GetReportpages', N'SELECT DISTINCT HomepageQuery, Reporttitle AS Homepagetitle FROM ralvorix_dash.pages_reports')
GO

-- The report dashboards' settings (configurations: name, value) that the dashboard
-- configuration page reads as a whole: dashboard compliance on the asset pages is off.
INSERT INTO [dbo].[configurations] ([configurationname], [configurationvalue])
VALUES (N'assetdashboard', N'False')
GO

-- The web console's single rows, which its pages read as Rows[0]: the login page's settings
-- (weblogin; the built-in admin may sign in, as under Mono there is no Windows sign-in, and the
-- header and footer heights are the ones the login page's layout is made for) and the helpdesk
-- setup (htblSystemSettings, its columns' defaults).
INSERT INTO [dbo].[weblogin] ([id], [showbanner], [adminlogin], [banner], [ForceHttps], [loginheaderheight], [loginfooterheight],
    [showloginheader], [showloginfooter], [showloginmessage], [loginmessageposition])
VALUES (1, N'False', 1, N'', 0, 60, 40, 0, 0, 0, N'1')
GO

INSERT INTO [dbo].[htblSystemSettings] DEFAULT VALUES
GO

-- The helpdesk's look (look 1, the one a session without its own look shows): the standard
-- header, no custom colours or font.
INSERT INTO [dbo].[look] DEFAULT VALUES
GO

-- The assets' 20 custom fields (Custom1 ... Custom20 of tblAssetCustom), unnamed and of type 0
-- (text) until they are set up under Configuration, Asset Pages; the asset list has a column for each.
INSERT INTO [dbo].[Tsyscustomnames] ([Customname], [Type])
VALUES (N'Custom1', 0), (N'Custom2', 0), (N'Custom3', 0), (N'Custom4', 0), (N'Custom5', 0),
       (N'Custom6', 0), (N'Custom7', 0), (N'Custom8', 0), (N'Custom9', 0), (N'Custom10', 0),
       (N'Custom11', 0), (N'Custom12', 0), (N'Custom13', 0), (N'Custom14', 0), (N'Custom15', 0),
       (N'Custom16', 0), (N'Custom17', 0), (N'Custom18', 0), (N'Custom19', 0), (N'Custom20', 0)
GO

-- The notification categories the notifications refer to by id: -1, the system category, which
-- is always shown and cannot be switched off (the notification options page shows it on its
-- own), and 0, the category a notification of an unknown category falls back to (PrivacyManager).
SET IDENTITY_INSERT [dbo].[NotificationCategories] ON
INSERT INTO [dbo].[NotificationCategories] ([Id], [CategoryName], [IsSelected])
VALUES (-1, N'System', 1),
       (0, N'General', 1)
SET IDENTITY_INSERT [dbo].[NotificationCategories] OFF
GO

-- The asset's scan times page (AssetScanTime.aspx, @assetid): each kind of scan with its wait
-- days, last scan and scan time, as web50lastscancomp gives them.
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'web50scantime', N'SELECT TsysWaittime.CFGname, TsysWaittime.Waitdays, TsysLastscan.Lasttime, TsysLastscan.Scantime FROM TsysWaittime LEFT OUTER JOIN TsysLastscan ON TsysLastscan.CFGcode = TsysWaittime.CFGCode AND TsysLastscan.AssetID = @assetid ORDER BY TsysWaittime.CFGname')
GO

-- Dashboard widgets and tabs. The widgets to put on a dashboard tab (tsysWebControls, read by
-- LS.WS.Dashboard and WidgetHandler.ashx): the Widgets/* pages with their titles and icons, the
-- part of the product they belong to (Category: 1 assets, 2 helpdesk, LS.Enums.WidgetCategory)
-- and whether they have a settings panel (CanEdit). The default dashboard: one shared tab
-- (GlobalTabs) of the assets dashboard (Default.aspx) in layout 1, with the scan status, asset,
-- OS, model, report and event widgets in its three columns.
SET IDENTITY_INSERT [dbo].[tsysWebControls] ON
INSERT INTO [dbo].[tsysWebControls] ([ControlID], [ControlName], [Path], [Icon], [Category], [CanEdit])
VALUES (1, N'Scan Status', N'Widgets/scanstatus.aspx', N'images/widgets/scanstatus.png', 1, 0),
       (2, N'Asset Overview', N'Widgets/assetoverview.aspx', N'images/widgets/assetoverview.png', 1, 0),
       (3, N'OS Overview', N'Widgets/OSOverview.aspx', N'images/widgets/osoverview.png', 1, 0),
       (4, N'Computer Models', N'Widgets/CompModel.aspx', N'images/widgets/compmodel.png', 1, 0),
       (5, N'All Reports', N'Widgets/AllReports.aspx', N'images/widgets/allreports.png', 1, 1),
       (6, N'Event Summary', N'Widgets/EventSummary.aspx', N'images/widgets/eventsummary.png', 1, 1),
       (7, N'Alert Reports', N'Widgets/DashBoard.aspx', N'images/widgets/dashboard.png', 1, 1),
       (8, N'Windows 10 Builds', N'Widgets/windows10os.aspx', N'images/widgets/windows10os.png', 1, 0),
       (9, N'Windows OS', N'Widgets/windowsos.aspx', N'images/widgets/windowsos.png', 1, 0),
       (10, N'Time Chart', N'Widgets/TimeChart.aspx', N'images/widgets/timechart.png', 1, 1),
       (11, N'Chart', N'Widgets/Chart.aspx', N'images/widgets/chart.png', 1, 1),
       (12, N'User Departments', N'Widgets/userdepartments.aspx', N'images/widgets/userdepartments.png', 1, 0),
       (13, N'Exchange: Top Mailboxes', N'Widgets/exchangefullestmailboxes.aspx', N'images/widgets/exchange.png', 1, 1),
       (14, N'vCenter Overview', N'Widgets/vCenterOverview.aspx', N'images/widgets/vcenter.png', 1, 1),
       (15, N'Citrix Overview', N'Widgets/CitrixOverview.aspx', N'images/widgets/citrix.png', 1, 1),
       (16, N'AWS Overview', N'Widgets/AwsOverview.aspx', N'images/widgets/aws.png', 1, 1),
       (17, N'SCCM Overview', N'Widgets/sccmoverview.aspx', N'images/widgets/sccm.png', 1, 0),
       (18, N'News', N'Widgets/RalvorixNews.aspx', N'images/widgets/news.png', 3, 0),
       (19, N'Follow Ups', N'Widgets/FollowUp.aspx', N'images/widgets/followup.png', 2, 1),
       (20, N'Helpdesk Report', N'Widgets/HelpdeskReport.aspx', N'images/widgets/helpdeskreport.png', 2, 1),
       (21, N'Monthly Tickets', N'Widgets/MonthlyTickets.aspx', N'images/widgets/monthlytickets.png', 2, 1),
       (22, N'New Ticket', N'Widgets/NewTicket.aspx', N'images/widgets/newticket.png', 2, 0),
       (23, N'Tasks', N'Widgets/Tasks.aspx', N'images/widgets/tasks.png', 2, 0),
       (24, N'Tickets', N'Widgets/tickets.aspx', N'images/widgets/tickets.png', 2, 1),
       (25, N'Unresolved Tickets', N'Widgets/Unresolved.aspx', N'images/widgets/unresolved.png', 2, 1),
       (26, N'Agent Tracker', N'Widgets/AgentTracker.aspx', N'images/widgets/agenttracker.png', 2, 1)
SET IDENTITY_INSERT [dbo].[tsysWebControls] OFF
GO

SET IDENTITY_INSERT [dbo].[tsysWebTabs] ON
INSERT INTO [dbo].[tsysWebTabs] ([TabID], [TabName], [UserID], [GlobalTabs], [Helpdesk], [Sortorder], [TemplateID])
VALUES (1, N'Dashboard', NULL, 1, 0, 1, 1)
SET IDENTITY_INSERT [dbo].[tsysWebTabs] OFF
GO

INSERT INTO [dbo].[tsysWebTabControls] ([TabID], [ControlID], [ColumnNr], [RowNr], [Settings])
VALUES (1, 1, 1, 1, N''), (1, 2, 1, 2, N''),
       (1, 3, 2, 1, N''), (1, 4, 2, 2, N''),
       (1, 5, 3, 1, N''), (1, 6, 3, 2, N'')
GO

-- Helpdesk seed rows, as the new ticket page, the helpdesk master and the ticket content setup
-- read them. The built-in agent: the helpdesk user of the built-in admin (user id 0, the id its
-- session carries; agent lists leave a user id of 0 out of the choices) and its agent, in the
-- helpdesk team. The ticket states: 1 closed and 2 open, the ids the service and the pages close
-- and open tickets with (locked), and one pending state. The priorities (2, the service's default,
-- is the helpdesk's default too), the sources (2 e-mail and 3 automatic, which the new ticket form
-- does not offer; 1 the web, the default) and the ticket types, which start open in the helpdesk
-- team with an optional description (1 required, 2 optional, 3 invisible).
SET IDENTITY_INSERT [dbo].[htblusers] ON
INSERT INTO [dbo].[htblusers] ([userid], [username], [userdomain], [name], [DisplayName])
VALUES (0, N'Unauthenticated', N'..', N'Admin', N'Admin')
SET IDENTITY_INSERT [dbo].[htblusers] OFF
GO

SET IDENTITY_INSERT [dbo].[htblteams] ON
INSERT INTO [dbo].[htblteams] ([teamid], [teamname], [color], [teamemail], [isuserteam], [isagentteam])
VALUES (1, N'Helpdesk', N'#1d72aa', 0, 0, 1)
SET IDENTITY_INSERT [dbo].[htblteams] OFF
GO

SET IDENTITY_INSERT [dbo].[htblagents] ON
INSERT INTO [dbo].[htblagents] ([agentid], [userid], [active], [footer])
VALUES (1, 0, 1, N'')
SET IDENTITY_INSERT [dbo].[htblagents] OFF
INSERT INTO [dbo].[htblagentteam] ([agentid], [teamid]) VALUES (1, 1)
GO

SET IDENTITY_INSERT [dbo].[htblticketstates] ON
INSERT INTO [dbo].[htblticketstates] ([ticketstateid], [statename], [color], [description], [active], [statuscode], [allowcustomeraccess],
    [duedatetype], [itilclocktype], [htmltype], [locked], [csstype], [defaultagentteamid], [defaultuserteamid], [order])
VALUES (1, N'Closed', N'#8cbb4e', N'The ticket is resolved', 1, 4, 1, 0, 3, 0, 1, N'cssclosed', 0, 0, 3),
       (2, N'Open', N'#c44440', N'The ticket waits for an agent', 1, 1, 1, 0, 1, 0, 1, N'cssactive', 0, 0, 1),
       (3, N'Pending', N'#f38533', N'The ticket waits for the user', 1, 2, 1, 0, 2, 0, 0, N'csspending', 0, 0, 2)
SET IDENTITY_INSERT [dbo].[htblticketstates] OFF
GO

INSERT INTO [dbo].[htblpriorities] ([priority], [name], [sortorder], [color], [active])
VALUES (1, N'Low', 1, N'#8cbb4e', 1),
       (2, N'Medium', 2, N'#f38533', 1),
       (3, N'High', 3, N'#c44440', 1)
GO

SET IDENTITY_INSERT [dbo].[htblsource] ON
INSERT INTO [dbo].[htblsource] ([sourceid], [name], [icon], [position], [hide])
VALUES (1, N'Web', N'web.png', 1, 0),
       (2, N'E-mail', N'mail.png', 2, 0),
       (3, N'Automatic', N'automatic.png', 3, 0),
       (4, N'Phone', N'phone.png', 4, 0)
SET IDENTITY_INSERT [dbo].[htblsource] OFF
GO

SET IDENTITY_INSERT [dbo].[htbltickettypes] ON
INSERT INTO [dbo].[htbltickettypes] ([tickettypeid], [typename], [icon], [initialdescription], [enabled], [position], [defaultstate], [defaultteam],
    [modifyagentteam], [modifyuserteam], [color])
VALUES (1, N'Incident', N'incident.png', N'2', 1, 1, 2, 1, 0, 0, N'#c44440'),
       (2, N'Request', N'request.png', N'2', 1, 2, 2, 1, 0, 0, N'#1d72aa'),
       (3, N'Question', N'question.png', N'2', 1, 3, 2, 1, 0, 0, N'#795892')
SET IDENTITY_INSERT [dbo].[htbltickettypes] OFF
GO

UPDATE [dbo].[htblSystemSettings] SET [defaultpriority] = 2, [defaultsourceid] = 1
GO

-- The agents' helpdesk settings (e-mails on ticket changes, keyboard shortcuts), which an agent's
-- session carries, and the calendar's event types.
INSERT INTO [dbo].[agentconfiguration] DEFAULT VALUES
GO

SET IDENTITY_INSERT [dbo].[htbleventtypes] ON
INSERT INTO [dbo].[htbleventtypes] ([eventtypeid], [name], [color])
VALUES (1, N'Appointment', N'#1d72aa'),
       (2, N'Maintenance', N'#f38533')
SET IDENTITY_INSERT [dbo].[htbleventtypes] OFF
GO
