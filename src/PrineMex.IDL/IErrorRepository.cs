/*
 * Declares data access for Error entities, adding one lookup by integer error id.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface IErrorRepository : IRepositoryBase<Error>, ILsGenericRepository<Error>, ILsRepository
  {
    Error GetError(int errorId, [NotNull] IDbContext context);
  }
}
