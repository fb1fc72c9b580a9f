/*
 * Declares data access for AssetMacAddress records. It lists addresses per asset, checks whether
 * MAC strings are in use, maps a MAC back to asset ids, and creates new rows.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface IAssetMacAddressRepository : IRepositoryBase<AssetMacAddress>, ILsGenericRepository<AssetMacAddress>, ILsRepository
  {
    List<AssetMacAddress> GetAllMacAddressesByAssetId(int assetId, [NotNull] IDbContext context);

    bool IsMacInUse(string macAddress, [NotNull] IDbContext context);

    /// <summary>
    /// Array form of the in-use check; IsMacInUse checks a single address and returns a bool
    /// instead.
    /// </summary>
    string[] FilterOnMacsInUse(string[] macAddresses, [NotNull] IDbContext context);

    List<int> GetAllAssetIdsByMacAddress(string macAddress, [NotNull] IDbContext context);

    AssetMacAddress CreateMacAddress(AssetMacAddress assetMacAddress,[NotNull] IDbContext context);
  }
}
