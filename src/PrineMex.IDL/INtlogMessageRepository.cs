/*
 * Declares data access for NtlogMessage entities, adding one lookup by a hash string.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface INtlogMessageRepository : IRepositoryBase<NtlogMessage>, ILsGenericRepository<NtlogMessage>, ILsRepository
  {
    NtlogMessage GetMessageByHash(string hash, [NotNull] IDbContext context);
  }
}
