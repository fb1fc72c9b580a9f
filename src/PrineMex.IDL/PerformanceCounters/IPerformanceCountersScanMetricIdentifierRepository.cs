using EntityFramework.Toolkit;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.PerformanceCounters
{
    /// <summary>
    /// Repository of ScanMetricIdentifier rows; implemented by PerformanceCountersScanMetricIdentifierRepository in the data layer.
    /// </summary>
    public interface IPerformanceCountersScanMetricIdentifierRepository : IRepositoryBase<ScanMetricIdentifier>, ILsGenericRepository<ScanMetricIdentifier>
    {
    }
}
