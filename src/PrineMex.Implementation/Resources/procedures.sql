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
