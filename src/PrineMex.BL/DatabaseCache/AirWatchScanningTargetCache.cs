/*
 * Loads the AirWatch scanning targets assigned to this server into the list held by the
 * ScanningTargetCache base, through the ReloadCachedItems override. Each reload opens a database
 * context, queries by ThisServer, and materialises the result before the context is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.BL.DatabaseCache
{
    public class AirWatchScanningTargetCache : ScanningTargetCache<AirWatchScanningTarget>
    {
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IAirWatchScanningTargetRepository _airWatchScanningTargetRepository;
        private readonly IScanConfig _scanConfig;

        /// <summary>
        /// Each dependency is checked up front, so a missing one fails at construction instead of
        /// at the first reload.
        /// </summary>
        public AirWatchScanningTargetCache(
            IDbContextFactory dbContextFactory,
            IAirWatchScanningTargetRepository airWatchScanningTargetRepository,
            IScanConfig scanConfig)
        {
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(STR.apq(-279165756));
            _airWatchScanningTargetRepository = airWatchScanningTargetRepository ?? throw new ArgumentNullException(STR.apq(-279165751));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(STR.apq(-279165762));
        }

        /// <summary>
        /// With no connection a new context is created; with one, the caller's connection is passed
        /// in. The other arguments are identical in both branches. ToList runs the query before the
        /// using block disposes the context.
        /// </summary>
        protected override List<AirWatchScanningTarget> ReloadCachedItems(System.Data.IDbConnection connection = null)
        {
            using (IDbContext dbContext = (connection == null)
                ? _dbContextFactory.Create(26, STR.apq(-279165789), STR.apq(-279165797))
                : _dbContextFactory.Create(connection, 26, STR.apq(-279165789), STR.apq(-279165797)))
            {
                return _airWatchScanningTargetRepository.GetByServerName(_scanConfig.ThisServer, dbContext).ToList();
            }
        }
    }
}
