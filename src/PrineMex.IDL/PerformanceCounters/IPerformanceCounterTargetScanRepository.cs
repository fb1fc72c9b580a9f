using EntityFramework.Toolkit;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.PerformanceCounters
{
    /// <summary>
    /// Repository of PerformanceCounterTargetScan rows; implemented by PerformanceCounterTargetScanRepository in the data layer.
    /// </summary>
    public interface IPerformanceCounterTargetScanRepository : IRepositoryBase<PerformanceCounterTargetScan>, ILsGenericRepository<PerformanceCounterTargetScan>
    {
    }
}
