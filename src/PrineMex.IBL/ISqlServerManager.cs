/*
 * Manages SQL Server instance records: add or update, find by service name, find a cluster by
 * name, remove by asset, scan an asset over WMI, and save one or many. On the save methods
 * isSqlServerScanningAllowed defaults to true and the context defaults to null.
 * ReduceSqlServerInfo takes and returns a SqlServer without any context.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.SQL_Server;
using System.Collections.Generic;
using System.Management;

namespace PrineMex.IBL {
    public interface ISqlServerManager {
        void AddOrUpdateSqlServer(SqlServer sqlInstance, IDbContext dbContext);
        SqlServer GetSqlServerByServiceName(string sqlServerServiceName, IDbContext dbContext);
        void RemoveSqlServersByAssetId(int assetId, IDbContext dbContext);
        SqlServerCluster GetSqlClusterByName(string clusterName, IDbContext dbContext);

        /// <summary>
        /// Needs a ManagementScope and ConnectionOptions for the WMI connection, plus the flag
        /// saying scanning is allowed.
        /// </summary>
        void ScanSqlServersOfAsset(int assetId, bool isSqlServerScanningAllowed, ManagementScope scope, ConnectionOptions connectionOptions, IDbContext context = null);

        void SaveSqlServers(List<SqlServer> sqlServers, int assetId, bool isSqlServerScanningAllowed = true, IDbContext context = null);

        void SaveSqlServer(SqlServer sqlServer, int assetId, bool isSqlServerScanningAllowed = true, IDbContext context = null);

        SqlServer ReduceSqlServerInfo(SqlServer sqlServer);
    }
}
