/*
 * Declares data access for SystemConfig, adding a read of the config entity and an update of its
 * first-run setting.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface ISystemConfigRepository : IRepositoryBase<SystemConfig>, ILsGenericRepository<SystemConfig>, ILsRepository
  {
    SystemConfig GetConfig([NotNull] IDbContext context);

    void DisableFirstRunAndUpdate([NotNull] IDbContext context);
  }
}
