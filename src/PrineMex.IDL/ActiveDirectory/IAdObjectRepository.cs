/*
 * Declares data access for AdObject entities, adding one lookup by integer asset id to the shared
 * repository interfaces.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL.ActiveDirectory
{
    public interface IAdObjectRepository : IRepositoryBase<AdObject>, ILsGenericRepository<AdObject>, ILsRepository
    {
        AdObject GetByAssetId(int assetId, [NotNull] IDbContext context);
    }
}
