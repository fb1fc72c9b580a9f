/*
 * Declares data access for LastScan entities, adding a lookup keyed by both asset id and a
 * WaitTimeType value.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;
using PrineMex.Domain.Enums;

namespace PrineMex.IDL
{
  public interface ILastScanRepository : IRepositoryBase<LastScan>, ILsGenericRepository<LastScan>, ILsRepository
  {
    LastScan GetLastScanByAssetIdAndCode(int assetId, WaitTimeType type, [NotNull] IDbContext context);
  }
}
