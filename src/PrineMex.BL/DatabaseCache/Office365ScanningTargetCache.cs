using System;
using System.Collections.Generic;
using System.Data;
using EntityFramework.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Class that keeps a cache of o365 scanning targets
    /// </summary>
    public class Office365ScanningTargetCache : ScanningTargetCache<Office365ScanningTarget>
    {
        private readonly IScanConfig _scanConfig;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IOffice365ScanningTargetRepository _office365ScanningTargetRepository;

        /// <summary>
        /// Constructor which needs all dependencies
        /// </summary>
        /// <param name="office365ScanningTargetRepository">The o365scanningtarget repository for accessing o365scanningtargets from the database</param>
        /// <param name="dbContextFactory">The dbcontextfactory used to create dbcontexts for the database access</param>
        /// <param name="scanConfig">The scanconfig where we fine define the servername for this instance of asset service</param>
        public Office365ScanningTargetCache(IOffice365ScanningTargetRepository office365ScanningTargetRepository, IDbContextFactory dbContextFactory, IScanConfig scanConfig)
        {
            // All three dependencies are required, so a missing one fails at construction time
            // instead of at the first reload.
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _office365ScanningTargetRepository = office365ScanningTargetRepository ?? throw new ArgumentNullException(nameof(office365ScanningTargetRepository));   
        }
        
        /// <summary>
        /// Method that queries the cache of all Office 365 scanning targets from the database
        /// Only returning the scanningtargets meant for this Asset Scanning Worker
        /// </summary>
        /// <param name="connection">The connection to use, maybe be null</param>
        /// <returns>List with Office365ScanningTarget objects</returns>
        protected override List<Office365ScanningTarget> ReloadCachedItems(IDbConnection connection = null)
        {
            // querying and filtering the list of all known o365scanningtargets,
            // this means that only the ones for this instance will come back
            using (var dbContext = connection == null ? _dbContextFactory.Create(25) : _dbContextFactory.Create(connection, 25))
            {
                // Only targets assigned to this server name are returned, so each instance caches
                // just its own Office 365 work.
                return _office365ScanningTargetRepository.GetByServerName(_scanConfig.ThisServer, dbContext);
            }
        }
    }
}
