/*
 * Gives scan metric identifiers only the generic data access of RepositoryBase, exposed through
 * IPerformanceCountersScanMetricIdentifierRepository, and adds no members of its own.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.PerformanceCounters
{
    public class PerformanceCountersScanMetricIdentifierRepository : RepositoryBase<ScanMetricIdentifier>, IPerformanceCountersScanMetricIdentifierRepository
    {
        public PerformanceCountersScanMetricIdentifierRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
