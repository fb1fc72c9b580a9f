/*
 * Loads the Intune scanning targets assigned to this scan server for the ScanningTargetCache base
 * to hold.
 */
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.BL.DatabaseCache
{
    public class IntuneScanningTargetCache : ScanningTargetCache<IntuneScanningTarget>
    {
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IIntuneScanningTargetRepository _intuneScanningTargetRepository;
        private readonly IScanConfig _scanConfig;

        public IntuneScanningTargetCache(IDbContextFactory dbContextFactory,
            IIntuneScanningTargetRepository intuneScanningTargetRepository, IScanConfig scanConfig)
        {
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _intuneScanningTargetRepository = intuneScanningTargetRepository ??
                                              throw new ArgumentNullException(
                                                  nameof(intuneScanningTargetRepository));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        /// <summary>
        /// With no connection the factory creates its own context; otherwise the context wraps the
        /// given connection. Filtering by server name is left to the repository's GetByServerName
        /// call, and the result is copied into a new list.
        /// </summary>
        protected override List<IntuneScanningTarget> ReloadCachedItems(IDbConnection connection = null)
        {
            using (var dbContext = (connection == null)
                       ? _dbContextFactory.Create(26, "", CaptionsIDL.Just_ScanningTargets)
                       : _dbContextFactory.Create(connection, 26, "", CaptionsIDL.Just_ScanningTargets))
            {
                return _intuneScanningTargetRepository.GetByServerName(_scanConfig.ThisServer, dbContext).ToList();
            }
        }
    }
}
