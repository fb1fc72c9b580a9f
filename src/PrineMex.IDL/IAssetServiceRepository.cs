using System;
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;

namespace PrineMex.IDL
{
  public interface IAssetServiceRepository : IRepositoryBase<AssetService>, ILsGenericRepository<AssetService>, ILsRepository
  {
    /// <summary>
    /// Returns only services recorded as started for that asset and name.
    /// </summary>
    IList<AssetService> GetStartedByAssetIdAndServiceName(int assetId, string serviceName, [NotNull] IDbContext context);

    /// <summary>
    /// Gets the last scanned by asset id.
    /// </summary>
    /// <param name="assetId">The asset id.</param>
    /// <param name="context">The DB context.</param>
    /// <returns> The last scanned date, or DateTime.MinValue if no service exists for a given asset.</returns>
    DateTime GetLastScannedByAssetId(int assetId, [NotNull] IDbContext context);
  }
}
