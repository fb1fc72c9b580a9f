/*
 * Stores the SQL Server instances found on an asset, either scanned over WMI or passed in
 * directly. SaveSqlServers is the central path: it deletes the asset's existing instances, stamps
 * timestamps, fills empty child collections, and then saves each instance through
 * SaveSqlServerEntity. SaveSqlServerEntity may cut an instance down to its service name, links it
 * to an existing cluster with the same name, and adds or updates it. The shared ContextManager
 * pattern lets each method run in a context it is given or in one built from the factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using EntityFramework.Toolkit;
using Ralvorix.Scanning.Wmi;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.SQL_Server;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;

namespace PrineMex.BL
{
    public class SqlServerManager : ISqlServerManager
    {
        private readonly ISqlServerRepository _sqlServerRepository;
        private readonly ISqlServerClusterRepository _sqlServerClusterRepository;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IWmiSqlServerManager _wmiSqlServerManager;
        /// <summary>
        /// Supplies the database's clock, so LastChanged values are written in database time rather
        /// than the scanning machine's time.
        /// </summary>
        private readonly IDateTimeService _dateTimeService;

        public SqlServerManager(
            ISqlServerRepository sqlServerRepository,
            ISqlServerClusterRepository sqlServerClusterRepository,
            IDbContextFactory dbContextFactory,
            IWmiSqlServerManager wmiSqlServerManager,
            IDateTimeService dateTimeService)
        {
            _sqlServerRepository = sqlServerRepository ?? throw new ArgumentNullException(nameof(sqlServerRepository));
            _sqlServerClusterRepository = sqlServerClusterRepository ?? throw new ArgumentNullException(nameof(sqlServerClusterRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _wmiSqlServerManager = wmiSqlServerManager ?? throw new ArgumentNullException(nameof(wmiSqlServerManager));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public void AddOrUpdateSqlServer(SqlServer sqlInstance, IDbContext dbContext)
        {
            _sqlServerRepository.AddOrUpdateAndSave(sqlInstance, dbContext);
        }

        public SqlServer GetSqlServerByServiceName(string sqlServerServiceName, IDbContext dbContext)
        {
            return _sqlServerRepository.FirstOrDefault(x => x.ServiceName == sqlServerServiceName, dbContext);
        }

        public void RemoveSqlServersByAssetId(int assetId, IDbContext dbContext)
        {
            // Loads the asset's SqlServer rows by filtering on AssetId, then removes them in one
            // call that also saves.
            var sqlServersToRemove = _sqlServerRepository.GetAll(dbContext).Where(sqlServer => sqlServer.AssetId == assetId);
            _sqlServerRepository.RemoveAndSaveMultiple(sqlServersToRemove, dbContext);
        }

        public SqlServerCluster GetSqlClusterByName(string clusterName, IDbContext dbContext)
        {
            return _sqlServerClusterRepository.FirstOrDefault(x => x.Name == clusterName, dbContext);
        }

        /// <summary>
        /// Runs the WMI scan with the given scope and credentials and saves the result; the save
        /// call gets no context argument, so SaveSqlServers receives its default null.
        /// </summary>
        public void ScanSqlServersOfAsset(int assetId, bool isSqlServerScanningAllowed, ManagementScope scope, ConnectionOptions connectionOptions, IDbContext context = null)
        {
            var sqlInstancesOfAsset = _wmiSqlServerManager.ScanSqlServerInfo(scope, connectionOptions);
            SaveSqlServers(sqlInstancesOfAsset, assetId, isSqlServerScanningAllowed);
        }

        public void SaveSqlServer(SqlServer sqlServer, int assetId, bool isSqlServerScanningAllowed = true, IDbContext context = null)
        {
            // A null instance is a no-op rather than an error.
            if (sqlServer is null)
            {
                return;
            }

            // Wraps the single instance in a list, so one-instance and many-instance saves share
            // one path, including the delete of the asset's existing instances.
            SaveSqlServers(new List<SqlServer>(1) { sqlServer }, assetId, isSqlServerScanningAllowed, context);
        }

        public void SaveSqlServers(List<SqlServer> sqlServers, int assetId, bool isSqlServerScanningAllowed = true, IDbContext context = null)
        {
            // Null or empty input returns before anything is deleted, so an empty scan leaves the
            // asset's stored instances untouched.
            if (sqlServers.IsNullOrEmpty())
            {
                return;
            }

            using ContextManager contextManager = new(_dbContextFactory, context);

            // Existing instances are deleted before the new ones are saved, so the stored set is
            // replaced by this list rather than merged with it.
            RemoveSqlServersByAssetId(assetId, contextManager.Context);
            // One timestamp is read for the whole batch, so every instance saved in this call
            // shares the same LastChanged.
            DateTime lastChanged = _dateTimeService.GetDatabaseDateTime();

            // modify database instances (for instance, convert null into empty collections so that they
            // can be removed from the client instance if they're not returned by this scanning run)
            foreach (SqlServer cur in sqlServers)
            {
                cur.LastChanged = lastChanged;
                cur.Databases?.ForEach(d =>
                {
                    // Databases and backup sets that already carry a LastChanged keep it; only
                    // missing values get this run's time.
                    d.LastChanged = d.LastChanged is null ? lastChanged : d.LastChanged.Value;
                    d.TableInfoList ??= new List<SqlServerTableInfo>();
                    d.BackupSetList ??= new List<SqlServerBackupSet>();

                    d.BackupSetList.ForEach(bs =>
                    {
                        bs.LastChanged = bs.LastChanged is null ? lastChanged : bs.LastChanged.Value;
                    });
                });

                // Each instance is saved here in the shared context, and SaveSqlServerEntity calls
                // SaveChanges itself, so earlier instances are already persisted if a later one
                // fails.
                SaveSqlServerEntity(cur, assetId, contextManager.Context, isSqlServerScanningAllowed);
            }

            // Final save in the outer context, covering any pending changes left after the
            // per-instance saves.
            contextManager.SaveChanges();
        }

        private void SaveSqlServerEntity(SqlServer sqlServer, int assetId, IDbContext context, bool isSqlServerScanningAllowed)
        {
            if (!isSqlServerScanningAllowed)
            {
                // When scanning is not allowed, the instance is replaced by a copy with only
                // ServiceName and AssetId, so Databases, Cluster and the preparation done in
                // SaveSqlServers are dropped.
                sqlServer = ReduceSqlServerInfo(sqlServer);
            }

            // Set after the reduction, so the asset id always comes from the parameter and not
            // from the scanned object.
            sqlServer.AssetId = assetId;
            using ContextManager contextManager = new(_dbContextFactory, context);

            if (sqlServer.Cluster != null)
            {
                // Looks up a stored cluster with the same name; if one is found, the instance
                // points to that row, and if none is found, the scanned cluster object stays
                // attached as it is.
                var cluster = GetSqlClusterByName(sqlServer.Cluster.Name, contextManager.Context);

                if (cluster != null)
                {
                    sqlServer.Cluster = cluster;
                    sqlServer.ClusterId = cluster.Id;
                }
            }

            // A fresh database time is read here and written to the instance and to all its
            // databases, replacing the per-database values set in SaveSqlServers.
            DateTime lastChanged = _dateTimeService.GetDatabaseDateTime();
            sqlServer.LastChanged = lastChanged;
            sqlServer.Databases?.ForEach(db => db.LastChanged = lastChanged);
            AddOrUpdateSqlServer(sqlServer, contextManager.Context);
            contextManager.SaveChanges();
        }

        /// <summary>
        /// Returns a new object and leaves the argument unchanged; every field other than
        /// ServiceName and AssetId is left at its default.
        /// </summary>
        public SqlServer ReduceSqlServerInfo(SqlServer sqlServer)
        {
            return new SqlServer
            {
                ServiceName = sqlServer.ServiceName,
                AssetId = sqlServer.AssetId
            };
        }
    }
}
