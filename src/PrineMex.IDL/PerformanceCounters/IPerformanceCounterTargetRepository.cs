/*
 * Declares data access for PerformanceCounterTarget entities on top of the shared base and generic
 * repositories. Each added member takes the caller's database context.
 */
using System.Collections.Generic;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.PerformanceCounters
{
    public interface IPerformanceCounterTargetRepository : IRepositoryBase<PerformanceCounterTarget>, ILsGenericRepository<PerformanceCounterTarget>
    {
        IList<PerformanceCounterTarget> GetAllWithChildren(EntityFramework.Toolkit.IDbContext context);
        bool HasTargetForAssetId(int assetId, EntityFramework.Toolkit.IDbContext context, bool isSqlServer);
    }
}
