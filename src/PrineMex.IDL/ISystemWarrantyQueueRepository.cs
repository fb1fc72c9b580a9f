/*
 * Declares data access for SystemWarrantyQueue entities, adding a bool check of whether an asset
 * id is already queued.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
    public interface ISystemWarrantyQueueRepository : IRepositoryBase<SystemWarrantyQueue>, ILsGenericRepository<SystemWarrantyQueue>, ILsRepository
    {
        bool IsAssetAlreadyInQueue(int assetId, [NotNull] IDbContext context);
    }
}
