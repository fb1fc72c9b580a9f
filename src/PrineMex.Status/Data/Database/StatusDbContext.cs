/*
 * Reads scan-queue, database-size, asset-server and scan-status figures from a SQL Server database
 * through Entity Framework, mostly as raw SQL mapped onto small result types. The two queue
 * methods use LINQ over a DbSet, while the rest issue SQL through Database.SqlQuery and pass
 * server names as SqlParameter values. Two fields act as lazy caches on the context:
 * CacheCloudInfoAsync must run before GetIsPrimaryScanningServer gives a meaningful answer, and
 * the clock offset is fetched on the first DateTimeAsUtcAsync call and reused afterwards.
 * GetAssetServerInfoAsync loads the server list, then fills each entry's counts through a private
 * per-server query.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using PrineMex.Status.Data.Database.Model;
using PrineMex.Status.Data.Domain;
using Ralvorix.ServiceStatusAPI.GRPC;
using System.Data.SqlClient;
using System;
using static Ralvorix.ServiceStatusAPI.GRPC.ScanServerData.Types;

namespace PrineMex.Status.Data.Database
{
    /// <summary>
    /// Holds per-instance caches, so reuse across calls keeps stale clock offset and cloud server
    /// name.
    /// </summary>
    public class StatusDbContext : DbContext
    {
        /// <summary>
        /// Supplies the connection string, the SQL Server display name and version, and the Express
        /// flag used when computing free space; the parameterless constructor does not assign it.
        /// </summary>
        private readonly IStatusServiceIntegrationConfiguration _config;
        /// <summary>
        /// Null until GetDatabaseTimeDiffAsync first runs; afterwards it holds the minute offset
        /// for the rest of this context's life.
        /// </summary>
        private int? _datetimeDiff;
        /// <summary>
        /// Set only by CacheCloudInfoAsync and null until then, so before that call
        /// GetIsPrimaryScanningServer returns false for any non-null name.
        /// </summary>
        private string _scanServerNameConnectedToCloud;

        /// <summary>
        /// Calls DbContext's parameterless constructor, so the connection comes from Entity
        /// Framework's naming convention rather than configuration.
        /// </summary>
        protected StatusDbContext() : base() { }

        /// <summary>
        /// Hands the configured connection string to DbContext, which uses it for every query in
        /// this class.
        /// </summary>
        public StatusDbContext(IStatusServiceIntegrationConfiguration config) : base(config.DatabaseConnectionString)
        {
            _config = config;
        }

        public DbSet<ScanningQueueDatabaseRecord> ScanningQueueDatabaseRecords { get; set; }

        public DbSet<CloudConfigurationRecord> CloudConfigRecords { get; set; }

        /// <summary>
        /// Sorting and the 100-row limit run in SQL because the ranking is an expression tree;
        /// AsNoTracking keeps the returned rows out of the change tracker.
        /// </summary>
        public Task<List<ScanningQueueDatabaseRecord>> GetScanningQueueInfoAsync()
        {
            // Returns at most 100 rows, in processing order first, then with priority jobs ahead
            // within each group.
            return ScanningQueueDatabaseRecords
                .OrderBy(ScanProgressTypeOrder())
                .ThenByDescending(x => x.Priority)
                .Take(100)
                .AsNoTracking()
                .ToListAsync();
        }

        /// <summary>
        /// The count runs in SQL for one progress state and returns 0 when no row matches.
        /// </summary>
        public Task<int> GetCountByTypeAsync(ScanProgressType scanType)
        {
            return ScanningQueueDatabaseRecords.CountAsync(x => x.ScanType == scanType);
        }

        /// <summary>
        /// Rank order: InProcess 0, InIPProcess 1, InQueue 2, InIPQueue 3, anything else 4.
        /// </summary>
        private static Expression<Func<ScanningQueueDatabaseRecord, int>> ScanProgressTypeOrder()
        {
            // Kept as an expression tree rather than a delegate so OrderBy can translate the
            // nested conditionals into SQL; the test order differs from the rank order, so for
            // example an InIPProcess row fails three tests before it gets 1.
            return (p => p.ScanType == ScanProgressType.InQueue
                    ? 2
                    : p.ScanType == ScanProgressType.InProcess
                        ? 0
                        : p.ScanType == ScanProgressType.InIPQueue
                            ? 3
                            : p.ScanType == ScanProgressType.InIPProcess
                                ? 1
                                : 4);
        }


        /// <summary>
        /// Sums pages over every index and allocation unit of the table, so index storage counts
        /// toward TotalSize along with the data.
        /// </summary>
        public virtual Task<JournalSizeRowCount> GetJournalSizeAndRowCountAsync()
        {
            // Pages are 8 KB, so total_pages / 128 gives megabytes; for example 25600 pages gives
            // 200. Integer division drops the fraction before the cast.
            const string sql = @"SELECT  p.rows AS RowCounts, 
                                CAST(SUM(a.total_pages) / 128 AS NUMERIC(36, 2)) AS TotalSize
                        FROM        sys.tables t
                        INNER JOIN  sys.indexes i ON t.OBJECT_ID = i.object_id
                        INNER JOIN  sys.partitions p ON i.object_id = p.OBJECT_ID AND i.index_id = p.index_id
                        INNER JOIN  sys.allocation_units a ON p.partition_id = a.container_id
                        INNER JOIN  sys.schemas s ON t.schema_id = s.schema_id
                        WHERE       t.Name = 'tblAssetJournal'
                        GROUP       BY t.Name, s.Name, p.Rows;";

            // Grouping by p.rows yields one row per distinct partition row count; SingleAsync
            // throws unless there is exactly one such row.
            return Database.SqlQuery<JournalSizeRowCount>(sql).SingleAsync();
        }

        /// <summary>
        /// Runs three separate queries (file sizes, server name, edition) and combines them with
        /// configuration values into string fields.
        /// </summary>
        public virtual async Task<DatabaseInfo> GetDatabaseInfoAsync()
        {
            // SIZE is in 8 KB pages, so dividing by 128 gives megabytes; Available is allocated
            // minus used space.
            var sizeInfo = await Database.SqlQuery<QueryableDatabaseInfo>(
                @"SELECT CAST(SUM(SIZE / 128) AS INT) AS 'Size' ,
                                                    CAST(SUM(SIZE / 128.0 - CAST(FILEPROPERTY(name, 'SpaceUsed') AS int) / 128.0) AS INT) AS 'Available'
                                            FROM sys.database_files;")
                                            .SingleAsync();
            // A null result becomes an empty string, so InstanceName is never null.
            string instanceName = await Database.SqlQuery<string>("SELECT @@servername")
            .SingleOrDefaultAsync() ?? string.Empty;
            // Falls back to an empty string so the details text is built without a null edition.
            string edition = await Database.SqlQuery<string>("SELECT SERVERPROPERTY('Edition') AS [Edition]")
                .SingleOrDefaultAsync() ?? string.Empty;
            // Version and friendly name come from configuration; only the edition is read from the
            // server.
            var details = $"{_config.SqlServerFriendlyName} (version: {_config.SqlServerVersionFull}) {edition}";
            // Server and database names are parsed from the configured connection string instead
            // of being queried, giving Connection in the form server\catalog.
            var conn = new SqlConnectionStringBuilder(_config.DatabaseConnectionString);
            // Example: Size 500 and Available 200 give UsedSize 300; with IsSqlExpress set,
            // AvailableSize is 10240 - 300 = 9940, otherwise it is 200. All figures are whole
            // megabytes.
            return new DatabaseInfo()
            {
                Connection = conn.DataSource + "\\" + conn.InitialCatalog,
                Size = sizeInfo.Size.ToString(),
                AvailableSize = _config.IsSqlExpress ? (10240 - (sizeInfo.Size - sizeInfo.Available)).ToString() : sizeInfo.Available.ToString(),
                UsedSize = (sizeInfo.Size - sizeInfo.Available).ToString(),
                Details = details,
                InstanceName = instanceName
            };
        }

        /// <summary>
        /// Must run before GetIsPrimaryScanningServer; calling it again replaces the cached name
        /// with the current first row.
        /// </summary>
        public virtual async Task CacheCloudInfoAsync()
        {
            // Takes the first row only; with no rows the name stays null and no server is primary.
            _scanServerNameConnectedToCloud = await Database.SqlQuery<string>(
                "SELECT ScanningServerName as AssetServerName FROM tsyscloudconfiguration")
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Runs one count query per server after loading the server list.
        /// </summary>
        public virtual async Task<IEnumerable<AssetServerDatabaseInfo>> GetAssetServerInfoAsync()
        {
            // Only name and version are read here; the count properties stay unset until the loop
            // below fills them.
            const string sql = @"SELECT Servername AS AssetServerName, Version FROM tsysASServers";
            var asServerInfo = await Database.SqlQuery<AssetServerDatabaseInfo>(sql).ToListAsync();
            // Each count query is awaited before the next, as one context does not allow
            // overlapping async queries; with N servers this makes N + 1 round trips.
            foreach (var asServer in asServerInfo)
            {
                // The returned object only carries the two counts; its name and version are not
                // used.
                var counts = await GetLastScannedCountInfoAsync(asServer.AssetServerName);
                asServer.NewAssetsLast30Days = counts.NewAssetsLast30Days;
                asServer.TotalScannedAssets = counts.TotalScannedAssets;
            }

            // Returns the same list objects, now with counts set; an empty server table gives an
            // empty list.
            return asServerInfo;
        }

        /// <summary>
        /// Case-sensitive exact match against the cached cloud server name.
        /// </summary>
        public virtual bool GetIsPrimaryScanningServer(string assetServerName)
        {
            // Two nulls compare equal, so a null name matches when no cloud row was cached.
            return string.Equals(assetServerName, _scanServerNameConnectedToCloud, StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Checks run in order: not polled within 90 seconds of server time means ServerDown, then
        /// any current scan means Scanning, then any asset error means Errors.
        /// </summary>
        public virtual async Task<ScanServerStatus> GetStatusInfoAsync(string asServerName)
        {
            // A server counts as up only if Servicelastpolled lies within the last 90 seconds by
            // the database clock; one polled at 12:00:00 stays up until 12:01:30.
            const string activeSql =
                @"SELECT Servername FROM tsysASServers WHERE (Servicelastpolled >= DATEADD(s, - 90, GETDATE())) AND (Servername = @servername)";
            var serverName = await Database.SqlQuery<string>(activeSql, new SqlParameter("servername", asServerName))
                .FirstOrDefaultAsync();
            // No row, whether the server is unknown or its poll is stale, yields null and maps to
            // ServerDown.
            if (string.IsNullOrWhiteSpace(serverName))
            {
                return ScanServerStatus.ServerDown;
            }

            // This query names the schema explicitly and, like the other queries, uses the
            // connection's catalog.
            const string countSqlCurrentScan = @"SELECT COUNT([ScanID]) As ScanningCount FROM [dbo].[tsysCurrentScans] WHERE (Scanserver = @servername)";
            // FirstOrDefault gives 0 if no row comes back, which is treated as not scanning.
            var currentCount = await Database.SqlQuery<int>(countSqlCurrentScan, new SqlParameter("servername", asServerName)).FirstOrDefaultAsync();
            if (currentCount > 0)
            {
                return ScanServerStatus.Scanning;
            }

            // Counts distinct assets that have at least one error row, so many errors on one asset
            // count once.
            const string errorSql = @"SELECT COUNT(DISTINCT e.AssetId) AS errorCount 
                                FROM tblErrors e 
                                JOIN tblAssets a ON a.AssetID = e.AssetID 
                                WHERE a.Scanserver = @ScanServer";

            // COUNT always returns one row, so SingleAsync does not throw here.
            var errorCount = await Database.SqlQuery<int>(errorSql, new SqlParameter("ScanServer", asServerName)).SingleAsync();
            // Success is returned only when the server was polled recently, has no current scans
            // and none of its assets has errors.
            return errorCount > 0 ? ScanServerStatus.Errors : ScanServerStatus.Success;
        }

        /// <summary>
        /// Both counts come back as columns of one row. The inner joins leave out assets that have
        /// no tblAssetCustom row or no matching asset type, while the left join to locations drops
        /// no rows.
        /// </summary>
        private Task<AssetServerDatabaseInfo> GetLastScannedCountInfoAsync(string asServerName)
        {
            // New means first seen within 30 days of server time; asset type 66 is left out of the
            // new count only.
            const string sql = @"SELECT 
                                                        (SELECT count(distinct tblAssets.AssetID)
                                                        FROM tblAssets   
                                                        INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID   
                                                        LEFT OUTER JOIN tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID   
                                                        INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType  
                                                        WHERE (tblAssets.Firstseen > DATEADD(DAY, -30, GETDATE())) AND (tblAssets.Assettype <> 66)  
                                                        and tblAssets.Scanserver = @ScanServer) AS newAssetsLast30Days,
                                                        (SELECT count(distinct tblAssets.AssetID)
                                                        FROM tblAssets   
                                                        INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID   
                                                        LEFT OUTER JOIN tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID   
                                                        INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType  
                                                        WHERE tblAssets.Scanserver = @ScanServer) AS totalScannedAssets";

            // Two scalar subqueries always give exactly one row, so an unknown server gets both
            // counts as 0 rather than an exception.
            return Database.SqlQuery<AssetServerDatabaseInfo>(sql, new SqlParameter("ScanServer", asServerName)).SingleAsync();
        }

        /// <summary>
        /// Removes the database clock offset in minutes, then stamps the result as UTC.
        /// </summary>
        public virtual async Task<DateTime> DateTimeAsUtcAsync(DateTime dateTime)
        {
            // Example: with an offset of 120, 14:30 becomes 12:30 and is marked UTC; the input's
            // Kind is ignored and only the ticks carry over.
            var offsetedDate = dateTime.AddMinutes(-await GetDatabaseTimeDiffAsync());
            return new DateTime(offsetedDate.Ticks, DateTimeKind.Utc);
        }

        /// <summary>
        /// Returns null when no target table has a scan time for the server.
        /// </summary>
        public virtual Task<ScanningTargetInfo> GetLastMessageAsync(string asServerName)
        {
            // Takes the latest scan time across all target tables; MAX rows with no data are null
            // and filtered out, and FirstOrDefault over the descending order picks the newest.
            const string sql = @"
                SELECT ISNULL(scantype, '') AS [Name], LastScanned AS LastScanned
                    FROM
                    (
                        SELECT 'Active Directory Domain' AS scantype, MAX(LastScanned) AS LastScanned
                        FROM tsysASDomains
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'Workgroup' AS scantype, MAX(LastScanned) AS LastScanned
                        FROM tsysASWorkgroups
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'IP Range' AS scantype, MAX(LastIPscan) AS LastScanned
                        FROM tsysIPScanRanges
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'Asset Group' AS scantype, MAX(LastAssetTypescan) AS LastScanned
                        FROM tsysAssetGroupScan
                        WHERE tsysAssetGroupScan.Type = '1' AND Servername = @ScanServer
                        UNION ALL
                        SELECT 'Asset Type' AS scantype, MAX(LastAssetTypescan) AS LastScanned
                        FROM tsysAssetGroupScan
                        WHERE tsysAssetGroupScan.Type = '2' AND Servername = @ScanServer
                        UNION ALL
                        SELECT 'Asset Report' AS scantype, MAX(LastAssetTypescan) AS LastScanned
                        FROM tsysAssetGroupScan
                        WHERE tsysAssetGroupScan.Type = '3' AND Servername = @ScanServer
                        UNION ALL
                        SELECT 'Windows Computer' AS scantype, MAX(LastScanned)
                        FROM tsysAdsischedule
                        WHERE scantype = 1 AND Servername = @ScanServer
                        UNION ALL
                        SELECT 'Active Directory Computer Path' AS scantype, MAX(LastScanned)
                        FROM tsysAdsischedule
                        WHERE scantype = 2 AND Servername = @ScanServer
                        UNION ALL
                        SELECT 'Active Directory User Path' AS scantype, MAX(LastScanned)
                        FROM tsysUserSchedule
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'Windows Computer (Eventlog only)' AS scantype, MAX(LastScanned)
                        FROM tsyslogschedule
                        WHERE scantype = 1 AND Servername = @ScanServer
                        UNION ALL
                        SELECT 'Active Directory Path (Eventlog only)' AS scantype, MAX(LastScanned)
                        FROM tsyslogschedule
                        WHERE scantype = 2 AND Servername = @ScanServer
                        UNION ALL
                        SELECT 'AWS Region' AS scantype, MAX(Lastscanned)
                        FROM tsysAWSScanningRegion
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'Office 365' AS scantype, MAX(Lastscanned)
                        FROM tsysO365ScanningTarget
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'Azure' AS scantype, MAX(Lastscanned)
                        FROM tsysAzureScanningTarget
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'Intune' AS scantype, MAX(Lastscanned)
                        FROM tsysIntuneScanningTarget
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'Chrome OS' AS scantype, MAX(LastScanned)
                        FROM tsysChromeOsScanningTarget
                        WHERE ServerName = @ScanServer
                        UNION ALL
                        SELECT 'AirWatch' AS scantype, MAX(Lastscanned)
                        FROM tsysAirWatchScanningTarget
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'SCCM' AS scantype, MAX(LastScanned)
                        FROM tsysSccmScanningTarget
                        WHERE ServerName = @ScanServer
                    ) AS scope
                    WHERE scope.LastScanned IS NOT NULL
                    ORDER BY LastScanned DESC;
                    ";

            // ISNULL keeps Name non-null; when two targets share the newest LastScanned, SQL
            // Server decides which row comes first.
            return Database.SqlQuery<ScanningTargetInfo>(sql, new SqlParameter("ScanServer", asServerName))
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Offset of the database clock from UTC in whole minutes, computed once per context.
        /// </summary>
        private async Task<int> GetDatabaseTimeDiffAsync()
        {
            const string sql = "SELECT GetDate()";
            // After the first call every later call returns here without a query, so the offset is
            // not refreshed for this context.
            if (_datetimeDiff != null)
            {
                return _datetimeDiff.GetValueOrDefault();
            }

            // Subtracting UtcNow from the server's local GETDATE gives its offset from UTC, plus
            // any drift between the two clocks and the query time.
            var date = await Database.SqlQuery<DateTime>(sql).SingleAsync();
            var diff = date.Subtract(DateTime.UtcNow);
            // Seconds are dropped; for example a difference of 1:59:40 gives 119.
            _datetimeDiff = (diff.Hours * 60) + diff.Minutes;
            // When the server clock is ahead, one minute is added, rounding the truncated minutes
            // up.
            if (DateTime.UtcNow < date)
            {
                // For a server 1:59:40 ahead this gives 120; when it is behind by 1:59:40, Hours
                // and Minutes are both negative, so the result is -119 with no step added.
                _datetimeDiff = _datetimeDiff + 1;
            }

            return _datetimeDiff.GetValueOrDefault();
        }
    }
}
