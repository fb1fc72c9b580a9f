/*
 * Checks the warranty queue for entries belonging to an asset.
 */
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class SystemWarrantyQueueRepository : RepositoryBase<SystemWarrantyQueue>, ISystemWarrantyQueueRepository
    {
        public SystemWarrantyQueueRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <inheritdoc />
        public bool IsAssetAlreadyInQueue(int assetId, IDbContext context)
        {
            // Any asks only whether a matching row exists, giving false for an empty queue or an
            // unknown asset id.
            return GetDbSet(context).Any(s => s.AssetId == assetId);
        }
    }
}
