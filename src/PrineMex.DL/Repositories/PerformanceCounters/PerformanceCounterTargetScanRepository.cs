/*
 * Gives performance counter target scans only the generic data access of RepositoryBase, exposed
 * through IPerformanceCounterTargetScanRepository, and adds no members of its own.
 */
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.IDL.Toolkit;
using PrineMex.DL.Repositories.Base;
using EntityFramework.Toolkit;


namespace PrineMex.DL.Repositories.PerformanceCounters
{
    public class PerformanceCounterTargetScanRepository : RepositoryBase<PerformanceCounterTargetScan>, IPerformanceCounterTargetScanRepository
    {
        public PerformanceCounterTargetScanRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
