-- Views that the code reads by name (resource "views", run by SchemaUpgrader on an empty database).

-- Read by the report page (002_ASP/src/report.aspx.cs): the name of a deployment package by its id.
CREATE VIEW [dbo].[web4_commands]
AS
SELECT [PackageID], [PackageName]
FROM [dbo].[tsysPackages]
GO
