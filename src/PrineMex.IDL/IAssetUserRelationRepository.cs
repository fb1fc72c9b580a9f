/*
 * Declares data access for AssetUserRelation entities, adding removal selected by a username and
 * user domain pair.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface IAssetUserRelationRepository : IRepositoryBase<AssetUserRelation>, ILsGenericRepository<AssetUserRelation>, ILsRepository
  {
    void RemoveBy(string username, string userdomain, [NotNull] IDbContext context);
  }
}
