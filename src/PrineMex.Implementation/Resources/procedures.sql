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

-- The scanning servers with their options and mail settings (TsysASServersCache, whose ThisServer is the first
-- row). The cache runs the name as a batch, so @serviceType is not handed on: every server is listed, the one the
-- calling machine is (HOST_NAME()) first. lastscan and scannow, which no table holds, are typed constants.
CREATE PROCEDURE [dbo].[services_GetAssetServiceList] @serviceType nvarchar(60) = NULL
AS
SELECT s.[Servername] AS [ID], s.*,
       s.[SaddUser] AS [saddusers], s.[DelAssetRadarDays] AS [delassetraderdays],
       s.[WorkgroupScanning] AS [workgrouopscanning], s.[is64BitOs] AS [is64BitServer],
       s.[ProxyPasswordKeyHash] AS [proxyPasswordEncryptionKeyHash],
       CAST(NULL AS datetime) AS [lastscan], CAST(0 AS bit) AS [scannow],
       m.[SMTPserver], CAST(m.[SMTPport] AS int) AS [SMTPport], m.[SMTPFrom], m.[SMTPFromDisplay],
       m.[SMTPUsername], m.[SMTPPassword], CAST(m.[SMTPAuthenticate] AS bit) AS [SMTPAuthenticate]
FROM [dbo].[tsysASServers] s
LEFT JOIN [dbo].[tsysMailConfig] m ON m.[ServerName] = s.[Servername]
WHERE @serviceType IS NULL OR s.[Servername] = @serviceType
ORDER BY CASE WHEN s.[Servername] = HOST_NAME() THEN 0 ELSE 1 END, s.[Servername]
GO
