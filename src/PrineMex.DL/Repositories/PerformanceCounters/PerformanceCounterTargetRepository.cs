/*
 * Loads performance counter targets from the base repository's DbSet, either with their asset tree
 * loaded or as a yes/no check for one asset id. Both methods wrap the given context in a
 * ContextManager built from the base class's DbContextFactory. The check also casts that context
 * to DatabaseContext to run raw SQL, so it needs that concrete type.
 */
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.IDL.Toolkit;
using Z.EntityFramework.Plus;
using EntityFramework.Toolkit;

namespace PrineMex.DL.Repositories.PerformanceCounters
{
    public class PerformanceCounterTargetRepository : RepositoryBase<PerformanceCounterTarget>, IPerformanceCounterTargetRepository
    {
        public PerformanceCounterTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Each IncludeOptimizedByPath adds one level of the path from Asset down to Field. The
        /// list comes back with assets, asset types, type-field connections and fields loaded, and
        /// ToList runs before the context manager is disposed.
        /// </summary>
        public IList<PerformanceCounterTarget> GetAllWithChildren(IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).IncludeOptimizedByPath("Asset")
                    .IncludeOptimizedByPath("Asset.AssetType")
                    .IncludeOptimizedByPath("Asset.AssetType.AssetTypesFieldsConnections")
                    .IncludeOptimizedByPath("Asset.AssetType.AssetTypesFieldsConnections.Field")
                    .ToList();
            }
        }

        public bool HasTargetForAssetId(int assetId, IDbContext context, bool isSqlServer)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // On SQL Server a match in the first table returns at once, so the second query runs
                // only when that count is zero; elsewhere only the second query runs.
                if (isSqlServer && ((DatabaseContext)contextManager.Context).Database.SqlQuery<int>(string.Format("select count(ID) from dbo.ARC_PerformanceCounterTargets where AssetID={0}", assetId)).FirstOrDefault() > 0)
                {
                    return true;
                }

                // The table and column names come from the entity's CLASS_NAME and P_ASSET_ID
                // constants. For assetId 7 with two rows, the count is 2 and the result is true,
                // and a count of 0 gives false.
                return ((DatabaseContext) contextManager.Context).Database
                           .SqlQuery<int>(string.Format("select count(ID) from " + PerformanceCounterTarget.CLASS_NAME + " where " + PerformanceCounterTarget.P_ASSET_ID + "={0}", assetId))
                           .FirstOrDefault() > 0;
            }
        }
    }
}
