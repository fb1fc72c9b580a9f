using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.IDL.Toolkit;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Class that keeps a cache for performance counters
    /// </summary>
    public class PerformanceCounterTargetsCache : ScanningTargetCache<PerformanceCounterTarget>
    {
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IPerformanceCounterTargetRepository _performanceCounterTargetRepository;

        /// <summary>
        /// Constructor that needs all the dependencies
        /// </summary>
        /// <param name="dbContextFactory">used to create DbContext's when loading performance counters from database</param>
        /// <param name="performanceCounterTargetRepository">repository used for loading all performance counters from database</param>
        public PerformanceCounterTargetsCache(IDbContextFactory dbContextFactory, IPerformanceCounterTargetRepository performanceCounterTargetRepository)
        {
            // Both dependencies are required, so a missing one fails at construction time instead
            // of at the first reload.
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _performanceCounterTargetRepository = performanceCounterTargetRepository ?? throw new ArgumentNullException(nameof(performanceCounterTargetRepository));
        }
        
        /// <summary>
        /// Method that queries the perf counter targets from repository and returns a list of them
        /// </summary>
        /// <param name="connection">The connection to use, may be null</param>
        /// <returns>The perf counter targets</returns>
        protected override List<PerformanceCounterTarget> ReloadCachedItems(IDbConnection connection = null)
        {
            // create dbcontext, it is disposed after loading
            using (var dbContext = connection == null ? _dbContextFactory.Create(24) : _dbContextFactory.Create(connection, 24))
            {
                // Unlike the server-specific caches, this loads every target with its children and
                // applies no server filter.
                return _performanceCounterTargetRepository.GetAllWithChildren(dbContext).ToList();
            }
        }
    }
}
