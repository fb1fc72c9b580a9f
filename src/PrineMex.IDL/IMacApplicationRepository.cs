/*
 * Declares data access for MacApplication entities, adding a query that returns every entry for
 * one asset id.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface IMacApplicationRepository : IRepositoryBase<MacApplication>, ILsGenericRepository<MacApplication>, ILsRepository
  {
    IList<MacApplication> GetByAssetId(int assetId, [NotNull] IDbContext context);
  }
}
