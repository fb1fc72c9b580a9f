/*
 * Declares data access for AssetType entities, adding one lookup by integer id to the shared
 * repository interfaces.
 */
using PrineMex.Domain;
using PrineMex.Domain.AWS.EC2;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;
using EntityFramework.Toolkit;

namespace PrineMex.IDL
{
  public interface IAssetTypeRepository : IRepositoryBase<AssetType>, ILsGenericRepository<AssetType>, ILsRepository
  {
    AssetType GetAssetTypeById(int id, [NotNull] IDbContext context);
  }
}
