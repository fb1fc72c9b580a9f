/*
 * Loads the Chrome OS scanning targets assigned to this server into the list held by the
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
    public class ChromeOsScanningTargetCache : ScanningTargetCache<ChromeOsScanningTarget>
    {
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IChromeOsScanningTargetRepository _chromeOsScanningTargetRepository;
        private readonly IScanConfig _scanConfig;

        /// <summary>
        /// Null dependencies are rejected at construction, so the reload path can use them without
        /// checks.
        /// </summary>
        public ChromeOsScanningTargetCache(
            IDbContextFactory dbContextFactory,
            IChromeOsScanningTargetRepository chromeOsScanningTargetRepository,
            IScanConfig scanConfig)
        {
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(STR.apq(-279165185));
            _chromeOsScanningTargetRepository = chromeOsScanningTargetRepository ?? throw new ArgumentNullException(STR.apq(-279165212));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(STR.apq(-279165207));
        }

        /// <summary>
        /// A new context is created unless a connection is supplied, with identical remaining
        /// arguments in both branches. ToList runs the query while the context is still open,
        /// before the using block disposes it.
        /// </summary>
        protected override List<ChromeOsScanningTarget> ReloadCachedItems(System.Data.IDbConnection connection = null)
        {
            using (IDbContext dbContext = (connection == null)
                ? _dbContextFactory.Create(28, STR.apq(-279165789), STR.apq(-279165218))
                : _dbContextFactory.Create(connection, 28, STR.apq(-279165789), STR.apq(-279165218)))
            {
                return _chromeOsScanningTargetRepository.GetByServerName(_scanConfig.ThisServer, dbContext).ToList();
            }
        }
    }
}
