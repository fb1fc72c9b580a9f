-- Rows the service reads at start (resource "populatedata", run by SchemaUpgrader on an empty
-- database). The schema version is the one this service's upgrader stops at, so no upgrade
-- script runs after the database is created.

INSERT INTO [dbo].[TsysConfig] ([Config], [Schemaversion], [LastUpdateCheck], [reportrefresh], [wolport], [default_language])
VALUES (N'', 295, GETDATE(), 0, 0, 0)
GO
