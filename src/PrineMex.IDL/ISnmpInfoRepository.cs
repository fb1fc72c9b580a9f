/*
 * Declares data access for SnmpInfo entities. It adds per-asset and full-table reads and a bool
 * check of whether a MAC address string is in use.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface ISnmpInfoRepository : IRepositoryBase<SnmpInfo>, ILsGenericRepository<SnmpInfo>, ILsRepository
  {
    IList<SnmpInfo> GetByAssetId(int assetId, [NotNull] IDbContext context);
    bool MacInUse(string macAddress, [NotNull] IDbContext context);
    IList<SnmpInfo> GetAllSnmpInfos([NotNull] IDbContext context);
  }
}
