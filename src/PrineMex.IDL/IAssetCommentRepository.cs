/*
 * Declares data access for AssetComment entities, adding a single lookup by integer comment id to
 * the repository base.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface IAssetCommentRepository : IRepositoryBase<AssetComment>, ILsGenericRepository<AssetComment>, ILsRepository
  {
    AssetComment GetComment(int commentId, [NotNull] IDbContext context);
  }
}
