/*
 * Loads the Azure scanning targets assigned to this server into the list held by the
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
    public class AzureScanningTargetCache : ScanningTargetCache<AzureScanningTarget>
    {
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IAzureScanningTargetRepository _azureScanningTargetRepository;
        private readonly IScanConfig _scanConfig;

        /// <summary>
        /// Each dependency is checked up front, so a missing one fails at construction rather than
        /// during a reload.
        /// </summary>
        public AzureScanningTargetCache(
            IDbContextFactory dbContextFactory,
            IAzureScanningTargetRepository azureScanningTargetRepository,
            IScanConfig scanConfig)
        {
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(STR.apq(-279165053));
            _azureScanningTargetRepository = azureScanningTargetRepository ?? throw new ArgumentNullException(STR.apq(-279165048));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(STR.apq(-279165059));
        }

        /// <summary>
        /// A new context is created unless the caller supplies a connection to reuse, with the same
        /// remaining arguments in both branches. ToList forces the query to run before the context
        /// is disposed.
        /// </summary>
        protected override List<AzureScanningTarget> ReloadCachedItems(System.Data.IDbConnection connection = null)
        {
            using (IDbContext dbContext = (connection == null)
                ? _dbContextFactory.Create(26, STR.apq(-279165789), STR.apq(-279165086))
                : _dbContextFactory.Create(connection, 26, STR.apq(-279165789), STR.apq(-279165086)))
            {
                return _azureScanningTargetRepository.GetByServerName(_scanConfig.ThisServer, dbContext).ToList();
            }
        }
    }
}
