/*
 * Queries and deletes OidData rows by asset id and target ids. The lookups pass a filter and the
 * caller's IDbContext to FindBy. The other two methods wrap that context in a ContextManager, so
 * the delete's lookup and removals share one context.
 */
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Oid;
using PrineMex.IDL.Oid;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class OidDataRepository : RepositoryBase<OidData>, IOidDataRepository
    {
        public OidDataRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IList<OidData> GetOidDataByAssetIdAndTargetIds(int assetId, List<int> oidTargetIds,
            IDbContext context)
        {
            // Contains on the id list tests TargetId for membership, so an empty list matches no
            // rows.
            return FindBy(t => t.AssetId == assetId && oidTargetIds.Contains(t.TargetId), context);
        }

        public IList<OidData> GetOidDataByAssetId(int assetId, IDbContext context)
        {
            return FindBy(t => t.AssetId == assetId, context);
        }

        public List<int> GetOidTargetsToDeleteByAssetId(int assetId, IDbContext context)
        {
            using (var mgr = new ContextManager(DbContextFactory, context, sourceLineNumber: 30))
            {
                // Projecting to TargetId before Distinct returns each target id once even when an
                // asset has several rows per target; an asset with no rows yields an empty list.
                return GetDbSet(mgr.Context).Where(t => t.AssetId == assetId).Select(t => t.TargetId).Distinct()
                    .ToList();
            }
        }

        public void DeleteOidDataByAssetIdAndTargetIds(int assetId, List<int> oidTargetIds, IDbContext context)
        {
            using (var mgr = new ContextManager(DbContextFactory, context, sourceLineNumber: 42))
            {
                // The lookup uses mgr.Context, so the entities removed below are the ones that
                // context fetched.
                foreach (var oidData in GetOidDataByAssetIdAndTargetIds(assetId, oidTargetIds, mgr.Context))
                {
                    RemoveAndSave(oidData, mgr.Context);
                }

                mgr.SaveChanges();
            }
        }
    }
}
