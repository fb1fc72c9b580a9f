/*
 * Loads the AWS scanning regions assigned to this server into the list held by the
 * ScanningTargetCache base, through the ReloadCachedItems override. Each reload opens a database
 * context, optionally on the caller's connection, and queries by ThisServer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EntityFramework.Toolkit;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.BL.DatabaseCache
{
    public class AwsScanningRegionCache : ScanningTargetCache<AwsScanningRegion>
    {
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IAwsScanningRegionRepository _awsScanningTargetRepository;
        private readonly IScanConfig _scanConfig;

        /// <summary>
        /// Null dependencies are rejected here, so a reload never starts without them.
        /// </summary>
        public AwsScanningRegionCache(
            IDbContextFactory dbContextFactory,
            IAwsScanningRegionRepository awsScanningTargetRepository,
            IScanConfig scanConfig)
        {
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(STR.apq(-279165931));
            _awsScanningTargetRepository = awsScanningTargetRepository ?? throw new ArgumentNullException(STR.apq(-279165926));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(STR.apq(-279165937));
        }

        /// <summary>
        /// Uses the same two-branch context creation as the other target caches. The repository
        /// already returns a List, so the result is complete before the using block disposes the
        /// context.
        /// </summary>
        protected override List<AwsScanningRegion> ReloadCachedItems(IDbConnection connection = null)
        {
            using (IDbContext dbContext = (connection == null)
                ? _dbContextFactory.Create(30, STR.apq(-279165789), STR.apq(-279164940))
                : _dbContextFactory.Create(connection, 30, STR.apq(-279165789), STR.apq(-279164940)))
            {
                return _awsScanningTargetRepository.GetByServerName(_scanConfig.ThisServer, dbContext);
            }
        }
    }
}
