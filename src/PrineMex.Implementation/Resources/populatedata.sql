-- Rows the service reads at start (resource "populatedata", run by SchemaUpgrader on an empty
-- database). The schema version is the one this service's upgrader stops at, so no upgrade
-- script runs after the database is created. firstrun is set so that the service runs its
-- first-run actions once (ServiceStart.InitFirstRunActions); updatecheck and showrolechanges
-- take the values the web console assumes when they are not set (LS.WS.MainMaster). Config is the
-- row's key, 'LSW', by which the asset pages' QR code dialogs read it.

INSERT INTO [dbo].[TsysConfig] ([Config], [Schemaversion], [LastUpdateCheck], [reportrefresh], [wolport], [default_language],
    [firstrun], [assetdashboard], [updatecheck], [mass_edit_info], [rename_workgroup_credential], [do_not_shrink_log_files],
    [showrolechanges], [use_file_encryption])
VALUES (N'LSW', 295, GETDATE(), 0, 0, 0, 1, 0, 1, 0, 0, 0, 0, 0)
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

-- The kinds of custom field the asset edit form shows (its Type codes: 0 text ... 9 time), which the asset pages
-- configuration offers for each field.
INSERT INTO [dbo].[Tsyscustomtypes] ([typeid], [typename])
VALUES (0, N'Textbox'), (1, N'Textarea'), (2, N'Date'), (3, N'Checkbox'), (4, N'Combobox'), (5, N'Radiobuttons'),
       (6, N'Hyperlink'), (7, N'Currency'), (8, N'Numeric'), (9, N'Time')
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
INSERT INTO [dbo].[htblusers] ([userid], [username], [userdomain], [name])
VALUES (0, N'Unauthenticated', N'..', N'Admin')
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

-- The stored queries of the asset pages, reports and menus (tsysDBobjects, run by name
-- through LS.DB.ExecuteObject), with the chassis types they name and the SQL Server licence types.

-- The chassis types of the SMBIOS system enclosure (tblSystemEnclosure.ChassisTypes holds the
-- number), by name for the asset pages and the asset group filters.
INSERT INTO [dbo].[tsysChassisTypes] ([Chassistype], [ChassisName])
VALUES (1, N'Other'), (2, N'Unknown'), (3, N'Desktop'), (4, N'Low Profile Desktop'), (5, N'Pizza Box'), (6, N'Mini Tower'),
       (7, N'Tower'), (8, N'Portable'), (9, N'Laptop'), (10, N'Notebook'), (11, N'Hand Held'), (12, N'Docking Station'),
       (13, N'All in One'), (14, N'Sub Notebook'), (15, N'Space-Saving'), (16, N'Lunch Box'), (17, N'Main System Chassis'),
       (18, N'Expansion Chassis'), (19, N'SubChassis'), (20, N'Bus Expansion Chassis'), (21, N'Peripheral Chassis'),
       (22, N'Storage Chassis'), (23, N'Rack Mount Chassis'), (24, N'Sealed-Case PC'), (25, N'Multi-system chassis'),
       (26, N'Compact PCI'), (27, N'Advanced TCA'), (28, N'Blade'), (29, N'Blade Enclosure'), (30, N'Tablet'),
       (31, N'Convertible'), (32, N'Detachable'), (33, N'IoT Gateway'), (34, N'Embedded PC'), (35, N'Mini PC'), (36, N'Stick PC')
GO

-- The licence types of SQL Server (software type 3), numbered as the licence compliance page
-- (Software/licenses/licensecalcSQL.aspx) shows them: per server, per processor, per core,
-- server with client access licences, and subscription by the month.
INSERT INTO [dbo].[tsysLicenseTypes] ([SoftwareType], [LicenseTypeID], [LicenseTypeName])
VALUES (3, 1, N'Per Server'), (3, 2, N'Per Processor'), (3, 3, N'Per Core'), (3, 4, N'Server + CAL'), (3, 5, N'Subscription')
GO

-- Stored queries of the asset pages. reportdet.aspx (@assetid): the asset with its custom
-- fields (web50oneasset) and its software (web50hwsoftware); its other sections run the
-- hardware queries below by the same names (web50hwos, web50hwsystem, web50hwchassis, ...:
-- object names compare without case), so those hold the columns reportdet.aspx reads too
-- (Chassisname, AdapterRam and capacities in MB, "free space" and "Total size" in MB, and the
-- adapters' "ip address", Mac, DHCP, Gateway and DNS).
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'web50oneasset', N'SELECT tblAssets.AssetID, tblAssets.AssetName AS Assetname, tblAssets.Description, tblAssets.Domain, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssetCustom.Serialnumber, NULL AS vendorlogo, tblAssets.Memory FROM tblAssets LEFT OUTER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssets.AssetID = @assetid'),
       (N'web50hwsoftware', N'SELECT u.SoftwareName AS Software, s.SoftwareVersion AS Version, u.SoftwarePublisher AS Publisher FROM jlo.Software s INNER JOIN Asset.SoftwareUni u ON u.SoftID = s.SoftID WHERE s.AssetID = @AssetID ORDER BY u.SoftwareName')
GO

-- The asset's hardware and Windows configuration, one stored query per category of
-- hardware.aspx and det.aspx: "Web50hw" + subdet (@AssetID), each over the table the scanning
-- service fills for it; lastchanged is when the row last changed. Web50hwSharePermissions gives
-- the permissions of the shares by share (Caption, Name, Path) for the shares category.
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'Web50hwBaseboard', N'SELECT Manufacturer, Product, SerialNumber, Version, HostingBoard, lastchanged FROM tblBaseboard WHERE AssetID = @AssetID'),
       (N'Web50hwBattery', N'SELECT Name, DeviceID, Chemistry, DesignCapacity, BatteryStatus, Availability, SmartBatteryVersion, lastchanged FROM tblBattery WHERE AssetID = @AssetID'),
       (N'Web50hwBios', N'SELECT Caption, Manufacturer, SMBIOSBIOSVersion, Version, SerialNumber, ReleaseDate, PrimaryBIOS, SMBIOSMajorVersion, SMBIOSMinorVersion, CurrentLanguage, lastchanged FROM tblbios WHERE AssetID = @AssetID'),
       (N'Web50hwBoot', N'SELECT Caption, BootDirectory, ConfigurationPath, ScratchDirectory, TempDirectory, lastchanged FROM tblbootconfiguration WHERE AssetID = @AssetID'),
       (N'Web50hwBus', N'SELECT DeviceID, BusNum, BusType, lastchanged FROM tblbus WHERE AssetID = @AssetID ORDER BY DeviceID'),
       (N'Web50hwCdrom', N'SELECT Caption, Drive, Manufacturer, Capabilities, SCSIBus, SCSILogicalUnit, SCSIPort, SCSITargetId, lastchanged FROM tblCDROMdrive WHERE AssetID = @AssetID ORDER BY Drive'),
       (N'Web50hwChassis', N'SELECT ISNULL(tsysChassisTypes.ChassisName, tblSystemEnclosure.ChassisTypes) AS Chassisname, tblSystemEnclosure.Manufacturer, tblSystemEnclosure.SerialNumber, tblSystemEnclosure.SMBIOSAssetTag AS [Asset tag], tblSystemEnclosure.Version, tblSystemEnclosure.LockPresent, tblSystemEnclosure.SecurityStatus, tblSystemEnclosure.lastchanged FROM tblSystemEnclosure LEFT OUTER JOIN tsysChassisTypes ON CAST(tsysChassisTypes.Chassistype AS nvarchar(10)) = tblSystemEnclosure.ChassisTypes WHERE tblSystemEnclosure.AssetID = @AssetID'),
       (N'Web50hwCom', N'SELECT Caption, lastchanged FROM tblCOMApplication WHERE AssetID = @AssetID ORDER BY Caption'),
       (N'Web50hwDesktop', N'SELECT Name, Wallpaper, WallpaperStretched, WallpaperTiled, Pattern, ScreenSaverActive, ScreenSaverExecutable, ScreenSaverSecure, ScreenSaverTimeout, BorderWidth, CoolSwitch, CursorBlinkRate, DragFullWindows, GridGranularity, IconSpacing, IconTitleFaceName, IconTitleSize, IconTitleWrap, lastchanged FROM tblDesktop WHERE AssetID = @AssetID ORDER BY Name'),
       (N'Web50hwDesktopmonitor', N'SELECT Caption, MonitorManufacturer, ScreenWidth, ScreenHeight, PixelsPerXLogicalInch, PixelsPerYLogicalInch, DeviceID, Availability, lastchanged FROM tblDesktopMonitor WHERE AssetID = @AssetID'),
       (N'Web50hwDiskpartition', N'SELECT DiskIndex, [Index], Type, Size / 1048576 AS [Size (MB)], Bootable, BootPartition, PrimaryPartition, BlockSize, NumberOfBlocks, StartingOffset, lastchanged FROM tblDiskPartition WHERE AssetID = @AssetID ORDER BY DiskIndex, [Index]'),
       (N'Web50hwDisplayDetail', N'SELECT Caption, PelsWidth, PelsHeight, BitsPerPel, DisplayFrequency, DriverVersion, LogPixels, SpecificationVersion, DisplayFlags, lastchanged FROM tblDisplayConfiguration WHERE AssetID = @AssetID'),
       (N'Web50hwDisplaycontroller', N'SELECT Caption, HorizontalResolution, VerticalResolution, BitsPerPixel, RefreshRate, ColorPlanes, DeviceEntriesInAColorTable, DeviceSpecificPens, VideoMode, lastchanged FROM tblDisplayControllerConfiguration WHERE AssetID = @AssetID'),
       (N'Web50hwDrives', N'SELECT Caption AS name, Description AS description, FileSystem, Freespace / 1048576 AS [free space], Size / 1048576 AS [Total size], Volumeserialnumber AS serial, Volumename, DriveType, Compressed, lastchanged FROM tblDiskdrives WHERE AssetID = @AssetID ORDER BY Caption'),
       (N'Web50hwFile', N'SELECT FilePathFull AS [File], Found, FileVersion, CompanyName, Filesize, CreationDate, LastAccessed, LastModified, lastchanged FROM tblFileVersions WHERE AssetID = @AssetID ORDER BY FilePathFull'),
       (N'Web50hwFloppy', N'SELECT Name, Model, Manufacturer, InterfaceType, Size / 1048576 AS [Size (MB)], Partitions, Status, SerialNumber, FirmwareRevision, bytespersector, Sectorspertrack, Totalcylinders, Totalheads, Totalsectors, Totaltracks, TracksperCylinder, lastchanged FROM tblFloppy WHERE AssetID = @AssetID ORDER BY Name'),
       (N'Web50hwIDE', N'SELECT Caption, Manufacturer, ProtocolSupported, lastchanged FROM tblIDEController WHERE AssetID = @AssetID'),
       (N'Web50hwInfrared', N'SELECT Caption, Manufacturer, DeviceID, Availability, ProtocolSupported, ConfigManagerErrorCode, ConfigManagerUserConfig, lastchanged FROM tblInfraredDevice WHERE AssetID = @AssetID'),
       (N'Web50hwKeyboard', N'SELECT Layout, NumberOfFunctionKeys, ConfigManagerErrorCode, ConfigManagerUserConfig, lastchanged FROM tblKeyboard WHERE AssetID = @AssetID'),
       (N'Web50hwMemory', N'SELECT DeviceLocator, Capacity / 1048576 AS [Capacity (MB)], Speed, TypeDetail, MemoryType, FormFactor, DataWidth, TotalWidth, Manufacturer, PartNumber, SerialNumber, SKU, ConfiguredClockSpeed, ConfiguredVoltage, lastchanged FROM tblPhysicalMemory WHERE AssetID = @AssetID ORDER BY DeviceLocator'),
       (N'Web50hwMemoryArray', N'SELECT Location, CAST(MaxCapacity / 1024 AS bigint) AS [MaxCapacity (MB)], MemoryDevices, MemoryErrorCorrection, [Use], Tag, lastchanged FROM tblPhysicalMemoryArray WHERE AssetID = @AssetID'),
       (N'Web50hwModem', N'SELECT Caption, ProviderName, DeviceType, AttachedTo, CountrySelected, MaxBaudRateToPhone, MaxBaudRateToSerialPort, lastchanged FROM tblPOTSModem WHERE AssetID = @AssetID'),
       (N'Web50hwNetworkDetail', N'SELECT Description, IPAddress AS [ip address], IPSubnet, MACaddress AS Mac, DefaultIPGateway AS Gateway, DHCPenabled AS DHCP, DHCPserver, DNSHostname, DNSDomain, DNSServerSearchOrder AS DNS, DNSDomainSuffixSearchOrder, WINSPrimaryserver, WINSSecondaryserver, IPEnabled, ServiceName, TcpipNetbiosOptions, lastchanged FROM tblNetwork WHERE AssetID = @AssetID ORDER BY Description'),
       (N'Web50hwOS', N'SELECT Caption, Version, BuildType, ServicePackMajorVersion, ServicePackMinorVersion, OSLanguage, Countrycode, Codeset, Currenttimezone, InstallDate, Organization, RegisteredUser, SerialNumber, PlusProductID, PlusVersionNumber, SystemDevice, SystemDrive, WindowsDirectory, TotalVisibleMemorySize, TotalVirtualMemorysize, SizeStoredInPagingFiles, MaxProcessMemorySize, NumberOfLicensedUsers, ProductType, Suitemask, EncryptionLevel, LargeSystemCache, ForegroundApplicationBoost, Debug, DataExecutionPrevention_Available, DataExecutionPrevention_32BitApplications, DataExecutionPrevention_Drivers, DataExecutionPrevention_Supportpolicy, lastchanged FROM tblOperatingsystem WHERE AssetID = @AssetID'),
       (N'Web50hwOnboard', N'SELECT Description, DeviceType, Enabled, Tag, lastchanged FROM tblOnBoardDevice WHERE AssetID = @AssetID'),
       (N'Web50hwParallelport', N'SELECT Availability, ProtocolSupported, OSAutoDiscovered, PowerManagementSupported, ConfigManagerErrorCode, ConfigManagerUserConfig, lastchanged FROM tblParallelPort WHERE AssetID = @AssetID'),
       (N'Web50hwPcmcia', N'SELECT Caption, Manufacturer, ProtocolSupported, ConfigManagerErrorCode, ConfigManagerUserConfig, lastchanged FROM tblPCMCIAController WHERE AssetID = @AssetID'),
       (N'Web50hwPerformanceinfo', N'SELECT WinSPRLevel, CPUScore, MemoryScore, GraphicsScore, D3DScore, DiskScore, TimeTaken, WinSATAssessmentState, lastchanged FROM tblWinSAT WHERE AssetID = @AssetID'),
       (N'Web50hwPointing', N'SELECT Caption, Manufacturer, DeviceInterface, PointingType, NumberOfButtons, Handedness, DoubleSpeedThreshold, QuadSpeedThreshold, lastchanged FROM tblPointingDevice WHERE AssetID = @AssetID'),
       (N'Web50hwPortableBattery', N'SELECT Name, Manufacturer, DeviceID, Location, Chemistry, DesignCapacity, DesignVoltage, CapacityMultiplier, MaxBatteryError, SmartBatteryVersion, ManufactureDate, lastchanged FROM tblPortableBattery WHERE AssetID = @AssetID'),
       (N'Web50hwPortconnector', N'SELECT ExternalReferenceDesignator, InternalReferenceDesignator, ConnectorType, PortType, lastchanged FROM tblPortConnector WHERE AssetID = @AssetID ORDER BY ExternalReferenceDesignator'),
       (N'Web50hwPrinters', N'SELECT Caption, Portname, Location, Sharename, Comment, Status, Local, Network, Printprocessor, Printjobdatatype, Horizontalresolution, verticalresolution, EnableBIDI, Capabilitydescriptions, lastchanged FROM tblPrinters WHERE AssetID = @AssetID ORDER BY Caption'),
       (N'Web50hwProcessor', N'SELECT Name, Caption, Manufacturer, DeviceID, SocketDesignation, MaxClockSpeed, ExtClock, NumberOfCores, NumberOfLogicalProcessors, AddressWidth, DataWidth, Architecture, Family, L2CacheSize, L2CacheSpeed, Level, ProcessorId, ProcessorType, Revision, Stepping, Version, Availability, CpuStatus, UpgradeMethod, VoltageCaps, lastchanged FROM tblProcessor WHERE AssetID = @AssetID ORDER BY DeviceID'),
       (N'Web50hwRecovery', N'SELECT AutoReboot, DebugInfoType, DebugFilePath, MiniDumpDirectory, KernelDumpOnly, OverwriteExistingDebugFile, SendAdminAlert, WriteDebugInfo, WriteToSystemLog, lastchanged FROM tblOSRecoveryConfiguration WHERE AssetID = @AssetID'),
       (N'Web50hwRegistry', N'SELECT Regkey, Valuename, Value, lastchanged FROM tblregistry WHERE AssetID = @AssetID ORDER BY Regkey, Valuename'),
       (N'Web50hwScsi', N'SELECT Caption, Manufacturer, ProtocolSupported, Availability, lastchanged FROM tblSCSIController WHERE AssetID = @AssetID'),
       (N'Web50hwSerialport', N'SELECT DeviceID, MaxBaudRate, ProviderType, Binary, Availability, MaximumInputBufferSize, MaximumOutputBufferSize, OSAutoDiscovered, lastchanged FROM tblSerialPort WHERE AssetID = @AssetID ORDER BY DeviceID'),
       (N'Web50hwSound', N'SELECT Caption, Manufacturer, lastchanged FROM tblSoundDevice WHERE AssetID = @AssetID'),
       (N'Web50hwSystem', N'SELECT Manufacturer, Model, SystemType, Domainrole, PartOfDomain, NumberOfProcessors, NumberOfLogicalProcessors, TotalPhysicalMemory / 1048576 AS [Total physical memory (MB)], CurrentTimeZone, DaylightInEffect, EnableDaylightSavingsTime, Roles, BootROMSupported, ChassisBootupState, PowerState, PowerSupplyState, ThermalState, WakeUpType, AdminPasswordStatus, KeyboardPasswordStatus, PowerOnPasswordStatus, FrontPanelResetStatus, AutomaticResetBootOption, AutomaticResetCapability, BootOptionOnLimit, BootOptionOnWatchDog, InfraredSupported, NetworkServerModeEnabled, PauseAfterReset, ResetCapability, ResetCount, ResetLimit, SystemStartupDelay, SystemStartupSetting, lastchanged FROM tblComputersystem WHERE AssetID = @AssetID'),
       (N'Web50hwSystemProduct', N'SELECT IdentifyingNumber, UUID, Version, lastchanged FROM tblComputerSystemProduct WHERE AssetID = @AssetID'),
       (N'Web50hwTape', N'SELECT Caption, Manufacturer, DeviceID, MediaType, Capabilities, Compression, DefaultBlockSize, MinBlockSize, MaxBlockSize, MaxMediaSize, MaxPartitionCount, NeedsCleaning, NumberOfMediaSupported, Padding, Availability, lastchanged FROM tblTapeDrive WHERE AssetID = @AssetID'),
       (N'Web50hwUSBDevices', N'SELECT Name, Manufacturer, DeviceID, lastchanged FROM tblUSBDevices WHERE AssetID = @AssetID ORDER BY Name'),
       (N'Web50hwUsb', N'SELECT Caption, Manufacturer, ProtocolSupported, lastchanged FROM tblUSBController WHERE AssetID = @AssetID'),
       (N'Web50hwVideo', N'SELECT Caption, AdapterCompatibility, CAST(AdapterRAM AS bigint) / 1048576 AS AdapterRam, DriverVersion, VideoModeDescription, CurrentHorizontalResolution, CurrentVerticalResolution, CurrentBitsPerPixel, CurrentNumberOfColors, CurrentRefreshRate, MinRefreshRate, MaxRefreshRate, CurrentScanMode, VideoArchitecture, VideoMemoryType, DeviceID, Availability, lastchanged FROM tblVideoController WHERE AssetID = @AssetID'),
       (N'Web50hwVolume', N'SELECT Name, DriveLetter, Label, FileSystem, CAST(Capacity / 1048576 AS bigint) AS [Capacity (MB)], FreeSpace / 1048576 AS [Free space (MB)], DriveType, BlockSize, Automount, Compressed, DirtyBitSet, IndexingEnabled, PageFilePresent, SupportsDiskQuotas, SupportsFileBasedCompression, ErrorDescription, DeviceID, lastchanged FROM tblVolume WHERE AssetID = @AssetID ORDER BY Name'),
       (N'Web50hwactivex', N'SELECT Control, Codebase, INF, OSD, lastchanged FROM tblIEActiveX WHERE AssetID = @AssetID ORDER BY Control'),
       (N'Web50hwautorun', N'SELECT tblAutorunUni.Caption, tblAutorunUni.Command, tblautorunloc.Location, tblAutorun.lastchanged FROM tblAutorun INNER JOIN tblAutorunUni ON tblAutorunUni.AutorunUNI = tblAutorun.AutorunUNI LEFT OUTER JOIN tblautorunloc ON tblautorunloc.LocationID = tblAutorun.LocationID WHERE tblAutorun.AssetID = @AssetID ORDER BY tblAutorunUni.Caption'),
       (N'Web50hwbars', N'SELECT Control, lastchanged FROM tblIEBars WHERE AssetID = @AssetID ORDER BY Control'),
       (N'Web50hwbho', N'SELECT Control, lastchanged FROM tblIEBHO WHERE AssetID = @AssetID ORDER BY Control'),
       (N'Web50hwcodecs', N'SELECT FileName, Caption, Description, Manufacturer, Version, FileSize, FileType, Extension, [Group], Drive, InstallDate, Status, Archive, Compressed, Encrypted, Hidden, System, lastchanged FROM tblCodecFile WHERE AssetID = @AssetID ORDER BY FileName'),
       (N'Web50hwcomponentcategory', N'SELECT caption AS Caption, categoryID AS CategoryID, lastchanged FROM tblComponentCategory WHERE AssetID = @AssetID ORDER BY caption'),
       (N'Web50hwdcom', N'SELECT Caption, AppID, lastchanged FROM tblDCOMapplication WHERE AssetID = @AssetID ORDER BY Caption'),
       (N'Web50hwencryptablevolumes', N'SELECT DriveLetter, CASE ProtectionStatus WHEN N''0'' THEN N''Off'' WHEN N''1'' THEN N''On'' ELSE N''Unknown'' END AS Protection, lastchanged FROM tblEncryptableVolume WHERE AssetID = @AssetID ORDER BY DriveLetter'),
       (N'Web50hwenvironment', N'SELECT Name, VariableValue AS Value, UserName, SystemVariable, lastchanged FROM tblEnvironment WHERE AssetID = @AssetID ORDER BY Name'),
       (N'Web50hwgroups', N'SELECT tblGroupUni.Name, tblGroupUni.sid AS SID, tblGroups.lastchanged FROM tblGroups INNER JOIN tblGroupUni ON tblGroupUni.GroupID = tblGroups.GroupID WHERE tblGroups.AssetID = @AssetID ORDER BY tblGroupUni.Name'),
       (N'Web50hwieextensions', N'SELECT Control, Buttontext, Menutext, [Exec], CLSID, lastchanged FROM tblIEExtensions WHERE AssetID = @AssetID ORDER BY Control'),
       (N'Web50hwlogoninfo', N'SELECT Domain, Username, logontime AS [Logon time] FROM tblCPlogoninfo WHERE AssetID = @AssetID ORDER BY logontime DESC'),
       (N'Web50hwmappeddrives', N'SELECT Driveletter, RemotePath, Username, lastchanged FROM tblmappeddrives WHERE AssetID = @AssetID ORDER BY Username, Driveletter'),
       (N'Web50hwnetworkclient', N'SELECT Caption, Name, Manufacturer, lastchanged FROM tblNetworkClient WHERE AssetID = @AssetID'),
       (N'Web50hwpagefile', N'SELECT Caption, Path, FileSize, InitialSize, MaximumSize, CreationDate, InstallDate, Archive, Hidden, Readable, System, Writeable, lastchanged FROM tblPageFile WHERE AssetID = @AssetID'),
       (N'Web50hwprocesses', N'SELECT Caption, ExecutablePath, Threadcount, Priority, lastchanged FROM tblProcesses WHERE AssetID = @AssetID ORDER BY Caption'),
       (N'Web50hwquickfix', N'SELECT tblQuickFixEngineeringuni.HotFixID, tblQuickFixEngineeringuni.Description, tblQuickFixEngineeringuni.FixComments, tblQuickFixEngineeringuni.ServicePackInEffect, tblQuickFixEngineeringInstalledBy.installedby AS InstalledBy, tblQuickFixEngineering.InstalledOn, tblQuickFixEngineering.lastchanged FROM tblQuickFixEngineering INNER JOIN tblQuickFixEngineeringuni ON tblQuickFixEngineeringuni.QFEID = tblQuickFixEngineering.QFEID LEFT OUTER JOIN tblQuickFixEngineeringInstalledBy ON tblQuickFixEngineeringInstalledBy.installedbyID = tblQuickFixEngineering.InstalledbyID WHERE tblQuickFixEngineering.AssetID = @AssetID ORDER BY tblQuickFixEngineeringuni.HotFixID'),
       (N'Web50hwrecoverykeys', N'SELECT tblADComputers.Ou AS OU, BitLockerRecoveryKey.RecoveryKey FROM BitLockerRecoveryKey INNER JOIN tblADComputers ON tblADComputers.AdObjectId = BitLockerRecoveryKey.AdObjectId WHERE tblADComputers.AssetId = @AssetID ORDER BY BitLockerRecoveryKey.BitLockerRecoveryKeyId'),
       (N'Web50hwservices', N'SELECT tblservicesuni.Caption, tblservicesuni.Name, CASE tblServices.StateID WHEN 1 THEN N''Stopped'' WHEN 2 THEN N''Start Pending'' WHEN 3 THEN N''Stop Pending'' WHEN 4 THEN N''Running'' WHEN 5 THEN N''Continue Pending'' WHEN 6 THEN N''Pause Pending'' WHEN 7 THEN N''Paused'' ELSE N''Unknown'' END AS State, CASE tblServices.StartID WHEN 1 THEN N''Boot'' WHEN 2 THEN N''System'' WHEN 3 THEN N''Auto'' WHEN 4 THEN N''Manual'' WHEN 5 THEN N''Disabled'' ELSE N''Unknown'' END AS Startmode, tblServices.Started, tblservicesuni.startname AS Startname, tblservicesuni.Pathname, tblServices.AcceptPause, tblServices.AcceptStop, tblServices.DesktopInteract, tblServices.lastchanged FROM tblServices INNER JOIN tblservicesuni ON tblservicesuni.ServiceuniqueID = tblServices.ServiceuniqueID WHERE tblServices.AssetID = @AssetID ORDER BY tblservicesuni.Caption'),
       (N'Web50hwshares', N'SELECT tblSharesUni.Caption, tblSharesUni.Name, tblSharesUni.Path, tblSharesUni.Type, tblShares.lastchanged FROM tblShares INNER JOIN tblSharesUni ON tblSharesUni.ShareUniqueID = tblShares.ShareUniqueID WHERE tblShares.AssetId = @AssetID ORDER BY tblSharesUni.Name'),
       (N'Web50hwSharePermissions', N'SELECT tblSharesUni.Caption, tblSharesUni.Name, tblSharesUni.Path, tblSharePermissions.Trustee AS [User], tblSharePermissions.ReadAccess AS [Read], tblSharePermissions.WriteAccess AS [Write], tblSharePermissions.FullAccess AS [Full access], CAST(CASE WHEN tblSharePermissions.DenyAccess = 1 THEN 1 ELSE 0 END AS bit) AS [Deny], tblSharePermissions.lastchanged FROM tblSharePermissions INNER JOIN tblShares ON tblShares.ShareID = tblSharePermissions.ShareID INNER JOIN tblSharesUni ON tblSharesUni.ShareUniqueID = tblShares.ShareUniqueID WHERE tblShares.AssetId = @AssetID ORDER BY tblSharesUni.Name, tblSharePermissions.Trustee'),
       (N'Web50hwtpm', N'SELECT ManufacturerId, ManufacturerVersion, ManufacturerVersionInfo, SpecVersion, PhysicalPresenceVersionInfo, IsActivated_InitialValue AS Activated, IsEnabled_InitialValue AS Enabled, IsOwned_InitialValue AS Owned, lastchanged FROM tblTpm WHERE AssetID = @AssetID'),
       (N'Web50hwuseringroups', N'SELECT Groupname, Domainname, Username, Accounttype, Admingroup, lastchanged FROM tblUsersInGroup WHERE AssetID = @AssetID ORDER BY Groupname, Domainname, Username'),
       (N'Web50hwusers', N'SELECT Name, Fullname, Disabled, Lockout, Accounttype, Status, PasswordChangeable, PasswordExpires, PasswordRequired, SID, lastchanged FROM tblUsers WHERE AssetID = @AssetID ORDER BY Name')
GO

-- The Apple Mac hardware page (hardwaremac.aspx): "Web50hwmac" + subdet (@assetid), each over
-- the table the Mac scan fills.
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'Web50hwmacMacOS', N'SELECT SystemVersion, KernelVersion, BootVolume, BootMode, ComputerName, UserName, SecureVirtualMemory, SixtyFourBitKernelAndExts, LastChanged FROM tblMacOSInfo WHERE AssetId = @assetid'),
       (N'Web50hwmacSystem', N'SELECT MachineName, MachineModel, CPUType, CPUSpeed, NrOfCPUs, L2CachePerCPU, Memory, BusSpeed, BootROMVersion, SMCVersionSystem, SerialNumber, PlatformUUID, Packages, lastchanged FROM tblMacHwOverview WHERE AssetID = @assetid'),
       (N'Web50hwmacModem', N'SELECT Model, InterfaceType, Modulation, HwVersion, DriverInfo, CountryInfo, lastchanged FROM tblMacModems WHERE AssetID = @assetid'),
       (N'Web50hwmacDisplay', N'SELECT Name, DisplayType, Resolution, Depth, Main, Mirror, Online, BuiltIn, CoreImage, QuartzExtreme, DeviceType, lastchanged FROM tblMacDisplays WHERE AssetID = @assetid ORDER BY Name'),
       (N'Web50hwmacNetwork', N'SELECT Name, Type, Hardware, BSDDeviceName, Mac, Ipv4, Ipv4Mask, Gateway, Ipv6, Ipv6Prefix, ServiceOrder, lastchanged FROM tblMacNetwork WHERE AssetID = @assetid ORDER BY ServiceOrder, Name'),
       (N'Web50hwmacDiskpartition', N'SELECT filesystem AS Filesystem, mountedon AS [Mounted on], size AS Size, used AS Used, available AS Available, percentage AS Percentage, lastchanged FROM tblmacpartitions WHERE AssetID = @assetid ORDER BY mountedon'),
       (N'Web50hwmacCdrom', N'SELECT Name, Firmware, Interconnect, Cache, BurnSupport, BurnUnderrunProtection, CDWrite, DVDWrite, ReadDVD, Media, WriteStrategies, lastchanged FROM tblMacDiscBurning WHERE AssetID = @assetid'),
       (N'Web50hwmacFirewire', N'SELECT Name, MaxSpeed, lastchanged FROM tblMacFireWires WHERE AssetID = @assetid'),
       (N'Web50hwmacMemorydevices', N'SELECT Name, Size, Type, Speed, Status, lastchanged FROM tblMacMemory WHERE AssetID = @assetid ORDER BY Name'),
       (N'Web50hwmacNetworkVolumes', N'SELECT Name, Type, MountPoint, MountedFrom, AutoMounted, lastchanged FROM tblMacNetworkVolumes WHERE AssetID = @assetid ORDER BY Name')
GO

-- The Linux and Citrix host hardware page (hardwarelinux.aspx): "Web50hwlinux" + subdet
-- (@AssetID, and @hostId, the Citrix host of the asset or 0) over the tables the Linux scan
-- fills (its SMBIOS structures under dmidecode's field names), and the Citrix host's own
-- details (host, PCI devices, CPUs, crash dumps, patches); the extra information of a Citrix
-- host or guest by type (@infoTypeId), key and value.
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'Web50hwlinuxSystem', N'SELECT OperatingSystem, OSRelease, KernelName, KernelRelease, KernelVersion, MachineHardwareName, HardwarePlatform, ProcessorType, NetworkNodeHostname, Manufacturer, Serial, lastchanged FROM tblLinuxSystem WHERE AssetID = @AssetID'),
       (N'Web50hwlinuxProcessor', N'SELECT [Socket Designation], [Type], Family, Manufacturer, ID, Signature, Version, Voltage, [External Clock], [Max Speed], [Current Speed], [Status], Upgrade, [Core Count], [Core Enabled], [Thread Count], [Serial Number], [Asset Tag], [Part Number], Characteristics, lastchanged FROM tblLinuxProcessors WHERE AssetID = @AssetID'),
       (N'Web50hwlinuxMemorydevices', N'SELECT Locator, [Bank Locator], Size, [Type], [Type Detail], Speed, [Configured Memory Speed], [Form Factor], [Total Width], [Data Width], Rank, Manufacturer, [Serial Number], [Asset Tag], [Part Number], lastchanged FROM tblLinuxMemoryDevices WHERE AssetID = @AssetID'),
       (N'Web50hwlinuxMemorycontroller', N'SELECT [Error Detecting Method], [Error Correcting Capabilities], [Supported Interleave], [Current Interleave], [Maximum Memory Module Size], [Maximum Total Memory Size], [Supported Speeds], [Supported Memory Types], [Memory Module Voltage], [Associated Memory Slots], lastchanged FROM tblLinuxMemoryController WHERE AssetID = @AssetID'),
       (N'Web50hwlinuxMemorymodules', N'SELECT [Socket Designation], [Bank Connections], [Current Speed], [Type], [Installed Size], [Enabled Size], [Error Status], lastchanged FROM tblLinuxMemoryModules WHERE AssetID = @AssetID'),
       (N'Web50hwlinuxBios', N'SELECT Vendor, Version, [Release Date], Address, [Runtime Size], [ROM Size], Characteristics, [BIOS Revision], [Firmware Revision], lastchanged FROM tblLinuxBios WHERE AssetID = @AssetID'),
       (N'Web50hwlinuxBaseboard', N'SELECT Manufacturer, [Product Name], Version, [Serial Number], [Asset Tag], Features, [Location In Chassis], [Type], lastchanged FROM tblLinuxBaseBoard WHERE AssetID = @AssetID'),
       (N'Web50hwlinuxEnclosure', N'SELECT Manufacturer, [Type], [Lock], Version, [Serial Number], [Asset Tag], [Boot-up State], [Power Supply State], [Thermal State], [Security Status], [OEM Information], Height, [Number Of Power Cords], [SKU Number], lastchanged FROM tblLinuxEnclosure WHERE AssetID = @AssetID'),
       (N'Web50hwlinuxSound', N'SELECT Card, Vendor, Parent, lastchanged FROM tblLinuxSoundCards WHERE AssetID = @AssetID'),
       (N'Web50hwlinuxpcicards', N'SELECT Name, Manufacturer, Type, DeviceID, SubsystemName, SubsystemManufacturer, lastchanged FROM tblLinuxPciCards WHERE AssetID = @AssetID ORDER BY DeviceID'),
       (N'Web50hwlinuxVideo', N'SELECT Name, Manufacturer, Type, DeviceID, SubsystemName, SubsystemManufacturer, lastchanged FROM tblLinuxGraphicsCards WHERE AssetID = @AssetID'),
       (N'Web50hwlinuxNetwork', N'SELECT Name, Ipv4, Subnetmask, Broadcast, Gateway, Mac, LinkEncap, Scope, lastchanged FROM tblLinuxNetworkDetection WHERE AssetID = @AssetID ORDER BY Name'),
       (N'Web50hwlinuxDiskpartition', N'SELECT Filesystem, MountedOn AS [Mounted on], Size, Used, Available, Percentage, lastchanged FROM tblLinuxHardDisks WHERE AssetID = @AssetID ORDER BY MountedOn'),
       (N'Web50hwlinuxVolumes', N'SELECT Path, Label, Type, Size, MountPoint, Mounted, lastchanged FROM tblLinuxVolumes WHERE AssetID = @AssetID ORDER BY Path'),
       (N'Web50hwlinuxCdrom', N'SELECT Product, Vendor, Bus, Path, Mount, lastchanged FROM tblLinuxOpticalDrives WHERE AssetID = @AssetID'),
       (N'Web50hwlinuxHost', N'SELECT Name, Hostname, Description, Address, Edition, Enabled, IsMaster, Live, MemoryTotal, MemoryFree, MemoryOverhead, PowerOnMode, SchedulerPolicy, ExternalAuthenticationType, ExternalAuthenticationServiceName, SslLegacy, Tags, LastUpdated FROM _CitrixHosts WHERE HostId = @hostId'),
       (N'Web50hwlinuxPCIs', N'SELECT device_name AS Device, class_name AS Class, vendor_name AS Vendor, subsystem_device_name AS [Subsystem device], subsystem_vendor_name AS [Subsystem vendor] FROM citrix_pcis WHERE host_id = @hostId ORDER BY class_name, device_name'),
       (N'Web50hwlinuxPhysicalCPUs', N'SELECT ModelName, Vendor, Speed, NumberOfCpus, Family, Model, Stepping, Flags, Features FROM CitrixHostPhysicalCpu WHERE HostId = @hostId'),
       (N'Web50hwlinuxCrashDumps', N'SELECT [Timestamp], Size FROM Citrix_HostCrashDump WHERE Host_id = @hostId ORDER BY [Timestamp] DESC'),
       (N'Web50hwlinuxPatches', N'SELECT Name, Description, Version, Size, Applied FROM CitrixHostPatch WHERE HostId = @hostId ORDER BY Name'),
       (N'Web50configcitrixhostExtraInfo', N'SELECT [Key], Value FROM Citrix_ExtraInfo WHERE Host_id = @hostId AND Info_type_id = @infoTypeId ORDER BY [Key]'),
       (N'Web50configcitrixguestExtraInfo', N'SELECT infoKey AS [Key], infoValue AS Value FROM tsysCitrixGuestExtra WHERE guestId = @guestId AND infoTypeId = @infoTypeId ORDER BY infoKey')
GO

-- The asset reports of the menus, widgets and asset pages (Report/report.aspx?det=..., values of
-- the query string that start with "@" are the parameters): assets in use (state 1) by location,
-- type, state, domain, IP location, asset group, scan server, manufacturer and model, Windows
-- version, build and service pack, and when they were last scanned. AssetID keeps each row's
-- asset for the report's actions.
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'web50nolocation', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.Assettype <> 66 AND NOT EXISTS (SELECT 1 FROM tblAssetRelations WHERE tblAssetRelations.ChildAssetId = tblAssets.AssetID AND tblAssetRelations.Type = 63) ORDER BY tblAssets.AssetName'),
       (N'Web50getdevicebytype', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.Assettype = @devicetype ORDER BY tblAssets.AssetName'),
       (N'Web50getdevicebystate', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = @state ORDER BY tblAssets.AssetName'),
       (N'Web50getdomain', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.Domain = @domain ORDER BY tblAssets.AssetName'),
       (N'Web50getdevicebyos', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen, tsysOS.OSname AS [Operating system] FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype INNER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode WHERE tblAssetCustom.State = 1 AND tsysOS.OSname = @os ORDER BY tblAssets.AssetName'),
       (N'web50get1IPlocation', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen, tsysIPLocations.IPLocation AS [IP location] FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype LEFT OUTER JOIN tsysIPLocations ON tsysIPLocations.LocationID = tblAssets.LocationID WHERE tblAssetCustom.State = 1 AND ISNULL(tsysIPLocations.IPLocation, '''') = @iplocation ORDER BY tblAssets.AssetName'),
       (N'web50getassetgroups', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype INNER JOIN tblAssetGroupLink ON tblAssetGroupLink.AssetID = tblAssets.AssetID WHERE tblAssetGroupLink.AssetGroupID = @assetgroupid ORDER BY tblAssets.AssetName'),
       (N'web50serverassets', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen, tblAssets.Scanserver FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssets.Scanserver = @scanserver ORDER BY tblAssets.AssetName'),
       (N'web50findbymodel', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssetCustom.Model = @model ORDER BY tblAssets.AssetName'),
       (N'Web50findallbyvendor', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssetCustom.Manufacturer = @vendor ORDER BY tblAssets.AssetName'),
       (N'web50getbymanufacturer', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssetCustom.Manufacturer = @manufacturer ORDER BY tblAssets.AssetName'),
       (N'Web50findbyvendor', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.Assettype = -1 AND ISNULL(tblAssetCustom.Manufacturer, '''') = @vendor ORDER BY tblAssets.AssetName'),
       (N'web50findbyvendorandmodel', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.Assettype = -1 AND ISNULL(tblAssetCustom.Manufacturer, '''') = @vendor AND ISNULL(tblAssetCustom.Model, '''') = @model ORDER BY tblAssets.AssetName'),
       (N'Web50GetOSSP', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen, tsysOS.OSname AS [Operating system], tblAssets.SP FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype LEFT OUTER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode WHERE tblAssetCustom.State = 1 AND tblAssets.Assettype = -1 AND (tsysOS.OSname = @OS OR (@OS = ''Not scanned'' AND tsysOS.OSname IS NULL)) AND ISNULL(tblAssets.SP, ''0'') = @SP ORDER BY tblAssets.AssetName'),
       (N'Web50GetOSVersion', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen, tsysOS.OSname AS [Operating system], tblAssets.Version FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype INNER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode WHERE tblAssetCustom.State = 1 AND tblAssets.Assettype = -1 AND tsysOS.OSname = @OS AND ISNULL(tblAssets.Version, '''') = @version ORDER BY tblAssets.AssetName'),
       (N'Web50GetOSBuild', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen, tsysOS.OSname AS [Operating system], tblAssets.buildnumber AS Build FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype INNER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode WHERE tblAssetCustom.State = 1 AND tblAssets.Assettype = -1 AND tsysOS.OSname = @OS AND CAST(tblAssets.buildnumber AS nvarchar(20)) = @build ORDER BY tblAssets.AssetName'),
       (N'web50getOSbyDescription', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen, tblOperatingsystem.Caption AS [Operating system], tblOperatingsystem.Version AS [OS version] FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype INNER JOIN tblOperatingsystem ON tblOperatingsystem.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND tblOperatingsystem.Caption = @OS ORDER BY tblAssets.AssetName'),
       (N'web50scannedinlast7days', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.Lastseen >= DATEADD(day, -7, GETDATE()) ORDER BY tblAssets.Lastseen DESC'),
       (N'web50scannedinlast24hours', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.Lastseen >= DATEADD(hour, -24, GETDATE()) ORDER BY tblAssets.Lastseen DESC'),
       (N'web50neverscannedOS', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.Assettype = -1 AND NOT EXISTS (SELECT 1 FROM tblOperatingsystem WHERE tblOperatingsystem.AssetID = tblAssets.AssetID) ORDER BY tblAssets.AssetName'),
       (N'web50repalllicensedassets', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 ORDER BY tblAssets.AssetName')
GO

-- The widgets' counts behind these reports: the Windows operating systems by description
-- (web50OSOverview: Description, Total) and the assets by type (web50assetoverview: AssetType,
-- AssetTypename, Assettypeicon10, Total), of the assets in use.
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'web50OSOverview', N'SELECT tblOperatingsystem.Caption AS Description, COUNT(tblAssets.AssetID) AS Total FROM tblOperatingsystem INNER JOIN tblAssets ON tblAssets.AssetID = tblOperatingsystem.AssetID INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 GROUP BY tblOperatingsystem.Caption ORDER BY Total DESC'),
       (N'web50assetoverview', N'SELECT tsysAssetTypes.AssetType, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon10 AS Assettypeicon10, COUNT(tblAssets.AssetID) AS Total FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 GROUP BY tsysAssetTypes.AssetType, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon10 ORDER BY tsysAssetTypes.AssetTypename')
GO

-- The scanning menu's error reports, from the errors the last scan of each asset left
-- (tblErrors, by AssetErrorType): the name could not be resolved (3), access was denied (1),
-- the RPC server was unavailable or port 135 closed (2, 4), and every other error.
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'web50dnserrors', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, tblAssets.IPAddress, tblErrors.CFGname AS Scan, tblErrors.Errortext AS Error, tblErrors.Lastchanged FROM tblErrors INNER JOIN tblAssets ON tblAssets.AssetID = tblErrors.AssetID INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND tblErrors.Type = 3 ORDER BY tblAssets.AssetName'),
       (N'web50accessdeniederrors', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, tblAssets.IPAddress, tblErrors.CFGname AS Scan, tblErrors.Errortext AS Error, tblErrors.Lastchanged FROM tblErrors INNER JOIN tblAssets ON tblAssets.AssetID = tblErrors.AssetID INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND tblErrors.Type = 1 ORDER BY tblAssets.AssetName'),
       (N'web50offlineorfirewalled', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, tblAssets.IPAddress, tblErrors.CFGname AS Scan, tblErrors.Errortext AS Error, tblErrors.Lastchanged FROM tblErrors INNER JOIN tblAssets ON tblAssets.AssetID = tblErrors.AssetID INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND tblErrors.Type IN (2, 4) ORDER BY tblAssets.AssetName'),
       (N'web50otherscanningerrors', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, tblAssets.IPAddress, tblErrors.CFGname AS Scan, tblErrors.Errortext AS Error, tblErrors.Lastchanged FROM tblErrors INNER JOIN tblAssets ON tblAssets.AssetID = tblErrors.AssetID INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND ISNULL(tblErrors.Type, 0) NOT IN (1, 2, 3, 4) ORDER BY tblAssets.AssetName')
GO

-- SCCM and Asset Radar: the devices an SCCM server reports (all, those matched to an asset, those
-- that are not), the assets with SCCM data, the devices Asset Radar detected (each with the asset
-- of its MAC address) and its log per scanning server (@server; "All Scanservers" for all), the
-- assets of the cloud relay (Echo) and the installer logs of a scanning server (@Servername).
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'web50repScannedBySCCM', N'SELECT a.[_544607417] AS AssetID, a.[_544606302] AS Name, a.[_544638063] AS Domain, a.[_544607891] AS IPAddress, a.[_544638850] AS Manufacturer, a.[_544638873] AS Model, a.[_544637995] AS [Operating system], a.[_544638910] AS Serialnumber, a.[_544638790] AS [Last scan] FROM [_544606364].[_544638178] a ORDER BY a.[_544606302]'),
       (N'web50repallassetsscannedbyralvorixandsccm', N'SELECT a.[_544607417] AS AssetID, a.[_544606302] AS Name, a.[_544638063] AS Domain, a.[_544607891] AS IPAddress, a.[_544638850] AS Manufacturer, a.[_544638873] AS Model, a.[_544637995] AS [Operating system], a.[_544638910] AS Serialnumber, a.[_544638790] AS [Last scan] FROM [_544606364].[_544638178] a WHERE a.[_544607417] IS NOT NULL ORDER BY a.[_544606302]'),
       (N'web50repScannedBySCCMOnly', N'SELECT a.[_544607417] AS AssetID, a.[_544606302] AS Name, a.[_544638063] AS Domain, a.[_544607891] AS IPAddress, a.[_544638850] AS Manufacturer, a.[_544638873] AS Model, a.[_544637995] AS [Operating system], a.[_544638910] AS Serialnumber, a.[_544638790] AS [Last scan] FROM [_544606364].[_544638178] a WHERE a.[_544607417] IS NULL ORDER BY a.[_544606302]'),
       (N'web50SccmAssets', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename AS Type, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Description, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE EXISTS (SELECT 1 FROM [_544606364].[_544638178] s WHERE s.[_544607417] = tblAssets.AssetID) ORDER BY tblAssets.AssetName'),
       (N'web50repallassetsdetectedbyassetradar', N'SELECT tblAssets.AssetID, d.assetid AS DeviceID, d.subscriptid AS Name, d.description AS Domain, d.addrhosts AS IPv4Address, d.stackname AS IPv6Address, d.mac AS MAC, d.assettype AS Manufacturer, d.username AS DiscoveredBy, d.creationdate AS [First seen], d.modifieddate AS [Last seen] FROM Recognition.radar_device d LEFT OUTER JOIN tblAssets ON tblAssets.AssetID = (SELECT MIN(m.AssetID) FROM tblAssets m WHERE m.Mac = RTRIM(d.mac)) ORDER BY d.modifieddate DESC'),
       (N'web50AssetRadarLogForServer', N'SELECT tblAssets.AssetID, d.assetid AS DeviceID, d.subscriptid AS Name, d.description AS Domain, d.addrhosts AS IPv4Address, d.stackname AS IPv6Address, d.mac AS MAC, d.assettype AS Manufacturer, d.username AS DiscoveredBy, d.creationdate AS [First seen], d.modifieddate AS [Last seen] FROM Recognition.radar_device d LEFT OUTER JOIN tblAssets ON tblAssets.AssetID = (SELECT MIN(m.AssetID) FROM tblAssets m WHERE m.Mac = RTRIM(d.mac)) WHERE RTRIM(d.username) = @server ORDER BY d.modifieddate DESC'),
       (N'web50AssetRadarLogForAllServers', N'SELECT tblAssets.AssetID, d.assetid AS DeviceID, d.subscriptid AS Name, d.description AS Domain, d.addrhosts AS IPv4Address, d.stackname AS IPv6Address, d.mac AS MAC, d.assettype AS Manufacturer, d.username AS DiscoveredBy, d.creationdate AS [First seen], d.modifieddate AS [Last seen] FROM Recognition.radar_device d LEFT OUTER JOIN tblAssets ON tblAssets.AssetID = (SELECT MIN(m.AssetID) FROM tblAssets m WHERE m.Mac = RTRIM(d.mac)) WHERE @server IS NOT NULL ORDER BY d.modifieddate DESC'),
       (N'web50getecholog', N'SELECT tblAssets.AssetID, tblAssets.AssetName, e.ComputerUnique AS Computer, g.Name AS [Group], e.Status, e.Created, e.LastChanged, e.Deleted FROM EchoAssets e LEFT OUTER JOIN tblAssets ON tblAssets.AssetID = e.AssetID LEFT OUTER JOIN EchoGroups g ON g.GroupID = e.GroupID ORDER BY e.LastChanged DESC'),
       (N'web50deploymentLogs', N'SELECT tblAssets.AssetID, tblAssets.AssetName, l.PackageId AS PackageID, p.PackageName AS Package, CASE WHEN l.Success = 1 THEN ''Success'' ELSE ''Failed'' END AS Result, l.Errorcode, l.Errormessage AS Message, l.Destination, l.Ipaddress AS IPAddress, l.Executor, l.Added AS [Date] FROM tsysPackageLogs l LEFT OUTER JOIN tsysPackages p ON p.PackageId = l.PackageId LEFT OUTER JOIN tblAssets ON tblAssets.AssetID = l.AssetId WHERE l.ServerName = @Servername ORDER BY l.Added DESC')
GO

-- The software menu's reports: Windows, Linux and Mac software with the number of assets in use
-- that have it, scanned licence keys, anti-virus products, operating systems and SQL Server
-- instances (named by version and edition, as the SQL Server licence page names them), and the
-- assets that have a software (@soft, version @v), a publisher's software, a Windows feature
-- (@feat, by name or caption), a mobile application (@name, @version) or SQL Server (@name).
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'web50windowssoftware', N'SELECT u.SoftwareName AS Software, u.SoftwarePublisher AS Publisher, COUNT(DISTINCT s.AssetID) AS Total FROM jlo.Software s INNER JOIN Asset.SoftwareUni u ON u.SoftID = s.SoftID INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = s.AssetID WHERE tblAssetCustom.State = 1 GROUP BY u.SoftwareName, u.SoftwarePublisher ORDER BY u.SoftwareName'),
       (N'web50linuxsoftwaretotal', N'SELECT tblsoftwareuni.softwarename AS Software, COUNT(DISTINCT tblLinuxSoftware.AssetID) AS Total FROM tblLinuxSoftware INNER JOIN tblsoftwareuni ON tblsoftwareuni.SoftID = tblLinuxSoftware.SoftwareUniID INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblLinuxSoftware.AssetID WHERE tblAssetCustom.State = 1 GROUP BY tblsoftwareuni.softwarename ORDER BY tblsoftwareuni.softwarename'),
       (N'web50macsoftwaretotal', N'SELECT tblsoftwareuni.softwarename AS Software, COUNT(DISTINCT tblMacApplications.AssetId) AS Total FROM tblMacApplications INNER JOIN tblsoftwareuni ON tblsoftwareuni.SoftID = tblMacApplications.SoftId INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblMacApplications.AssetId WHERE tblAssetCustom.State = 1 GROUP BY tblsoftwareuni.softwarename ORDER BY tblsoftwareuni.softwarename'),
       (N'web50scannedlicensekeys', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, tblSerialnumber.Product, tblSerialnumber.ProductID, tblSerialnumber.Productkey, tblSerialnumber.lastchanged FROM tblSerialnumber INNER JOIN tblAssets ON tblAssets.AssetID = tblSerialnumber.AssetID INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 ORDER BY tblSerialnumber.Product, tblAssets.AssetName'),
       (N'web50scannedantivirus', N'SELECT tblantivirus.displayname AS [Anti-virus], COUNT(DISTINCT tblantivirus.AssetID) AS Total FROM tblantivirus INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblantivirus.AssetID WHERE tblAssetCustom.State = 1 GROUP BY tblantivirus.displayname ORDER BY tblantivirus.displayname'),
       (N'web50scannedos', N'SELECT tblOperatingsystem.Caption AS [Operating system], tblOperatingsystem.Version, COUNT(tblOperatingsystem.AssetID) AS Total FROM tblOperatingsystem INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblOperatingsystem.AssetID WHERE tblAssetCustom.State = 1 GROUP BY tblOperatingsystem.Caption, tblOperatingsystem.Version ORDER BY tblOperatingsystem.Caption, tblOperatingsystem.Version'),
       (N'web50scannedqlservers', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, sql_server.InstanceName AS Instance, LTRIM(ISNULL(sql_server.DisplayVersion, '''') + '' '' + ISNULL(sql_server.SkuName, '''')) AS Name, sql_server.Version, sql_server.SpLevel AS [Service pack], sql_server.IsClustered AS [Clustered] FROM sql_server INNER JOIN tblAssets ON tblAssets.AssetID = sql_server.AssetId INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 ORDER BY tblAssets.AssetName, sql_server.InstanceName'),
       (N'Web50FindSQLServerFull', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, sql_server.InstanceName AS Instance, LTRIM(ISNULL(sql_server.DisplayVersion, '''') + '' '' + ISNULL(sql_server.SkuName, '''')) AS Name, sql_server.Version, sql_server.SpLevel AS [Service pack], sql_server.IsClustered AS [Clustered] FROM sql_server INNER JOIN tblAssets ON tblAssets.AssetID = sql_server.AssetId WHERE LTRIM(ISNULL(sql_server.DisplayVersion, '''') + '' '' + ISNULL(sql_server.SkuName, '''')) = @name ORDER BY tblAssets.AssetName, sql_server.InstanceName'),
       (N'Web50FindsoftwareFull', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, u.SoftwareName AS Software, s.SoftwareVersion AS Version, u.SoftwarePublisher AS Publisher, s.Installdate AS [Install date] FROM jlo.Software s INNER JOIN Asset.SoftwareUni u ON u.SoftID = s.SoftID INNER JOIN tblAssets ON tblAssets.AssetID = s.AssetID INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND u.SoftwareName = @soft ORDER BY tblAssets.AssetName'),
       (N'Web50FindsoftwareFullVersion', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, u.SoftwareName AS Software, s.SoftwareVersion AS Version, u.SoftwarePublisher AS Publisher, s.Installdate AS [Install date] FROM jlo.Software s INNER JOIN Asset.SoftwareUni u ON u.SoftID = s.SoftID INNER JOIN tblAssets ON tblAssets.AssetID = s.AssetID INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND u.SoftwareName = @soft AND s.SoftwareVersion = @v ORDER BY tblAssets.AssetName'),
       (N'Web50FindSoftwareByPublisher', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, u.SoftwareName AS Software, s.SoftwareVersion AS Version, u.SoftwarePublisher AS Publisher, s.Installdate AS [Install date] FROM jlo.Software s INNER JOIN Asset.SoftwareUni u ON u.SoftID = s.SoftID INNER JOIN tblAssets ON tblAssets.AssetID = s.AssetID INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND u.SoftwarePublisher = @publisher ORDER BY u.SoftwareName, tblAssets.AssetName'),
       (N'web50FeaturesRep', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, u.featureName AS Feature, u.featureCaption AS Caption FROM tblFeature f INNER JOIN tblfeatureUni u ON u.featuniid = f.featuniid INNER JOIN tblAssets ON tblAssets.AssetID = f.AssetID WHERE u.featureName = @feat ORDER BY tblAssets.AssetName'),
       (N'web50FeaturesRepCapt', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, u.featureName AS Feature, u.featureCaption AS Caption FROM tblFeature f INNER JOIN tblfeatureUni u ON u.featuniid = f.featuniid INNER JOIN tblAssets ON tblAssets.AssetID = f.AssetID WHERE u.featureCaption = @feat ORDER BY tblAssets.AssetName'),
       (N'Web50FindMobileApplicationSoftwareFull', N'SELECT tblAssets.AssetID, tblAssets.AssetName, a.DisplayName AS Application, a.Version, d.OperatingSystem AS [OS name], d.UserDisplayName AS [User] FROM IntuneApplications a INNER JOIN IntuneApplicationIntuneDevice l ON l.IntuneApplication_Id = a.Id INNER JOIN IntuneDevice d ON d.IntuneDeviceId = l.IntuneDevice_Id INNER JOIN tblAssets ON tblAssets.AssetID = d.AssetId WHERE a.DisplayName = @name ORDER BY tblAssets.AssetName'),
       (N'Web50FindMobileApplicationSoftwareVersionFull', N'SELECT tblAssets.AssetID, tblAssets.AssetName, a.DisplayName AS Application, a.Version, d.OperatingSystem AS [OS name], d.UserDisplayName AS [User] FROM IntuneApplications a INNER JOIN IntuneApplicationIntuneDevice l ON l.IntuneApplication_Id = a.Id INNER JOIN IntuneDevice d ON d.IntuneDeviceId = l.IntuneDevice_Id INNER JOIN tblAssets ON tblAssets.AssetID = d.AssetId WHERE a.DisplayName = @name AND a.Version = @version ORDER BY tblAssets.AssetName')
GO

-- Mobile devices (the Intune devices of the assets in use) by operating system name and
-- version, and Chrome OS devices by OS version, organizational unit and status.
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'Web50FindAndroidOsName', N'SELECT tblAssets.AssetID, tblAssets.AssetName, d.Manufacturer, d.Model, d.OperatingSystem AS [OS name], d.OsVersion AS [OS version], d.UserDisplayName AS [User], d.LastSyncDateTime AS [Last sync] FROM IntuneDevice d INNER JOIN tblAssets ON tblAssets.AssetID = d.AssetId INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND d.OperatingSystem LIKE ''Android%'' AND d.OperatingSystem = @osname ORDER BY tblAssets.AssetName'),
       (N'Web50FindAndroidOsVersion', N'SELECT tblAssets.AssetID, tblAssets.AssetName, d.Manufacturer, d.Model, d.OperatingSystem AS [OS name], d.OsVersion AS [OS version], d.UserDisplayName AS [User], d.LastSyncDateTime AS [Last sync] FROM IntuneDevice d INNER JOIN tblAssets ON tblAssets.AssetID = d.AssetId INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND d.OperatingSystem LIKE ''Android%'' AND d.OperatingSystem = @osname AND d.OsVersion = @osversion ORDER BY tblAssets.AssetName'),
       (N'Web50FindIosName', N'SELECT tblAssets.AssetID, tblAssets.AssetName, d.Manufacturer, d.Model, d.OperatingSystem AS [OS name], d.OsVersion AS [OS version], d.UserDisplayName AS [User], d.LastSyncDateTime AS [Last sync] FROM IntuneDevice d INNER JOIN tblAssets ON tblAssets.AssetID = d.AssetId INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND (d.OperatingSystem LIKE ''iOS%'' OR d.OperatingSystem LIKE ''iPadOS%'') AND d.OperatingSystem = @osname ORDER BY tblAssets.AssetName'),
       (N'Web50FindIosVersion', N'SELECT tblAssets.AssetID, tblAssets.AssetName, d.Manufacturer, d.Model, d.OperatingSystem AS [OS name], d.OsVersion AS [OS version], d.UserDisplayName AS [User], d.LastSyncDateTime AS [Last sync] FROM IntuneDevice d INNER JOIN tblAssets ON tblAssets.AssetID = d.AssetId INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND (d.OperatingSystem LIKE ''iOS%'' OR d.OperatingSystem LIKE ''iPadOS%'') AND d.OsVersion = @osversion AND tblAssets.Assettype = @assettype ORDER BY tblAssets.AssetName'),
       (N'Web50FindWindowsPhoneOSVersion', N'SELECT tblAssets.AssetID, tblAssets.AssetName, d.Manufacturer, d.Model, d.OperatingSystem AS [OS name], d.OsVersion AS [OS version], d.UserDisplayName AS [User], d.LastSyncDateTime AS [Last sync] FROM IntuneDevice d INNER JOIN tblAssets ON tblAssets.AssetID = d.AssetId INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND d.OperatingSystem LIKE ''Windows%'' AND d.OsVersion = @osversion ORDER BY tblAssets.AssetName'),
       (N'Web50FindCellPhoneOSVersion', N'SELECT tblAssets.AssetID, tblAssets.AssetName, d.Manufacturer, d.Model, d.OperatingSystem AS [OS name], d.OsVersion AS [OS version], d.UserDisplayName AS [User], d.LastSyncDateTime AS [Last sync] FROM IntuneDevice d INNER JOIN tblAssets ON tblAssets.AssetID = d.AssetId INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND d.OsVersion = @osversion ORDER BY tblAssets.AssetName'),
       (N'web50getbychromeososversion', N'SELECT tblAssets.AssetID, tblAssets.AssetName, c.ChO_Model AS Model, c.ChO_SerialNumber AS Serialnumber, c.ChO_OsVersion AS [OS version], c.ChO_Status AS Status, c.ChO_OrgUnitPath AS OU, c.ChO_AnnotatedUser AS [User], c.ChO_LastSync AS [Last sync] FROM dbo.ChromeOs c INNER JOIN tblAssets ON tblAssets.AssetID = c.ast_AssetRID WHERE c.ChO_OsVersion = @version ORDER BY tblAssets.AssetName'),
       (N'web50getbychromeosou', N'SELECT tblAssets.AssetID, tblAssets.AssetName, c.ChO_Model AS Model, c.ChO_SerialNumber AS Serialnumber, c.ChO_OsVersion AS [OS version], c.ChO_Status AS Status, c.ChO_OrgUnitPath AS OU, c.ChO_AnnotatedUser AS [User], c.ChO_LastSync AS [Last sync] FROM dbo.ChromeOs c INNER JOIN tblAssets ON tblAssets.AssetID = c.ast_AssetRID WHERE c.ChO_OrgUnitPath = @ou ORDER BY tblAssets.AssetName'),
       (N'web50getbychromeosstatus', N'SELECT tblAssets.AssetID, tblAssets.AssetName, c.ChO_Model AS Model, c.ChO_SerialNumber AS Serialnumber, c.ChO_OsVersion AS [OS version], c.ChO_Status AS Status, c.ChO_OrgUnitPath AS OU, c.ChO_AnnotatedUser AS [User], c.ChO_LastSync AS [Last sync] FROM dbo.ChromeOs c INNER JOIN tblAssets ON tblAssets.AssetID = c.ast_AssetRID WHERE c.ChO_Status = @status ORDER BY tblAssets.AssetName')
GO

-- Active Directory users (tblADusers) by domain, organizational unit, group (@id, the group's
-- directory object), company and department and whether the account is enabled (@enabled 1/0);
-- the companies and a company's departments with their enabled and total users.
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'web50findusersbydomain', N'SELECT tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname, tblADusers.Email, tblADusers.Title, tblADusers.Company, tblADusers.Department, tblADusers.OU, tblADusers.IsEnabled FROM tblADusers WHERE tblADusers.Userdomain = @domain ORDER BY tblADusers.Username'),
       (N'web50findusersbyOU', N'SELECT tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname, tblADusers.Email, tblADusers.Title, tblADusers.Company, tblADusers.Department, tblADusers.OU, tblADusers.IsEnabled FROM tblADusers WHERE tblADusers.OU = @OU ORDER BY tblADusers.Username'),
       (N'web50usersbyadgroup', N'SELECT tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname, tblADusers.Email, tblADusers.Title, tblADusers.Company, tblADusers.Department, tblADusers.OU, tblADusers.IsEnabled FROM tblADusers INNER JOIN TsysADrelation ON TsysADrelation.childId = tblADusers.ADObjectId WHERE TsysADrelation.parentId = @id ORDER BY tblADusers.Username'),
       (N'web50findbycompany', N'SELECT tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname, tblADusers.Email, tblADusers.Title, tblADusers.Company, tblADusers.Department, tblADusers.OU, tblADusers.IsEnabled FROM tblADusers WHERE ISNULL(tblADusers.Company, '''') = @company ORDER BY tblADusers.Username'),
       (N'web50findbycompanyanddepartment', N'SELECT tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname, tblADusers.Email, tblADusers.Title, tblADusers.Company, tblADusers.Department, tblADusers.OU, tblADusers.IsEnabled FROM tblADusers WHERE ISNULL(tblADusers.Company, '''') = @company AND ISNULL(tblADusers.Department, '''') = @department ORDER BY tblADusers.Username'),
       (N'web50UsersDisabledEnabledInAd', N'SELECT tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname, tblADusers.Email, tblADusers.Title, tblADusers.Company, tblADusers.Department, tblADusers.OU, tblADusers.IsEnabled FROM tblADusers WHERE ISNULL(tblADusers.IsEnabled, 0) = @enabled ORDER BY tblADusers.Userdomain, tblADusers.Username'),
       (N'web50companytotal', N'SELECT ISNULL(tblADusers.Company, '''') AS company, SUM(CASE WHEN tblADusers.IsEnabled = 1 THEN 1 ELSE 0 END) AS Enabled, COUNT(*) AS Total FROM tblADusers GROUP BY ISNULL(tblADusers.Company, '''') ORDER BY company'),
       (N'web50getdepartments', N'SELECT ISNULL(tblADusers.Department, '''') AS department, SUM(CASE WHEN tblADusers.IsEnabled = 1 THEN 1 ELSE 0 END) AS Enabled, COUNT(*) AS Total FROM tblADusers WHERE ISNULL(tblADusers.Company, '''') = @company GROUP BY ISNULL(tblADusers.Department, '''') ORDER BY department')
GO

-- Office 365 (per tenant, @tenantid): users of a department, of a group (@groupid) and with a
-- licence (@id), and the tenant's groups, licences, users, mailboxes, contacts and ActiveSync
-- devices; Exchange (per server, @serverId): the server's groups, licences, users, mailboxes and
-- ActiveSync devices, and the users with a licence (@id) or in a group (@groupid).
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'web50Office365Department', N'SELECT u.DisplayName, u.UserPrincipalName, u.Mail, u.JobTitle, u.Department, u.Company, u.AccountEnabled, u.IsLicensed FROM CUST_AZURE_USERS u INNER JOIN Office365Organizations o ON o.Id = u.OrganizationId WHERE CONVERT(nvarchar(36), o.TenantId) = @tenantid AND ISNULL(u.Department, '''') = @department ORDER BY u.DisplayName'),
       (N'web50Office365Group', N'SELECT u.DisplayName, u.UserPrincipalName, u.Mail, u.JobTitle, u.Department, u.Company, u.AccountEnabled, u.IsLicensed FROM CUST_AZURE_USERS u INNER JOIN Office365GroupUser gu ON gu.Office365UserObjectId = u.Id INNER JOIN Office365Group g ON g.ID = gu.Office365GroupObjectId WHERE CONVERT(nvarchar(36), g.Office365GroupObjectId) = @groupid ORDER BY u.DisplayName'),
       (N'web50Office365LicenseUsers', N'SELECT u.DisplayName, u.UserPrincipalName, u.Mail, u.JobTitle, u.Department, u.Company, u.AccountEnabled, u.IsLicensed FROM CUST_AZURE_USERS u INNER JOIN Office365licenseUser lu ON lu.OfflineUserID = u.Id WHERE lu.OfflineLicenseID = @id ORDER BY u.DisplayName'),
       (N'web50Office365TenantUsers', N'SELECT u.DisplayName, u.UserPrincipalName, u.Mail, u.JobTitle, u.Department, u.Company, u.AccountEnabled, u.IsLicensed FROM CUST_AZURE_USERS u INNER JOIN Office365Organizations o ON o.Id = u.OrganizationId WHERE CONVERT(nvarchar(36), o.TenantId) = @tenantid ORDER BY u.DisplayName'),
       (N'web50Office365TenantGroups', N'SELECT g.Name, g.Description, g.Mail, g.MailEnabled, g.SecurityEnabled, (SELECT COUNT(*) FROM Office365GroupUser gu WHERE gu.Office365GroupObjectId = g.ID) AS Members FROM Office365Group g INNER JOIN Office365Organizations o ON o.Id = g.OrganizationId WHERE CONVERT(nvarchar(36), o.TenantId) = @tenantid ORDER BY g.Name'),
       (N'web50Office365TenantLicenses', N'SELECT l.SkuPartNumber AS License, l.ConsumedUnits, l.PrepaidUnitsEnabled, l.PrepaidUnitsSuspended, l.PrepaidUnitsWarning, l.AppliesTo, l.CapabilityStatus FROM Office365License l INNER JOIN Office365Organizations o ON o.Id = l.OrganizationId WHERE CONVERT(nvarchar(36), o.TenantId) = @tenantid ORDER BY l.SkuPartNumber'),
       (N'web50Office365TenantMailboxes', N'SELECT m.DisplayName, m.PrimaryEmail, m.Alias, m.RecipientType, m.RecipientTypeDetails, m.UserPrincipalName FROM passivenetworkscanning.Office365Mailboxes m INNER JOIN Office365Organizations o ON o.Id = m.OrganizationId WHERE CONVERT(nvarchar(36), o.TenantId) = @tenantid ORDER BY m.DisplayName'),
       (N'web50Office365TenantContacts', N'SELECT c.DisplayName, c.Mail FROM Office365Contacts c INNER JOIN Office365Organizations o ON o.Id = c.OrganizationId WHERE CONVERT(nvarchar(36), o.TenantId) = @tenantid ORDER BY c.DisplayName'),
       (N'web50Office365TenantActiveSyncDevices', N'SELECT d.AASDevDataDeviceFriendlyName AS Device, d.AASDevDataDeviceModel AS Model, d.AASDevDataDeviceOs AS OS, d.AASDevDataDeviceType AS Type, d.AASDevDataMailbox AS Mailbox, d.AASDevDataDeviceAccessState AS [Access state], d.AASDevDataFirstSyncTime AS [First sync], d.AASDevDataLastSuccessSync AS [Last sync] FROM o365.Office365ActiveSyncDeviceData d INNER JOIN Office365Organizations o ON o.Id = d.AASDevDataOrganizationId WHERE CONVERT(nvarchar(36), o.TenantId) = @tenantid ORDER BY d.AASDevDataDeviceFriendlyName'),
       (N'web50ExchangeServerGroups', N'SELECT g.DisplayName, g.Name, g.GroupType, g.RecipientType, g.WindowsEmailAddress AS Email, g.OrganizationalUnit, (SELECT COUNT(*) FROM exchangegroupmembers m WHERE m.groupid = g.Id) AS Members FROM ExchangeGroups g WHERE g.ServerId = @serverId ORDER BY g.DisplayName'),
       (N'web50ExchangeServerLicenses', N'SELECT l.licensename AS License, l.productname AS Product, l.unitlabel AS Unit, (SELECT COUNT(*) FROM ExchangeLicenseExchangeUser lu WHERE lu.ExchangeLicense_Id = l.id) AS Users FROM exchangelicense l WHERE l.serverid = @serverId ORDER BY l.licensename'),
       (N'web50ExchangeServerUsers', N'SELECT x.Name AS Server, u.DisplayName, u.SamAccountName, u.UserPrincipalName, u.OrganizationalUnit, u.AccountDisabled FROM tsysExchangeUsers u INNER JOIN ExchangeServers x ON x.ID = u.serverid WHERE u.serverid = @serverId ORDER BY u.DisplayName'),
       (N'web50ExchangeServerMailboxes', N'SELECT m.DisplayName, m.PrimarySmtpAddress AS Email, m.Alias, m.RecipientTypeDetails, m.[Database], s.TOTALBYTES / 1048576 AS [Size (MB)] FROM ExchangeMailbox m LEFT OUTER JOIN TBLEXCHANGEMAILBOXSTATISTICS s ON s.SCANMAILBOXID = m.IDExchangeMailbox WHERE m.IDExchangeServer = @serverId ORDER BY m.DisplayName'),
       (N'web50ExchangeServerActiveSyncDevices', N'SELECT d.sDeviceFriendlyName AS Device, d.sDeviceModel AS Model, d.sDeviceOS AS OS, d.sDeviceType AS Type, d.sMailbox AS Mailbox, d.sDeviceAccessState AS [Access state], d.sFirstSyncTime AS [First sync], d.sLastSuccessSync AS [Last sync] FROM ScanexchangeDevice d WHERE d.iExchangeServerID = @serverId ORDER BY d.sDeviceFriendlyName'),
       (N'web50ExchangeLicense', N'SELECT x.Name AS Server, u.DisplayName, u.SamAccountName, u.UserPrincipalName, u.OrganizationalUnit, u.AccountDisabled FROM tsysExchangeUsers u INNER JOIN ExchangeServers x ON x.ID = u.serverid INNER JOIN ExchangeLicenseExchangeUser lu ON lu.ExchangeUser_Id = u.assetid WHERE lu.ExchangeLicense_Id = @id ORDER BY u.DisplayName'),
       (N'web50ExchangeGroup', N'SELECT x.Name AS Server, u.DisplayName, u.SamAccountName, u.UserPrincipalName, u.OrganizationalUnit, u.AccountDisabled FROM tsysExchangeUsers u INNER JOIN ExchangeServers x ON x.ID = u.serverid INNER JOIN exchangegroupmembers m ON m.userid = u.assetid WHERE m.groupid = @groupid ORDER BY u.DisplayName')
GO

-- Virtualization and cloud: the ESXi hosts of a vCenter datacenter or cluster, the datastores of
-- a datastore cluster, the EC2 instances of an AWS region, availability zone or security group,
-- the network interfaces of a Citrix network (physical, and virtual with their guest), and the
-- Hyper-V and Windows cluster event logs (by guest, host asset, cluster and cluster node).
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'web50datacenteresxis', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.esxihostname AS Hostname, tblAssets.IPAddress, tblAssetCustom.Manufacturer, tblAssetCustom.Model, c.esxiclustername AS Cluster, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID INNER JOIN alvesxihosts h ON h.backupfromassetid = tblAssets.AssetID INNER JOIN alvesxiclusters c ON c.esxiclusterid = tblAssets.esxiclusterid INNER JOIN alvdcclusters dc ON dc.dcclusterid = c.dcclusterid WHERE dc.datacenterid = @datacenterid ORDER BY tblAssets.AssetName'),
       (N'web50clusteresxis', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.esxihostname AS Hostname, tblAssets.IPAddress, tblAssetCustom.Manufacturer, tblAssetCustom.Model, c.esxiclustername AS Cluster, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID INNER JOIN alvesxihosts h ON h.backupfromassetid = tblAssets.AssetID INNER JOIN alvesxiclusters c ON c.esxiclusterid = tblAssets.esxiclusterid INNER JOIN alvdcclusters dc ON dc.dcclusterid = c.dcclusterid WHERE c.dcclusterid = @clusterid ORDER BY tblAssets.AssetName'),
       (N'web50datastoreclusterdatastores', N'SELECT tblAssets.AssetID, tblAssets.AssetName AS Host, s.datastorename AS Datastore, c.datastoreclustername AS [Datastore cluster] FROM alvdatastoreclusterdatastores m INNER JOIN alvdatastoreclusters c ON c.datastoreclusterid = m.datastoreclusterid INNER JOIN alvdatastores s ON s.logicalid = m.logicalid LEFT OUTER JOIN tblAssets ON tblAssets.AssetID = s.backupfromassetid WHERE m.datastoreclusterid = @datastoreclusterid ORDER BY s.datastorename'),
       (N'web50getinstancesbyawsregion', N'SELECT tblAssets.AssetID, tblAssets.AssetName, i.InstanceId, i.Name, i.State, i.Platform, i.Region, i.AvailabilityZone, i.PublicIpAddress, i.PublicDnsName, tblAssets.Lastseen FROM aws.EC2Instance i INNER JOIN tblAssets ON tblAssets.AssetID = i.AssetId WHERE i.Region = @AwsRegion ORDER BY tblAssets.AssetName'),
       (N'web50getassetsbyawsavailibilityzone', N'SELECT tblAssets.AssetID, tblAssets.AssetName, i.InstanceId, i.Name, i.State, i.Platform, i.Region, i.AvailabilityZone, i.PublicIpAddress, i.PublicDnsName, tblAssets.Lastseen FROM aws.EC2Instance i INNER JOIN tblAssets ON tblAssets.AssetID = i.AssetId WHERE i.AvailabilityZone = @AwsAvailabilityZone ORDER BY tblAssets.AssetName'),
       (N'web50getassetsbyawssecuritygroupid', N'SELECT tblAssets.AssetID, tblAssets.AssetName, i.InstanceId, i.Name, i.State, i.Platform, i.Region, i.AvailabilityZone, i.PublicIpAddress, i.PublicDnsName, tblAssets.Lastseen FROM aws.EC2Instance i INNER JOIN tblAssets ON tblAssets.AssetID = i.AssetId WHERE EXISTS (SELECT 1 FROM InstanceSecurityGroup isg WHERE isg.Instance_Id = i.Id AND isg.SecurityGroup_Id = @AWSSecurityGroupId) ORDER BY tblAssets.AssetName'),
       (N'Web50citrixnetworkinterfaces', N'SELECT ''Physical'' AS Kind, p.DeviceName AS Name, p.Mac, p.Ip, p.Netmask, p.Gateway, p.Speed, NULL AS Guest FROM CitrixPhysicalInterface p INNER JOIN citrix_physical_interfaces_networks pn ON pn.CitrixPhysicalInterface_InterfaceId = p.InterfaceId WHERE pn.CitrixNetwork_NetworkId = @networkid UNION ALL SELECT ''Virtual'', CAST(vn.CitrixVirtualInterface_InterfaceId AS nvarchar(20)), NULL, a.ip, NULL, NULL, NULL, g.Name FROM citrix_virtual_interfaces_networks vn LEFT OUTER JOIN scanning.CitrixVirtualInterfaceAddress a ON a.interfaceId = vn.CitrixVirtualInterface_InterfaceId LEFT OUTER JOIN assetbasicinfo.CitrixVirtualInterfaceGuests vg ON vg.VirtualInterfaceInstanceId = vn.CitrixVirtualInterface_InterfaceId LEFT OUTER JOIN assetbasicinfo.CitrixGuests g ON g.GuestInstanceId = vg.GuestInstanceId WHERE vn.CitrixNetwork_NetworkId = @networkid'),
       (N'web50GetHyperVLogByHyperVGuestId', N'SELECT l.EventTimeCreated AS [Date], l.EventId, CASE l.EventLevelId WHEN 1 THEN ''Critical'' WHEN 2 THEN ''Error'' WHEN 3 THEN ''Warning'' ELSE ''Information'' END AS [Level], host.AssetName AS Host, source.AssetName AS Source, destination.AssetName AS Destination, g.Name AS Guest, m.message AS Message FROM Ralvorix.HyperVLogs l INNER JOIN ntlog_messages m ON m.id = l.EventMessageId LEFT OUTER JOIN tblAssets host ON host.AssetID = l.HyperVHostScannedId LEFT OUTER JOIN tblAssets source ON source.AssetID = l.HyperVHostSourceId LEFT OUTER JOIN tblAssets destination ON destination.AssetID = l.HyperVHostDestinationId LEFT OUTER JOIN Ralvorix.HyperVGuests g ON g.Id = l.HyperVGuestId WHERE l.HyperVGuestId = @HyperVGuestId ORDER BY l.EventTimeCreated DESC'),
       (N'web50GetHyperVLogByAssetId', N'SELECT l.EventTimeCreated AS [Date], l.EventId, CASE l.EventLevelId WHEN 1 THEN ''Critical'' WHEN 2 THEN ''Error'' WHEN 3 THEN ''Warning'' ELSE ''Information'' END AS [Level], host.AssetName AS Host, source.AssetName AS Source, destination.AssetName AS Destination, g.Name AS Guest, m.message AS Message FROM Ralvorix.HyperVLogs l INNER JOIN ntlog_messages m ON m.id = l.EventMessageId LEFT OUTER JOIN tblAssets host ON host.AssetID = l.HyperVHostScannedId LEFT OUTER JOIN tblAssets source ON source.AssetID = l.HyperVHostSourceId LEFT OUTER JOIN tblAssets destination ON destination.AssetID = l.HyperVHostDestinationId LEFT OUTER JOIN Ralvorix.HyperVGuests g ON g.Id = l.HyperVGuestId WHERE (l.HyperVHostScannedId = @AssetId OR g.GuestAssetId = @AssetId) ORDER BY l.EventTimeCreated DESC'),
       (N'web50HyperVGetWindowsClusterLogByHyperVGuestId', N'SELECT l.EventTimeCreated AS [Date], l.EventId, CASE l.EventLevelId WHEN 1 THEN ''Critical'' WHEN 2 THEN ''Error'' WHEN 3 THEN ''Warning'' ELSE ''Information'' END AS [Level], node.assetname AS Node, source.assetname AS Source, destination.assetname AS Destination, g.Name AS Guest, m.message AS Message FROM DataHub.tblWindowsClusterLog l INNER JOIN ntlog_messages m ON m.id = l.EventMessageId LEFT OUTER JOIN assets.windowscluster_node node ON node.windowscluster_nodeid = l.WindowsClusterNodeScannedId LEFT OUTER JOIN assets.windowscluster_node source ON source.windowscluster_nodeid = l.WindowsClusterNodeSourceId LEFT OUTER JOIN assets.windowscluster_node destination ON destination.windowscluster_nodeid = l.WindowsClusterNodeDestinationId LEFT OUTER JOIN Ralvorix.HyperVGuests g ON g.Id = l.HyperVGuestId WHERE l.HyperVGuestId = @HyperVGuestId ORDER BY l.EventTimeCreated DESC'),
       (N'web50HyperVGetWindowsClusterLogByWindowsCluster', N'SELECT l.EventTimeCreated AS [Date], l.EventId, CASE l.EventLevelId WHEN 1 THEN ''Critical'' WHEN 2 THEN ''Error'' WHEN 3 THEN ''Warning'' ELSE ''Information'' END AS [Level], node.assetname AS Node, source.assetname AS Source, destination.assetname AS Destination, g.Name AS Guest, m.message AS Message FROM DataHub.tblWindowsClusterLog l INNER JOIN ntlog_messages m ON m.id = l.EventMessageId LEFT OUTER JOIN assets.windowscluster_node node ON node.windowscluster_nodeid = l.WindowsClusterNodeScannedId LEFT OUTER JOIN assets.windowscluster_node source ON source.windowscluster_nodeid = l.WindowsClusterNodeSourceId LEFT OUTER JOIN assets.windowscluster_node destination ON destination.windowscluster_nodeid = l.WindowsClusterNodeDestinationId LEFT OUTER JOIN Ralvorix.HyperVGuests g ON g.Id = l.HyperVGuestId WHERE l.WindowsClusterId = @WindowsClusterId AND l.WindowsClusterNodeScannedId IS NULL ORDER BY l.EventTimeCreated DESC'),
       (N'web50HyperVGetWindowsClusterLogByWindowsClusterNode', N'SELECT l.EventTimeCreated AS [Date], l.EventId, CASE l.EventLevelId WHEN 1 THEN ''Critical'' WHEN 2 THEN ''Error'' WHEN 3 THEN ''Warning'' ELSE ''Information'' END AS [Level], node.assetname AS Node, source.assetname AS Source, destination.assetname AS Destination, g.Name AS Guest, m.message AS Message FROM DataHub.tblWindowsClusterLog l INNER JOIN ntlog_messages m ON m.id = l.EventMessageId LEFT OUTER JOIN assets.windowscluster_node node ON node.windowscluster_nodeid = l.WindowsClusterNodeScannedId LEFT OUTER JOIN assets.windowscluster_node source ON source.windowscluster_nodeid = l.WindowsClusterNodeSourceId LEFT OUTER JOIN assets.windowscluster_node destination ON destination.windowscluster_nodeid = l.WindowsClusterNodeDestinationId LEFT OUTER JOIN Ralvorix.HyperVGuests g ON g.Id = l.HyperVGuestId WHERE l.WindowsClusterId = @WindowsClusterId AND l.WindowsClusterNodeScannedId = @WindowsClusterNodeScannedId ORDER BY l.EventTimeCreated DESC'),
       (N'web50HyperVGetWindowsClusterLogByWindowsClusterAndWindowsClusterNode', N'SELECT l.EventTimeCreated AS [Date], l.EventId, CASE l.EventLevelId WHEN 1 THEN ''Critical'' WHEN 2 THEN ''Error'' WHEN 3 THEN ''Warning'' ELSE ''Information'' END AS [Level], node.assetname AS Node, source.assetname AS Source, destination.assetname AS Destination, g.Name AS Guest, m.message AS Message FROM DataHub.tblWindowsClusterLog l INNER JOIN ntlog_messages m ON m.id = l.EventMessageId LEFT OUTER JOIN assets.windowscluster_node node ON node.windowscluster_nodeid = l.WindowsClusterNodeScannedId LEFT OUTER JOIN assets.windowscluster_node source ON source.windowscluster_nodeid = l.WindowsClusterNodeSourceId LEFT OUTER JOIN assets.windowscluster_node destination ON destination.windowscluster_nodeid = l.WindowsClusterNodeDestinationId LEFT OUTER JOIN Ralvorix.HyperVGuests g ON g.Id = l.HyperVGuestId WHERE l.WindowsClusterId = @WindowsClusterId AND (l.WindowsClusterNodeScannedId IS NULL OR l.WindowsClusterNodeScannedId = @WindowsClusterNodeScannedId) ORDER BY l.EventTimeCreated DESC')
GO

-- The event summary widget's reports: the error and warning events of a source (@sourcenameid)
-- of the last @lastdays days on servers (domain role 2 and up), workstations or all computers;
-- the assets with OID data of a mapping (@label, @key).
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'Web50geteventsummaryServ', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, tblNtlog.TimeGenerated AS [Time], tblNtlog.Eventcode, tblNtlogSource.Sourcename AS Source, tblNtlogMessage.message AS Message FROM tblNtlog INNER JOIN tblNtlogSource ON tblNtlogSource.SourcenameID = tblNtlog.SourcenameID INNER JOIN tblAssets ON tblAssets.AssetID = tblNtlog.AssetID LEFT OUTER JOIN tblNtlogMessage ON tblNtlogMessage.MessageID = tblNtlog.MessageID LEFT OUTER JOIN tblComputersystem ON tblComputersystem.AssetID = tblNtlog.AssetID WHERE tblNtlog.Eventtype IN (1, 2) AND tblNtlog.SourcenameID = @sourcenameid AND tblNtlog.TimeGenerated >= DATEADD(day, -CAST(@lastdays AS int), GETDATE()) AND tblComputersystem.Domainrole >= 2 ORDER BY tblNtlog.TimeGenerated DESC'),
       (N'Web50geteventsummaryWork', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, tblNtlog.TimeGenerated AS [Time], tblNtlog.Eventcode, tblNtlogSource.Sourcename AS Source, tblNtlogMessage.message AS Message FROM tblNtlog INNER JOIN tblNtlogSource ON tblNtlogSource.SourcenameID = tblNtlog.SourcenameID INNER JOIN tblAssets ON tblAssets.AssetID = tblNtlog.AssetID LEFT OUTER JOIN tblNtlogMessage ON tblNtlogMessage.MessageID = tblNtlog.MessageID LEFT OUTER JOIN tblComputersystem ON tblComputersystem.AssetID = tblNtlog.AssetID WHERE tblNtlog.Eventtype IN (1, 2) AND tblNtlog.SourcenameID = @sourcenameid AND tblNtlog.TimeGenerated >= DATEADD(day, -CAST(@lastdays AS int), GETDATE()) AND tblComputersystem.Domainrole < 2 ORDER BY tblNtlog.TimeGenerated DESC'),
       (N'Web50geteventsummaryAll', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, tblNtlog.TimeGenerated AS [Time], tblNtlog.Eventcode, tblNtlogSource.Sourcename AS Source, tblNtlogMessage.message AS Message FROM tblNtlog INNER JOIN tblNtlogSource ON tblNtlogSource.SourcenameID = tblNtlog.SourcenameID INNER JOIN tblAssets ON tblAssets.AssetID = tblNtlog.AssetID LEFT OUTER JOIN tblNtlogMessage ON tblNtlogMessage.MessageID = tblNtlog.MessageID LEFT OUTER JOIN tblComputersystem ON tblComputersystem.AssetID = tblNtlog.AssetID WHERE tblNtlog.Eventtype IN (1, 2) AND tblNtlog.SourcenameID = @sourcenameid AND tblNtlog.TimeGenerated >= DATEADD(day, -CAST(@lastdays AS int), GETDATE()) ORDER BY tblNtlog.TimeGenerated DESC'),
       (N'web50OIDAssets', N'SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.IPAddress, o.Label, o.[Key], o.Data, o.LastChanged FROM OidData o INNER JOIN tblAssets ON tblAssets.AssetID = o.AssetId WHERE o.Label = @label AND o.[Key] = @key ORDER BY tblAssets.AssetName')
GO

-- The asset pages' own lists: the quick search (@q the start, @qf any part of the text): assets
-- (type 1) by name, IP address or serial number, users (type 2) by name, software (type 3) and
-- IP addresses (type 4), with searchfield, line1, line2 and thumbnail as the search pages show
-- them; the asset's scan errors (web50errors, @AssetID), its change history (web50comphistory,
-- @comp: one row per change with the hour it falls in, the kind of item, its tracker code and
-- action) and its licence keys (web50hwSerials, @comp); the Windows operating systems by family
-- and version for the licence compliance page (web50OSlicenses: family, Version, graph).
INSERT INTO [dbo].[tsysDBobjects] ([DBobjName], [Query])
VALUES (N'web50fullsearch', N'SELECT TOP 100 r.type, r.searchfield, r.line1, r.line2, r.thumbnail FROM (SELECT 1 AS type, CAST(tblAssets.AssetID AS nvarchar(20)) AS searchfield, tblAssets.AssetName AS line1, ISNULL(tblAssets.IPAddress, '''') + '' '' + ISNULL(tblAssets.Description, '''') AS line2, tsysAssetTypes.AssetTypeIcon48 AS thumbnail FROM tblAssets LEFT OUTER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssets.AssetName LIKE @q OR tblAssets.IPAddress LIKE @q OR tblAssets.fqdn LIKE @q OR tblAssetCustom.Serialnumber LIKE @q UNION ALL SELECT 2, tblADusers.Userdomain + ''\'' + tblADusers.Username, ISNULL(tblADusers.Displayname, tblADusers.Username), ISNULL(tblADusers.Email, ''''), NULL FROM tblADusers WHERE tblADusers.Username LIKE @q OR tblADusers.Displayname LIKE @qf OR tblADusers.Email LIKE @q UNION ALL SELECT DISTINCT 3, u.SoftwareName, u.SoftwareName, ISNULL(u.SoftwarePublisher, ''''), NULL FROM Asset.SoftwareUni u WHERE u.SoftwareName LIKE @qf UNION ALL SELECT 4, tblAssets.IPAddress, tblAssets.IPAddress, tblAssets.AssetName, tblAssets.AssetName FROM tblAssets WHERE tblAssets.IPAddress LIKE @q) r ORDER BY r.type, r.line1'),
       (N'web50errors', N'SELECT CASE ISNULL(tblErrors.Type, 0) WHEN 1 THEN ''Access denied'' WHEN 2 THEN ''RPC server unavailable'' WHEN 3 THEN ''Name could not be resolved'' WHEN 4 THEN ''Port 135 closed'' WHEN 21 THEN ''WMI error'' ELSE ''Scanning error'' END AS ErrorMsg, ISNULL(tblErrors.CFGname, '''') AS CFGname, tblErrors.Errortext, tblErrors.Lastchanged FROM tblErrors WHERE tblErrors.AssetID = @AssetID ORDER BY tblErrors.Lastchanged DESC'),
       (N'web50comphistory', N'SELECT DATEADD(hour, DATEDIFF(hour, 0, h.lastchanged), 0) AS byhour, h.item, h.trackercode, h.action, h.lastchanged FROM (SELECT ''firstseen'' AS item, 0 AS trackercode, 1 AS action, Firstseen AS lastchanged FROM tblAssets WHERE AssetID = @comp AND Firstseen IS NOT NULL UNION ALL SELECT ''software'', Trackercode, Action, lastchanged FROM tblSoftwareHist WHERE AssetID = @comp UNION ALL SELECT ''usersingroup'', trackercode, NULL, lastchanged FROM tblusersingrouphist WHERE AssetID = @comp UNION ALL SELECT ''quickfixengineering'', Trackercode, Action, lastchanged FROM tblQuickFixEngineeringhist WHERE AssetID = @comp UNION ALL SELECT ''ieactivex'', trackercode, NULL, lastchanged FROM tblieactivexhist WHERE AssetID = @comp UNION ALL SELECT ''ieextensions'', trackercode, NULL, lastchanged FROM tblIEExtensionshist WHERE AssetID = @comp UNION ALL SELECT ''autorun'', Trackercode, Action, Lastchanged FROM tblAutorunhist WHERE AssetID = @comp UNION ALL SELECT ''shares'', Trackercode, Action, Lastchanged FROM tblSharesHist WHERE AssetID = @comp UNION ALL SELECT ''groups'', Trackercode, Action, Lastchanged FROM tblGroupsHist WHERE AssetID = @comp UNION ALL SELECT ''monitor'', trackercode, NULL, lastchanged FROM tblmonitorhist WHERE AssetID = @comp UNION ALL SELECT ''idecontroller'', trackercode, NULL, lastchanged FROM tblidecontrollerhist WHERE AssetID = @comp UNION ALL SELECT ''physicalmemory'', trackercode, NULL, lastchanged FROM tblphysicalmemoryhist WHERE AssetID = @comp UNION ALL SELECT ''physicalmemoryarray'', trackercode, NULL, lastchanged FROM tblphysicalmemoryarrayhist WHERE AssetID = @comp UNION ALL SELECT ''iebho'', trackercode, NULL, lastchanged FROM tblIEbhohist WHERE AssetID = @comp UNION ALL SELECT ''iebars'', trackercode, NULL, lastchanged FROM tblIEbarshist WHERE AssetID = @comp UNION ALL SELECT ''processor'', Trackercode, NULL, lastchanged FROM tblPROCESSORhist WHERE AssetID = @comp) h ORDER BY h.lastchanged DESC'),
       (N'web50hwSerials', N'SELECT Product, ProductID, Productkey, lastchanged FROM tblSerialnumber WHERE AssetID = @comp ORDER BY Product'),
       (N'web50OSlicenses', N'SELECT tsysOS.OSname AS family, ISNULL(tblAssets.Version, '''') AS Version, COUNT(tblAssets.AssetID) AS graph FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID INNER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode WHERE tblAssets.Assettype = -1 AND tblAssetCustom.State = 1 GROUP BY tsysOS.OSname, ISNULL(tblAssets.Version, '''') ORDER BY tsysOS.OSname, Version')
GO

-- The asset states the edit form offers (more are added under Configuration, Asset Pages): 1, the
-- state of active assets, which the asset counts and lists select and the service gives the assets
-- it finds (AssetCustomStateEnum), and 2, non-active.
INSERT INTO [dbo].[tblState] ([State], [Statename])
VALUES (N'1', N'Active'),
       (N'2', N'Non-active')
GO

-- The label sheets of the QR code dialog ("Select Document Type"; columns x rows a page): the default 5 x 3 and those
-- its script lays out.
INSERT INTO [dbo].[tsysLabelDocs] ([type])
VALUES (N'2 x 2'), (N'4 x 3'), (N'5 x 3'), (N'5 x 4'), (N'7 x 3'), (N'8 x 2'), (N'8 x 3')
GO

-- The kinds of deployment package step, in the order of the step dialog's sections (whose ids
-- are these names; the dialog's edit mode knows 1 as the installer, 3 killing a process and 4 a
-- script).
INSERT INTO [dbo].[tsysPackageStepTypes] ([StepType], [StepTypeName])
VALUES (1, 'Installer'), (2, 'Command'), (3, 'KillProcess'), (4, 'Script'), (5, 'Condition'), (6, 'MSIUninstaller')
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

-- The AWS regions a scanning target scans (AwsRegion, read by the scanning targets dialog and the AWS scanning job):
-- 0 stands for all regions (the job expands it into one target per active region), the others by their region code.
SET IDENTITY_INSERT [dbo].[AwsRegion] ON
INSERT INTO [dbo].[AwsRegion] ([ID], [Code], [Name], [Icon], [Active])
VALUES (0, N'all', N'All regions', N'aws16.png', 0),
       (1, N'us-east-1', N'US East (N. Virginia)', N'aws16.png', 1),
       (2, N'us-east-2', N'US East (Ohio)', N'aws16.png', 1),
       (3, N'us-west-1', N'US West (N. California)', N'aws16.png', 1),
       (4, N'us-west-2', N'US West (Oregon)', N'aws16.png', 1),
       (5, N'ca-central-1', N'Canada (Central)', N'aws16.png', 1),
       (6, N'eu-central-1', N'EU (Frankfurt)', N'aws16.png', 1),
       (7, N'eu-west-1', N'EU (Ireland)', N'aws16.png', 1),
       (8, N'eu-west-2', N'EU (London)', N'aws16.png', 1),
       (9, N'eu-west-3', N'EU (Paris)', N'aws16.png', 1),
       (10, N'eu-north-1', N'EU (Stockholm)', N'aws16.png', 1),
       (11, N'ap-northeast-1', N'Asia Pacific (Tokyo)', N'aws16.png', 1),
       (12, N'ap-northeast-2', N'Asia Pacific (Seoul)', N'aws16.png', 1),
       (13, N'ap-southeast-1', N'Asia Pacific (Singapore)', N'aws16.png', 1),
       (14, N'ap-southeast-2', N'Asia Pacific (Sydney)', N'aws16.png', 1),
       (15, N'ap-south-1', N'Asia Pacific (Mumbai)', N'aws16.png', 1),
       (16, N'sa-east-1', N'South America (Sao Paulo)', N'aws16.png', 1)
SET IDENTITY_INSERT [dbo].[AwsRegion] OFF
GO
