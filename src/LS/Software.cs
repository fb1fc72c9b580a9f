using System.Data;

namespace LS
{
    /// <summary>
    /// SQL Server licence compliance of the licence page (Software/licenses/licensecalcSQL.aspx).
    /// A licence is a server group of the SQL licences page (tblSQLLicenses): its licence type
    /// (tsysLicenseTypes), prices, owner and contact, the servers in it (tblSQLLicenseServers, by
    /// asset) and the licences bought for it (tblSQLLicenseOrders: servers and units, a unit
    /// being a processor, core, client access licence or month). In use are the group's servers
    /// and, per type, their processors (tblAssets), cores (tblProcessor), the users that logged
    /// on to them (tblCPlogoninfo) or the months of the term for each server. A server's SQL
    /// Server is named by version and edition (sql_server), as the SQL Server reports name it.
    /// </summary>
    public static class Software
    {
        private const string SqlServerName = "LTRIM(ISNULL(sql_server.DisplayVersion, '') + ' ' + ISNULL(sql_server.SkuName, ''))";

        /// <summary>
        /// One row per licence and SQL Server name of its servers (a licence without servers has
        /// one row with an empty Name), ordered by licence type, licence and name: TypeID,
        /// LicenseID, license, PricePerServer, PricePerTerm, ServersInUse, ServersPurchased,
        /// ServersMissing, InUse, Purchased, Missing, LicenseOwner, LicenseContact, Name and
        /// nrofservers. onlyMissing keeps the licences that lack servers or units.
        /// </summary>
        public static DataTable GetSQLServerLicenseCompliance(bool onlyMissing)
        {
            return DB.ExecuteDataset(@"SELECT c.TypeID, c.LicenseID, c.license, c.PricePerServer, c.PricePerTerm, c.ServersInUse, c.ServersPurchased,
    CASE WHEN c.TypeID IN (1, 4) AND c.ServersInUse > c.ServersPurchased THEN c.ServersInUse - c.ServersPurchased ELSE 0 END AS ServersMissing,
    c.InUse, c.Purchased, CASE WHEN c.TypeID <> 1 AND c.InUse > c.Purchased THEN c.InUse - c.Purchased ELSE 0 END AS Missing,
    c.LicenseOwner, c.LicenseContact, ISNULL(n.Name, '') AS Name, ISNULL(n.nrofservers, 0) AS nrofservers
FROM (SELECT l.LicenseTypeID AS TypeID, l.LicenseID, l.Name AS license, l.PricePerServer, l.PricePerTerm, l.LicenseOwner, l.LicenseContact,
        (SELECT COUNT(*) FROM tblSQLLicenseServers s WHERE s.LicenseID = l.LicenseID) AS ServersInUse,
        (SELECT ISNULL(SUM(o.ServersPurchased), 0) FROM tblSQLLicenseOrders o WHERE o.LicenseID = l.LicenseID) AS ServersPurchased,
        (SELECT ISNULL(SUM(o.UnitsPurchased), 0) FROM tblSQLLicenseOrders o WHERE o.LicenseID = l.LicenseID) AS Purchased,
        CASE l.LicenseTypeID
            WHEN 2 THEN (SELECT ISNULL(SUM(tblAssets.NrProcessors), 0) FROM tblSQLLicenseServers s INNER JOIN tblAssets ON tblAssets.AssetID = s.AssetID WHERE s.LicenseID = l.LicenseID)
            WHEN 3 THEN (SELECT ISNULL(SUM(CAST(tblProcessor.NumberOfCores AS int)), 0) FROM tblSQLLicenseServers s INNER JOIN tblProcessor ON tblProcessor.AssetID = s.AssetID WHERE s.LicenseID = l.LicenseID)
            WHEN 4 THEN (SELECT COUNT(DISTINCT tblCPlogoninfo.Domain + '\' + tblCPlogoninfo.Username) FROM tblSQLLicenseServers s INNER JOIN tblCPlogoninfo ON tblCPlogoninfo.AssetID = s.AssetID WHERE s.LicenseID = l.LicenseID)
            WHEN 5 THEN (SELECT COUNT(*) FROM tblSQLLicenseServers s WHERE s.LicenseID = l.LicenseID) * l.Term
            ELSE 0 END AS InUse
    FROM tblSQLLicenses l) c
LEFT OUTER JOIN (SELECT s.LicenseID, " + SqlServerName + @" AS Name, COUNT(DISTINCT s.AssetID) AS nrofservers
    FROM tblSQLLicenseServers s INNER JOIN sql_server ON sql_server.AssetId = s.AssetID
    GROUP BY s.LicenseID, " + SqlServerName + @") n ON n.LicenseID = c.LicenseID
WHERE c.TypeID IS NOT NULL AND (@onlymissing = 0 OR (c.TypeID IN (1, 4) AND c.ServersInUse > c.ServersPurchased) OR (c.TypeID <> 1 AND c.InUse > c.Purchased))
ORDER BY c.TypeID, c.LicenseID, Name", DB.NewDBParameter("@onlymissing", onlyMissing));
        }

        /// <summary>
        /// The licence types of a kind of software (3 is SQL Server) in their order: TypeID and
        /// LicenseTypeName; includeEmpty puts an empty choice (TypeID 0) first.
        /// </summary>
        public static DataTable GetLicenseTypes(int softwareType, bool includeEmpty)
        {
            return DB.ExecuteDataset(@"SELECT t.TypeID, t.LicenseTypeName FROM (
    SELECT 0 AS TypeID, '' AS LicenseTypeName WHERE @includeempty = 1
    UNION ALL SELECT LicenseTypeID, LicenseTypeName FROM tsysLicenseTypes WHERE SoftwareType = @softwaretype) t
ORDER BY t.TypeID", DB.NewDBParameter("@softwaretype", softwareType), DB.NewDBParameter("@includeempty", includeEmpty));
        }

        /// <summary>
        /// The SQL Server instances of servers that are in no licence: Name, AssetID, AssetName.
        /// </summary>
        public static DataTable GetSQLServersMissingLicense()
        {
            return DB.ExecuteDataset(@"SELECT " + SqlServerName + @" AS Name, tblAssets.AssetID, tblAssets.AssetName
FROM sql_server INNER JOIN tblAssets ON tblAssets.AssetID = sql_server.AssetId
WHERE NOT EXISTS (SELECT 1 FROM tblSQLLicenseServers s WHERE s.AssetID = sql_server.AssetId)
ORDER BY Name, tblAssets.AssetName");
        }
    }
}
