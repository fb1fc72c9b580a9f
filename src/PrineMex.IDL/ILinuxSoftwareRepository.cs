/*
 * Declares data access for LinuxSoftware entities, adding a query that returns every entry for one
 * asset id.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface ILinuxSoftwareRepository : IRepositoryBase<LinuxSoftware>, ILsGenericRepository<LinuxSoftware>, ILsRepository
  {
    IList<LinuxSoftware> GetByAssetId(int assetId, [NotNull] IDbContext context);
  }
}
