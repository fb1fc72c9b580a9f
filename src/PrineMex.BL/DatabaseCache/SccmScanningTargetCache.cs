using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Class that keeps a cache for sccm scanning targets
    /// </summary>
    public class SccmScanningTargetCache : ScanningTargetCache<SccmScanningTarget>
    {
        private readonly ISccmScanningTargetRepository _sccmScanningTargetRepository;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IScanConfig _scanConfig;

        /// <summary>
        /// Constructor which needs all dependencies
        /// </summary>
        /// <param name="dbContextFactory">used to create dbcontexts for the access of the database</param>
        /// <param name="sccmScanningTargetRepository">used to get all the sccmscanningtargets from the database</param>
        /// <param name="scanConfig">the scanconfig where currently we fine define the servername of this asset scanning worker</param>
        public SccmScanningTargetCache(IDbContextFactory dbContextFactory, ISccmScanningTargetRepository sccmScanningTargetRepository, IScanConfig scanConfig)
        {
            // All dependencies are required, so a missing one fails at construction time instead
            // of at the first reload.
            _sccmScanningTargetRepository = sccmScanningTargetRepository ?? throw new ArgumentNullException(nameof(sccmScanningTargetRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        /// <summary>
        /// Method that loads the scanning targets from the database
        /// </summary>
        /// <returns>List of scanning taget objects defined for the current asset service</returns>
        protected override List<SccmScanningTarget> ReloadCachedItems(IDbConnection connection = null)
        {
            // querying and filtering the list of all known sccmscanningtargets,
            // this means that only the ones for this instance will come back
            using (var dbContext = connection == null ? _dbContextFactory.Create(27) : _dbContextFactory.Create(connection, 27))
            {
                // Define the server name which is used as a filter when retrieving the SccmScanningTargets
                return _sccmScanningTargetRepository.GetByServerName(_scanConfig.ThisServer, dbContext).ToList();   
            }
        }
    }
}
