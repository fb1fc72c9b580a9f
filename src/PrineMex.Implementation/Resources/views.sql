-- Views that the code reads by name (resource "views", run by SchemaUpgrader on an empty database).

-- Read by the report page (002_ASP/src/report.aspx.cs): the name of a deployment package by its id.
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
