/*
 * Declares data access for SystemUpdate entities. It adds a cache update that takes any number of
 * SystemUpdate enum values as params.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using JetBrains.Annotations;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL
{
    public interface ISystemUpdateRepository : IRepositoryBase<SystemUpdate>, ILsGenericRepository<SystemUpdate>, ILsRepository
    {
        void UpdateCacheItems([NotNull] IDbContext context, params PrineMex.Domain.Enums.SystemUpdate[] collectionToUpdate);
    }
}
